/*
 * Base class for items in the shared tower: balls with DataType "b" and strands with DataType "s".
 * Each subclass constructor sets DataType first, and the base switches on it to format the item
 * for saving or display. The no-argument OnPropertyChanged raises "ShowText", so subclass setters
 * can refresh the summary line before naming their own property.
 */
using System.ComponentModel;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// WorldOfGooCorporation的塔结构数据。
    /// </summary>
    internal abstract class WorldOfGooCorporationData : INotifyPropertyChanged
    {
        /// <summary>
        /// 具体类型。
        /// </summary>
        protected string DataType;
        /// <summary>
        /// 粘粘球类型。
        /// </summary>
        protected string BallType;

        /// <summary>
        /// 引发属性更改事件。
        /// </summary>
        /// <param name="name">属性名称。</param>
        protected void OnPropertyChanged(string name = "ShowText")
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public override string ToString()
        {
            // This dispatches on DataType to the subclass's save format; any other DataType falls
            // back to object's type name.
            switch (DataType)
            {
                case "b":
                    return (this as WorldOfGooCorporationBall).ToString();
                case "s":
                    return (this as WorldOfGooCorporationStrand).ToString();
                default:
                    return base.ToString();
            }
        }

        /// <summary>
        /// 当某属性值更改时发生。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string ShowText {
            get
            {
                switch (DataType)
                {
                    case "b":
                        var ball = this as WorldOfGooCorporationBall;
                        return string.Format("粘粘球　位置：{0},{1}　速度：{2},{3}",
                                             ball.CoordinateX, ball.CoordinateY, ball.VelocityX, ball.VelocityY);
                    case "s":
                        var strand = this as WorldOfGooCorporationStrand;
                        return string.Format("粘粘架　连接{0}号和{1}号粘粘球　弹力常数：{2}　自然长度：{3}　{4}产生", strand.StartPoint,
                                             strand.EndPoint, strand.SpringConstant, strand.NaturalLength,
                                             strand.IsBall ? "连接" : "搭建");
                }
                // When DataType is neither "b" nor "s", the summary is the same text as ToString.
                return ToString();
            }
        }
    }
}
