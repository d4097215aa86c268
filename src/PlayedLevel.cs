/*
 * Keeps one level's best results (collected balls, moves, seconds) and raises change events so a
 * WPF view can bind to them. The string constructor parses its three numbers with Convert.ToInt32,
 * which throws on non-numeric text and yields 0 for null. The one-argument constructor runs the
 * main one with 0, 9999 and 9999, then sets Skipped. That order matters, because every value
 * setter clears Skipped. While Skipped is true, the numeric getters return -1, the display strings
 * return "-", and ToString writes only the level ID.
 */
using System;
using System.ComponentModel;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// 一个WorldOfGoo关卡的游戏进度数据。
    /// </summary>
    internal sealed class PlayedLevel : INotifyPropertyChanged
    {
        /// <summary>
        /// 初始化一个WorldOfGoo关卡的实例。
        /// </summary>
        /// <param name="ln">关卡ID。</param>
        /// <param name="mg">最多取得收集球数。</param>
        /// <param name="fm">最快胜利移动数。</param>
        /// <param name="ls">最快胜利时间。</param>
        public PlayedLevel(string ln, string mg, string fm, string ls) : this(ln, Convert.ToInt32(mg), Convert.ToInt32(fm), Convert.ToInt32(ls)) { }
        /// <summary>
        /// 初始化一个WorldOfGoo关卡的实例。
        /// </summary>
        /// <param name="ln">关卡ID。</param>
        /// <param name="mg">最多取得收集球数。</param>
        /// <param name="fm">最快胜利移动数。</param>
        /// <param name="ls">最快胜利时间。</param>
        public PlayedLevel(string ln, int mg, int fm, int ls)
        {
            // Each assignment goes through a property setter, so a new instance starts with
            // Skipped false and raises one change event per field.
            LevelID = ln;
            MostGoos = mg;
            FewestMoves = fm;
            LeastSeconds = ls;
        }
        /// <summary>
        /// 初始化一个教程关卡实例。
        /// </summary>
        /// <param name="ln">关卡ID。</param>
        public PlayedLevel(string ln) : this(ln, 0, 9999, 9999) { Skipped = true; }
        /// <summary>
        /// 引发属性更改事件。
        /// </summary>
        /// <param name="name">属性名称。</param>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// 关卡ID。
        /// </summary>
        private string levelID;
        /// <summary>
        /// 关卡ID。
        /// </summary>
        public string LevelID
        {
            get { return levelID; }
            // Setting any value, the ID included, clears Skipped. For example, a tutorial level
            // given MostGoos = 5 stops being skipped, and FewestMoves then reads the 9999 its
            // constructor stored.
            set { levelID = value; Skipped = false; OnPropertyChanged("LevelID"); }
        }
        /// <summary>
        /// 最多取得收集球数。
        /// </summary>
        private int mostGoos;
        /// <summary>
        /// 最多取得收集球数。
        /// </summary>
        public int MostGoos
        {
            // While Skipped is true, the stored value is hidden and -1 is returned instead; the
            // other two getters do the same.
            get { return Skipped ? -1 : mostGoos; }
            // The event names MostGoosString, so bindings to the display text refresh; the other
            // two setters name their String properties in the same way.
            set { mostGoos = value; Skipped = false; OnPropertyChanged("MostGoosString"); }
        }
        /// <summary>
        /// 最快胜利移动数。
        /// </summary>
        private int fewestMoves;
        /// <summary>
        /// 最快胜利移动数。
        /// </summary>
        public int FewestMoves
        {
            get { return Skipped ? -1 : fewestMoves; }
            set { fewestMoves = value; Skipped = false; OnPropertyChanged("FewestMovesString"); }
        }
        /// <summary>
        /// 最快胜利时间。
        /// </summary>
        private int leastSeconds;
        /// <summary>
        /// 最快胜利时间。
        /// </summary>
        public int LeastSeconds
        {
            get { return Skipped ? -1 : leastSeconds; }
            set { leastSeconds = value; Skipped = false; OnPropertyChanged("LeastSecondsString"); }
        }
        /// <summary>
        /// The display string is "-" for a skipped level and the plain number otherwise.
        /// </summary>
        public string MostGoosString
        {
            get
            {
                if (Skipped) return "-";
                return MostGoos.ToString();
            }
        }
        public string FewestMovesString
        {
            get
            {
                if (Skipped) return "-";
                return FewestMoves.ToString();
            }
        }
        public string LeastSecondsString
        {
            get
            {
                if (Skipped) return "-";
                return LeastSeconds.ToString();
            }
        }
        /// <summary>
        /// 是否是未完成的教程关卡。
        /// </summary>
        private bool skipped;
        /// <summary>
        /// 是否是未完成的教程关卡。
        /// </summary>
        public bool Skipped
        {
            get { return skipped; }
            // The display strings change with Skipped, so their events are raised too.
            set { skipped = value; OnPropertyChanged("Skipped"); OnPropertyChanged("MostGoosString"); OnPropertyChanged("FewestMovesString"); OnPropertyChanged("LeastSecondsString"); }
        }

        public override string ToString()
        {
            // A skipped level writes only "ID,"; otherwise, for example, ID "L1" with 12, 30, 45
            // gives "L1,12,30,45,", with a trailing comma.
            if (Skipped) return LevelID + ',';
            return string.Format("{0},{1},{2},{3},", LevelID, MostGoos, FewestMoves, LeastSeconds);
        }
        /// <summary>
        /// 当某属性值更改时发生。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
