/*
 * Pairs a creature name with its optional picture and caps the picture's displayed height at a
 * shared stored maximum.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    internal sealed class GooBall
    {
        public string Name { get; private set; }
        public BitmapImage Image { get; private set; }
        public double Height { get; private set; }
        public GooBall(string name, string picturePath)
        {
            Name = name;
            // With no path, Image stays null and Height stays 0, so ShowHeight is 0.
            if (picturePath == null) return;
            R.Invoke(App.Dispatcher, () =>
                {
                    Image = new BitmapImage(new Uri(picturePath));
                    Height = Image.Height;
                });
        }

        public static double MaxHeight
        {
            get { return IO.Settings.GooBallMaxHeight; }
            // Zero or negative values are ignored, leaving the stored maximum unchanged.
            set { if (value > 0) IO.Settings.GooBallMaxHeight = value; }
        }
        /// <summary>
        /// The smaller of the natural height and MaxHeight: a picture 120 units tall with MaxHeight
        /// 80 shows at 80.
        /// </summary>
        public double ShowHeight { get { return Height < MaxHeight ? Height : MaxHeight; } }
    }
}
