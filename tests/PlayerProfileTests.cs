/*
 * Tests for PlayerProfile, which parses one comma-separated profile value into its name, played
 * levels, skipped levels and tower parts, and rebuilds Value from them. One test parses an example
 * and requires the rebuilt value to read back the same. Another checks period decimals under a
 * comma culture. A third adds levels and checks where they are written. The last round-trips a
 * whole profile file of key and value items.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace Dorvidex.WorldOfGoo.Cheat.Tests
{
    public class PlayerProfileTests
    {
        /// <summary>
        /// After the name, three numbers and a count of 3, each played level is an ID and three
        /// numbers; HangLow's last one, 170, is read as LeastSeconds. Then a skipped count of 0
        /// follows, and the tower section starts with "_", holding two b: balls and one s: strand
        /// whose last number, 140.00, is NaturalLength.
        /// </summary>
        private const string Example = "davidc,3,541,3,GoingUp,11,3,17,EconomicDivide,15,9,34,HangLow,22,6,170,0,_b:Drained:-488.46:11.32:-1.08:0.00:" +
                                       "b:Drained:47.44:170.26:-0.96:-1.76:s:Drained:0:1:9.0000:140.00:0,_6d917cb0e56f4945dc9e9d1eaa34056f,0";

        [Fact]
        public void ExampleProfileReadsAndItsRebuiltValueReadsBackTheSame()
        {
            var profile = new PlayerProfile("profile_0", Example);
            Assert.Equal("davidc", profile.Name);
            Assert.Equal(3, profile.PlayedLevels.Count(l => !l.Skipped));
            Assert.Equal(0, profile.PlayedLevels.Count(l => l.Skipped));
            Assert.Equal(170, profile.PlayedLevels[2].LeastSeconds);
            Assert.Equal(2, profile.Tower.OfType<WorldOfGooCorporationBall>().Count());
            Assert.Equal(140, profile.Tower.OfType<WorldOfGooCorporationStrand>().Single().NaturalLength);
            // The text after the tower is carried into Value unchanged.
            Assert.EndsWith(":0,_6d917cb0e56f4945dc9e9d1eaa34056f,0", profile.Value);
            // Parsing the rebuilt value must give the same value again.
            Assert.Equal(profile.Value, new PlayerProfile("profile_0", profile.Value).Value);
        }

        [Fact]
        public void TowerNumbersKeepPeriodDecimalsUnderACommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var profile = new PlayerProfile("profile_0", Example);
                // "-488.46" is parsed with a period even though the culture uses commas.
                Assert.Equal(-488.46, ((WorldOfGooCorporationBall)profile.Tower[0]).CoordinateX);
                profile.Tower.OfType<WorldOfGooCorporationStrand>().Single().SpringConstant = 9.5;
                // Rebuilt numbers drop trailing zeros, so "0.00" comes back as "0", "140.00" as
                // "140", and the changed "9.0000" as "9.5".
                Assert.Contains("_b:Drained:-488.46:11.32:-1.08:0:", profile.Value);
                Assert.Contains("s:Drained:0:1:9.5:140:0,_", profile.Value);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void SkippedLevelIsWrittenInTheSkippedSection()
        {
            // The smallest shape: zero played levels, zero skipped levels, and empty "_" sections.
            var profile = new PlayerProfile("profile_0", "davidc,0,55,0,0,_,_,0");
            profile.PlayedLevels.Add(new PlayedLevel("GoingUp", 11, 3, 17));
            // A PlayedLevel built from an ID alone is a skipped level.
            profile.PlayedLevels.Add(new PlayedLevel("MapWorldView"));
            // The played count becomes 1 with GoingUp's three numbers, and the skipped count
            // becomes 1 with MapWorldView after it.
            Assert.Equal("davidc,0,55,1,GoingUp,11,3,17,1,MapWorldView,_,_,0", profile.Value);
            var read = new PlayerProfile("profile_0", profile.Value);
            Assert.True(read.PlayedLevels.Single(l => l.LevelID == "MapWorldView").Skipped);
            Assert.False(read.PlayedLevels.Single(l => l.LevelID == "GoingUp").Skipped);
        }

        [Fact]
        public void ProfileFileWrittenAndReadKeepsEveryKeyAndValue()
        {
            var path = new GameFolder().Write("pers2.dat", "");
            var items = new ProfileItem[] { new ProfileItem("countrycode", "US"), new ProfileItem("fullscreen", "1"), new PlayerProfile("profile_0", Example.Replace("davidc", "粘粘")) };
            // The non-ASCII name checks that text encoding survives the write and read.
            PlayerProfile.WriteFile(path, items);

            var read = PlayerProfile.ReadFile(path);
            // Keys, values and their order must all come back.
            Assert.Equal(items.Select(i => i.Key + "=" + i.Value), read.Select(i => i.Key + "=" + i.Value));
            // The entry written as a PlayerProfile reads back as one, while the plain setting
            // stays a ProfileItem.
            Assert.IsType<PlayerProfile>(read[2]);
            Assert.IsType<ProfileItem>(read[0]);
        }
    }
}
