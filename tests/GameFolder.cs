using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dorvidex.WorldOfGoo.Cheat.IO;

namespace Dorvidex.WorldOfGoo.Cheat.Tests
{
    /// <summary>
    /// A new temporary game folder, with encrypted files written through BinaryFile.
    /// </summary>
    internal sealed class GameFolder
    {
        public readonly string Directory = Path.Combine(Path.GetTempPath(), "WorldOfGooCheatTests", Guid.NewGuid().ToString("N"));

        public string Write(string relativePath, string text)
        {
            var path = Path.Combine(Directory, relativePath);
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(path));
            BinaryFile.Write(path, text);
            return path;
        }

        /// <summary>
        /// The subfeatures of one group (Levels or Balls) of the Features.xml shipped beside the program.
        /// </summary>
        public static List<Subfeature> Features(string group)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Features.xml"));
            return Subfeature.Load(doc, group);
        }
    }
}
