using System;
using System.Globalization;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// WorldOfGooCorporation的塔中的粘粘架。
    /// </summary>
    internal sealed class WorldOfGooCorporationStrand : WorldOfGooCorporationData
    {
        /// <summary>
        /// 初始化一个WorldOfGooCorporation实例。
        /// </summary>
        /// <param name="type">类物质类型。</param>
        /// <param name="sp">起始粘粘球编号。</param>
        /// <param name="ep">结束粘粘球编号。</param>
        /// <param name="sc">弹力常数。</param>
        /// <param name="nl">自然长度。</param>
        /// <param name="ib">是否由连接产生。</param>
        public WorldOfGooCorporationStrand(string type = "Drained", int sp = 0, int ep = 1, double sc = 9, double nl = 110, bool ib = false)
        {
            // DataType is set first, so the base class's formatting treats the object as a strand.
            DataType = "s";
            BallType = type;
            StartPoint = sp;
            EndPoint = ep;
            SpringConstant = sc;
            NaturalLength = nl;
            IsBall = ib;
        }
        /// <summary>
        /// 初始化一个WorldOfGooCorporation实例。
        /// </summary>
        /// <param name="type">类物质类型。</param>
        /// <param name="sp">起始粘粘球编号。</param>
        /// <param name="ep">结束粘粘球编号。</param>
        /// <param name="sc">弹力常数。</param>
        /// <param name="nl">自然长度。</param>
        /// <param name="ib">是否由连接产生。</param>
        public WorldOfGooCorporationStrand(string type, string sp, string ep, string sc, string nl, string ib)
            : this(type, Convert.ToInt32(sp), Convert.ToInt32(ep), Convert.ToDouble(sc, CultureInfo.InvariantCulture), Convert.ToDouble(nl, CultureInfo.InvariantCulture), Convert.ToInt32(ib) == 1) { }

        /// <summary>
        /// 起始粘粘球编号。
        /// </summary>
        private int startPoint;
        /// <summary>
        /// 起始粘粘球编号。
        /// </summary>
        public int StartPoint
        {
            get { return startPoint; }
            // Any int is accepted here; nothing in this class checks the index against the balls
            // in the tower.
            set { startPoint = value; OnPropertyChanged(); OnPropertyChanged("StartPoint"); }
        }
        /// <summary>
        /// 结束粘粘球编号。
        /// </summary>
        private int endPoint;
        /// <summary>
        /// 结束粘粘球编号。
        /// </summary>
        public int EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; OnPropertyChanged(); OnPropertyChanged("EndPoint"); }
        }
        /// <summary>
        /// 弹力常数。
        /// </summary>
        private double springConstant;
        /// <summary>
        /// 弹力常数。
        /// </summary>
        public double SpringConstant
        {
            get { return springConstant; }
            set { springConstant = value; OnPropertyChanged(); OnPropertyChanged("SpringConstant"); }
        }
        /// <summary>
        /// 自然长度。
        /// </summary>
        private double naturalLength;
        /// <summary>
        /// 自然长度。
        /// </summary>
        public double NaturalLength
        {
            get { return naturalLength; }
            set { naturalLength = value; OnPropertyChanged(); OnPropertyChanged("NaturalLength"); }
        }
        /// <summary>
        /// 是否由连接产生。
        /// </summary>
        private bool isBall;
        /// <summary>
        /// 是否由连接产生。
        /// </summary>
        public bool IsBall
        {
            get { return isBall; }
            set { isBall = value; OnPropertyChanged(); OnPropertyChanged("IsBall"); }
        }

        public override string ToString()
        {
            // For example, the default strand gives "s:Drained:0:1:9:110:0:", and doubles are
            // formatted with a period, as the game reads them.
            return string.Format(CultureInfo.InvariantCulture, "s:{0}:{1}:{2}:{3}:{4}:{5}:", BallType, StartPoint, EndPoint, SpringConstant,
                                 NaturalLength, IsBall ? 1 : 0);
        }
    }
}
