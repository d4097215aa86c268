/*
 * Loads one island's XML from res/islands/island{id}.xml.bin under the game directory, exposes its
 * name, map, icon and level list for editing, and writes them back to the same file with Save.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    internal sealed class Island
    {
        public int ID;
        /// <summary>
        /// Fixed at construction, so changing ID later does not change where Save writes.
        /// </summary>
        public readonly string FilePath;

        public Island(string gameDirectory, int id)
        {
            ID = id;
            FilePath = Path.Combine(gameDirectory, string.Format("res/islands/island{0}.xml.bin", id));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(IO.BinaryFile.Read(FilePath, true));
            XmlNode node = doc.SelectSingleNode("island");
            // Throws when the document has no root element named island.
            if (node == null) throw new Exception("加载岛屿时发生了错误。");
            Name = R.GetAttribute(node, "name");
            Map = R.GetAttribute(node, "map");
            Icon = R.GetAttribute(node, "icon");
            Levels = new ObservableCollection<IslandLevel>();
            // Every child node of island, not only elements, is turned into an IslandLevel, in
            // file order.
            foreach (XmlNode sNode in node.ChildNodes) Levels.Add(new IslandLevel(sNode));
        }

        public string Name { get; set; }
        public string Map { get; set; }
        public string Icon { get; set; }
        public ObservableCollection<IslandLevel> Levels { get; private set; }

        /// <summary>
        /// Builds the opening tag from Name, Map and Icon, appends each level's ToString in
        /// collection order, then closes the element.
        /// </summary>
        public void Save() { IO.BinaryFile.Write(FilePath, Levels.Aggregate(string.Format("<island name=\"{0}\" map=\"{1}\" icon=\"{2}\">{3}",
            SecurityElement.Escape(Name), SecurityElement.Escape(Map), SecurityElement.Escape(Icon), Environment.NewLine), (current, level) => current + level) + "</island>" + Environment.NewLine); }
    }
}
