/*
 * Round-trip tests for the Island and Material files. Each test writes encrypted XML into a
 * temporary game folder, loads it, changes one value, saves, and loads again. The Island test
 * checks that changing one level leaves the island's attributes and the other level as they were.
 * The Material tests check that attribute order and values survive, including under a culture
 * whose decimal separator is a comma.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace Dorvidex.WorldOfGoo.Cheat.Tests
{
    public class IslandAndMaterialTests
    {
        [Fact]
        public void IslandLevelChangedAndSavedReadsBackWithTheOtherLevelsAsTheyWere()
        {
            var game = new GameFolder();
            game.Write("res/islands/island1.xml.bin", "<island name=\"island1\" map=\"island1\" icon=\"IMAGE_ISLAND1\">" +
                       "<level id=\"GoingUp\" name=\"LEVEL_NAME_GOINGUP\" text=\"LEVEL_TEXT_GOINGUP\" ocd=\"balls,11\" />" +
                       "<level id=\"HangLow\" name=\"LEVEL_NAME_HANGLOW\" depends=\"GoingUp\" skipeolsequence=\"true\" /></island>");
            // The number 1 picks island1.xml.bin under res/islands in the given folder.
            var island = new Island(game.Directory, 1);
            // HangLow's text is captured before any change, so the test can later prove its
            // depends and skipeolsequence attributes come back unchanged.
            var hangLow = island.Levels[1].ToString();
            // Only GoingUp's OCD changes, while its text attribute has to survive the save.
            island.Levels[0].OCD = "moves,20";
            island.Save();

            var saved = new Island(game.Directory, 1);
            Assert.Equal(new[] { "island1", "island1", "IMAGE_ISLAND1" }, new[] { saved.Name, saved.Map, saved.Icon });
            Assert.Equal(new[] { "GoingUp", "HangLow" }, saved.Levels.Select(l => l.ID));
            Assert.Equal("moves,20", saved.Levels[0].OCD);
            Assert.Equal("LEVEL_TEXT_GOINGUP", saved.Levels[0].Text);
            Assert.Equal(hangLow, saved.Levels[1].ToString());
        }

        [Fact]
        public void MaterialsSavedAndReadBackAreTheSame()
        {
            // The two materials set different attributes, so the test covers both absent and
            // present values.
            var path = new GameFolder().Write(SharedHelpers.MaterialsPath, "<materials><material id=\"rock\" friction=\"2\" bounce=\"0.1\" />" +
                                                                          "<material id=\"ice\" minbouncevel=\"100\" stickiness=\"3\" /></materials>");
            var materials = Material.Load(path);
            materials.Add(new Material("goo", 1.5));
            Material.Save(path, materials);

            // Equal ToString output after a reload means every attribute was written back, and the
            // list order must be kept.
            Assert.Equal(materials.Select(m => m.ToString()), Material.Load(path).Select(m => m.ToString()));
            Assert.Equal(new[] { "rock", "ice", "goo" }, Material.Load(path).Select(m => m.ID));
        }

        [Fact]
        public void MaterialNumbersKeepPeriodDecimalsUnderACommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // In de-DE the decimal separator is a comma, and the finally block restores the
            // thread's culture whatever the asserts do.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var path = new GameFolder().Write(SharedHelpers.MaterialsPath, "<materials><material id=\"rock\" bounce=\"0.1\" /></materials>");
                var materials = Material.Load(path);
                // "0.1" must parse as one tenth, not fail or turn into 1.
                Assert.Equal(0.1, materials[0].Bounce);
                materials[0].Friction = 2.5;
                // Friction was missing in the file and is set now. The line still starts with two
                // spaces, puts friction after id and before bounce, and writes 2.5 with a period.
                Assert.Equal("  <material id=\"rock\" friction=\"2.5\" bounce=\"0.1\" />", materials[0].ToString().TrimEnd());
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
