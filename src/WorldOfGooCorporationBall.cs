using System;
using System.Globalization;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// WorldOfGooCorporation的塔中的粘粘球。
    /// </summary>
    internal sealed class WorldOfGooCorporationBall : WorldOfGooCorporationData
    {
        /// <summary>
        /// 初始化一个WorldOfGooCorporation实例。
        /// </summary>
        /// <param name="type">类物质类型。</param>
        /// <param name="cx">横坐标。</param>
        /// <param name="cy">纵坐标。</param>
        /// <param name="vx">横向速度。</param>
        /// <param name="vy">纵向速度。</param>
        public WorldOfGooCorporationBall(string type = "Drained", double cx = 0, double cy = 0, double vx = 0, double vy = 0)
        {
            // DataType is set before anything else, so the base class's ShowText and ToString
            // treat the object as a ball.
            DataType = "b";
            BallType = type;
            CoordinateX = cx;
            CoordinateY = cy;
            VelocityX = vx;
            VelocityY = vy;
        }
        /// <summary>
        /// 初始化一个WorldOfGooCorporation实例。
        /// </summary>
        /// <param name="type">类物质类型。</param>
        /// <param name="cx">横坐标。</param>
        /// <param name="cy">纵坐标。</param>
        /// <param name="vx">横向速度。</param>
        /// <param name="vy">纵向速度。</param>
        public WorldOfGooCorporationBall(string type, string cx, string cy, string vx, string vy) : this(type, Convert.ToDouble(cx, CultureInfo.InvariantCulture),
            Convert.ToDouble(cy, CultureInfo.InvariantCulture), Convert.ToDouble(vx, CultureInfo.InvariantCulture), Convert.ToDouble(vy, CultureInfo.InvariantCulture)) { }

        /// <summary>
        /// 横坐标。
        /// </summary>
        private double coordinateX;
        /// <summary>
        /// 横坐标。
        /// </summary>
        public double CoordinateX
        {
            get { return coordinateX; }
            // Two events are raised: "ShowText" for the summary line and then the property's own
            // name; the other setters follow the same order.
            set { coordinateX = value; OnPropertyChanged(); OnPropertyChanged("CoordinateX"); }
        }
        /// <summary>
        /// 纵坐标。
        /// </summary>
        private double coordinateY;
        /// <summary>
        /// 纵坐标。
        /// </summary>
        public double CoordinateY
        {
            get { return coordinateY; }
            set { coordinateY = value; OnPropertyChanged(); OnPropertyChanged("CoordinateY"); }
        }
        /// <summary>
        /// 横向速度。
        /// </summary>
        private double velocityX;
        /// <summary>
        /// 横向速度。
        /// </summary>
        public double VelocityX
        {
            get { return velocityX; }
            set { velocityX = value; OnPropertyChanged(); OnPropertyChanged("VelocityX"); }
        }
        /// <summary>
        /// 纵向速度。
        /// </summary>
        private double velocityY;
        /// <summary>
        /// 纵向速度。
        /// </summary>
        public double VelocityY
        {
            get { return velocityY; }
            set { velocityY = value; OnPropertyChanged(); OnPropertyChanged("VelocityY"); }
        }

        public override string ToString()
        {
            // Fields are colon-separated with a trailing colon; for example, the default ball
            // gives "b:Drained:0:0:0:0:".
            return string.Format(CultureInfo.InvariantCulture, "b:{0}:{1}:{2}:{3}:{4}:", BallType, CoordinateX, CoordinateY, VelocityX, VelocityY);
        }
    }
}
