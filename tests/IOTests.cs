/*
 * Tests for file input and output. The first two write through BinaryFile and read back. The
 * others check that a Settings value lands in Settings.xml and that Log.Error writes entries to
 * Logs/Error.log beside the program.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using Dorvidex.WorldOfGoo.Cheat.IO;
using Xunit;

namespace Dorvidex.WorldOfGoo.Cheat.Tests
{
    public class IOTests
    {
        [Fact]
        public void BinaryFileWritesWholeBlocksPaddedWithFDAndReadsTheTextBack()
        {
            var path = new GameFolder().Write("text.xml.bin", "<a>粘</a>");
            var data = File.ReadAllBytes(path);
            // The text is 10 UTF-8 bytes ("<a>" 3, the character 3, "</a>" 4), so it fits one
            // 16-byte block.
            Assert.Equal(16, data.Length);
            // The block is decrypted by hand with a fixed 24-byte key, a zero IV and no padding.
            // Bytes 10 to 15 must be four 0xFD then two zeros.
            using (var aes = new RijndaelManaged { Key = Enumerable.Range(0, 24).Select(i => Convert.ToByte("0D0607070C01080506090904060D030F03060E010E02070B".Substring(i * 2, 2), 16)).ToArray(), IV = new byte[16], Padding = PaddingMode.None })
                Assert.Equal(new byte[] { 0xFD, 0xFD, 0xFD, 0xFD, 0, 0 }, aes.CreateDecryptor().TransformFinalBlock(data, 0, 16).Skip(10));
            Assert.Equal("<a>粘</a>", BinaryFile.Read(path, true));
        }

        [Fact]
        public void BinaryFileReadWithCheckXmlRejectsTextThatIsNotXml()
        {
            var path = new GameFolder().Write("config.bin", "not xml");
            // Without the XML check the decrypted text comes back as it is. With the check, text
            // that is not XML throws a plain Exception with DecryptDataError as its message.
            Assert.Equal("not xml", BinaryFile.Read(path, false));
            Assert.Equal(SharedHelpers.DecryptDataError, Assert.Throws<Exception>(() => BinaryFile.Read(path, true)).Message);
        }

        [Fact]
        public void SettingsValueIsSavedInSettingsXml()
        {
            // Setting the static property saves it at once, and the value is written with a period
            // decimal.
            Settings.GooBallMaxHeight = 123.5;
            var doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"));
            Assert.Equal("123.5", doc.DocumentElement.GetAttribute("GooBallMaxHeight"));
        }

        [Fact]
        public void LogErrorWritesAnEntryEvenWithoutAnException()
        {
            Log.Initialize();
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "Error.log");
            var before = File.ReadAllLines(path).Length;
            // A null exception still has to produce a log entry.
            Log.Error.Write((Exception)null);
            Log.Error.Write(new InvalidOperationException("坏了"));
            // The log is disposed before the file is read, so the test reads it after the writer
            // is closed.
            Log.Error.Dispose();
            var lines = File.ReadAllLines(path);
            // More than one new line is required, since both writes must have added something.
            Assert.True(lines.Length > before + 1);
            Assert.Contains(lines, l => l.Contains("(System.InvalidOperationException) 坏了"));
        }
    }
}
