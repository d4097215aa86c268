/*
 * Tests for the Cheater apply, record and restore cycle, run on encrypted files that a fresh
 * temporary game folder holds. Each test writes a level or ball file through BinaryFile, then
 * passes subfeatures from the shipped Features.xml to Cheater. Each call hands Cheater a
 * cheated.xml record beside the changed file, loaded through Cheater.LoadRecord. The asserts then
 * check the decrypted file text, the ChangedTime kept in the record, and the warning and error
 * text Cheater wrote.
 */
using System.IO;
using System.Linq;
using System.Text;
using Dorvidex.WorldOfGoo.Cheat.IO;
using Xunit;

namespace Dorvidex.WorldOfGoo.Cheat.Tests
{
    public class CheaterTests
    {
        /// <summary>
        /// The first CheckBox subfeature of the Levels group turns visualdebug from false to true,
        /// as the first test asserts.
        /// </summary>
        private const string LevelText = "<level ballsrequired=\"10\" visualdebug=\"false\" />";
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own empty folder.
        /// </summary>
        private readonly GameFolder game = new GameFolder();
        /// <summary>
        /// Cheater appends its messages to these builders, and the tests read them after the calls.
        /// </summary>
        private readonly StringBuilder warning = new StringBuilder(), error = new StringBuilder();

        /// <summary>
        /// The resolver must be in place before a method that touches GooBall is compiled.
        /// </summary>
        public CheaterTests() { PresentationCoreStandIn.Register(); }

        private bool CheatLevel(Level level, params Subfeature[] subfeatures)
        {
            // The record lives in the level's own folder, and the same path is passed on so
            // Cheater can save or delete it.
            var docPath = Path.Combine(game.Directory, @"res\levels\" + level.ID + @"\cheated.xml");
            var doc = Cheater.LoadRecord(docPath);
            return Cheater.CheatLevel(level, subfeatures, game.Directory, doc, doc.DocumentElement, docPath, warning, error);
        }

        [Fact]
        public void LevelFeatureIsAppliedOnceRecordedAndReversed()
        {
            var path = game.Write(@"res\levels\GoingUp\GoingUp.level.bin", LevelText);
            var features = GameFolder.Features("Levels");
            var cheat = features.First(f => f.Type == FeatureType.CheckBox);
            var level = new Level("GoingUp");

            // The first apply changes the file and records one change for that feature.
            Assert.True(CheatLevel(level, cheat));
            Assert.Contains("visualdebug=\"true\"", BinaryFile.Read(path, true));
            var record = Path.Combine(game.Directory, @"res\levels\GoingUp\cheated.xml");
            Assert.Equal("1", Cheater.LoadRecord(record).SelectSingleNode("Cheated/Feature[@ID='" + cheat.ID + "']/@ChangedTime").Value);

            // A second apply of the same feature changes nothing, so it returns false and writes
            // the feature's NothingChanged text as a warning.
            Assert.False(CheatLevel(level, cheat));
            Assert.Contains(cheat.NothingChanged, warning.ToString());

            // The Reverse subfeature that shares the CheckBox's ID brings the text back byte for
            // byte and leaves no record file.
            Assert.True(CheatLevel(level, features.Single(f => f.ID == cheat.ID && f.Type == FeatureType.Reverse)));
            Assert.Equal(LevelText, BinaryFile.Read(path, true));
            Assert.False(File.Exists(record));
            Assert.Equal("", error.ToString());
        }

        [Fact]
        public void RestoreUndoesEveryRecordedChange()
        {
            var path = game.Write(@"res\levels\GoingUp\GoingUp.level.bin", LevelText);
            var features = GameFolder.Features("Levels");
            var level = new Level("GoingUp");
            var record = Path.Combine(game.Directory, @"res\levels\GoingUp\cheated.xml");
            CheatLevel(level, features.First(f => f.Type == FeatureType.CheckBox));
            // The repeat is a no-op, so the record still holds a ChangedTime of 1.
            CheatLevel(level, features.First(f => f.Type == FeatureType.CheckBox));

            // RestoreSubfeatures turns the record's entries into the subfeatures that undo them.
            Assert.True(CheatLevel(level, Cheater.RestoreSubfeatures(Cheater.LoadRecord(record).DocumentElement, features).ToArray()));
            Assert.Equal(LevelText, BinaryFile.Read(path, true));
            Assert.False(File.Exists(record));

            // A feature reversed on a level that was never cheated is recorded as -1, and restore
            // applies it again.
            var cheatedText = LevelText.Replace("false", "true");
            BinaryFile.Write(path, cheatedText);
            CheatLevel(level, features.First(f => f.Type == FeatureType.Reverse));
            Assert.True(CheatLevel(level, Cheater.RestoreSubfeatures(Cheater.LoadRecord(record).DocumentElement, features).ToArray()));
            // Restore brings back the cheated text that the file held before the reverse.
            Assert.Equal(cheatedText, BinaryFile.Read(path, true));
            Assert.False(File.Exists(record));
        }

        [Fact]
        public void BallFeatureChangesBallsFileAndIsRecorded()
        {
            var path = game.Write(@"res\balls\Anchor\balls.xml.bin", "<ball name=\"Anchor\" draggable=\"false\" />");
            var docPath = Path.Combine(game.Directory, @"res\balls\Anchor\cheated.xml");
            var doc = Cheater.LoadRecord(docPath);
            var cheat = GameFolder.Features("Balls").First(f => f.Type == FeatureType.CheckBox);

            // The first Balls CheckBox turns draggable from false to true in balls.xml.bin.
            Assert.True(Cheater.CheatBall(new GooBall("Anchor", null), new[] { cheat }, game.Directory, doc, doc.DocumentElement, docPath, warning, error));
            Assert.Equal("<ball name=\"Anchor\" draggable=\"true\" />", BinaryFile.Read(path, true));
            Assert.Equal("1", Cheater.LoadRecord(docPath).SelectSingleNode("Cheated/Feature[@ID='" + cheat.ID + "']/@ChangedTime").Value);
        }
    }
}
