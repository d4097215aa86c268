/*
 * One player's profile_N value of pers2.dat: name, flags, play time, the played and skipped
 * levels, the World of Goo Corporation tower and the rest (online key and count) kept as read.
 * Value is rebuilt from these parts, and setting it parses them. The class also reads and writes
 * the whole pers2.dat as a list of key/value items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Dorvidex.WorldOfGoo.Cheat.IO;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// 一个玩家的存档数据。
    /// </summary>
    internal sealed class PlayerProfile : ProfileItem
    {
        /// <summary>
        /// 在线密钥和其后的数据，按读取时的原样保存。
        /// </summary>
        private string rest;

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public PlayerProfile(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Name { get; set; }
        public string Flags { get; set; }
        public string PlayTime { get; set; }
        /// <summary>
        /// 已玩过的关卡，包括跳过的关卡。
        /// </summary>
        public ObservableCollection<PlayedLevel> PlayedLevels { get; private set; }
        /// <summary>
        /// WorldOfGooCorporation的塔，粘粘球在前。
        /// </summary>
        public ObservableCollection<WorldOfGooCorporationData> Tower { get; private set; }

        public override string Value
        {
            get
            {
                var played = PlayedLevels.Where(l => !l.Skipped).ToList();
                var skipped = PlayedLevels.Where(l => l.Skipped).ToList();
                // Each item ends in a colon, and the last one is written without it.
                return string.Format("{0},{1},{2},{3},{4}{5},{6}_{7}{8}", Name, Flags, PlayTime, played.Count, string.Concat(played),
                                     skipped.Count, string.Concat(skipped), string.Concat(Tower).TrimEnd(':'), rest);
            }
            set
            {
                var position = 0;
                Func<string> next = () =>
                    {
                        var end = value.IndexOf(',', position);
                        var result = value.Substring(position, end - position);
                        position = end + 1;
                        return result;
                    };
                Name = next();
                Flags = next();
                PlayTime = next();
                PlayedLevels = new ObservableCollection<PlayedLevel>();
                for (var i = Convert.ToInt32(next()); i > 0; i--) PlayedLevels.Add(new PlayedLevel(next(), next(), next(), next()));
                for (var i = Convert.ToInt32(next()); i > 0; i--) PlayedLevels.Add(new PlayedLevel(next()));
                // The tower starts with '_' and runs to the next ",_".
                var towerEnd = value.IndexOf(",_", position, StringComparison.Ordinal);
                rest = value.Substring(towerEnd);
                Tower = new ObservableCollection<WorldOfGooCorporationData>();
                var parts = value.Substring(position + 1, towerEnd - position - 1).Split(':');
                for (var i = 0; i < parts.Length; i++)
                    if (parts[i] == "b")
                    {
                        Tower.Add(new WorldOfGooCorporationBall(parts[i + 1], parts[i + 2], parts[i + 3], parts[i + 4], parts[i + 5]));
                        i += 5;
                    }
                    else if (parts[i] == "s")
                    {
                        Tower.Add(new WorldOfGooCorporationStrand(parts[i + 1], parts[i + 2], parts[i + 3], parts[i + 4], parts[i + 5], parts[i + 6]));
                        i += 6;
                    }
            }
        }

        /// <summary>
        /// 读取存档文件中的全部键值对，玩家存档 profile_N 读作 PlayerProfile。
        /// </summary>
        public static List<ProfileItem> ReadFile(string path)
        {
            var items = new List<ProfileItem>();
            // Lengths count UTF-8 bytes, so the reader sees one character per byte.
            using (var sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(BinaryFile.Read(path, false))), Latin1))
                // The list ends with ",0.", whose comma stops the loop.
                while (char.IsDigit((char)sr.Peek()))
                {
                    var key = ReadText(sr);
                    var value = ReadText(sr);
                    items.Add(key.StartsWith("profile_") ? new PlayerProfile(key, value) : new ProfileItem(key, value));
                }
            return items;
        }

        private static string ReadText(StreamReader sr)
        {
            var length = R.ReadInt32(sr);
            sr.Read();
            return Encoding.UTF8.GetString(Latin1.GetBytes(R.ReadChars(sr, length)));
        }

        /// <summary>
        /// 将全部键值对写入存档文件。
        /// </summary>
        public static void WriteFile(string path, IEnumerable<ProfileItem> items) { BinaryFile.Write(path, string.Concat(items) + ",0."); }
    }
}
