/*
 * Holds one surface material's ID and four physics values, reads them from an XML node's
 * attributes and writes them back as a single material element line; each property setter raises
 * PropertyChanged so bound editors refresh, even when the value does not change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    internal sealed class Material : INotifyPropertyChanged
    {
        private string id;
        private double friction, bounce, minimumBounceVelocity, stickiness;

        public Material(string id = "Unnamed", double friction = 0, double bounce = 0, double minbouncevel = 0,
            double stickiness = 0)
        {
            ID = id;
            Friction = friction;
            Bounce = bounce;
            MinimumBounceVelocity = minbouncevel;
            Stickiness = stickiness;
        }
        private Material(string id, string friction, string bounce, string minbouncevel, string stickiness) :
            this(id, Convert.ToDouble(friction, CultureInfo.InvariantCulture), Convert.ToDouble(bounce, CultureInfo.InvariantCulture),
            Convert.ToDouble(minbouncevel, CultureInfo.InvariantCulture), Convert.ToDouble(stickiness, CultureInfo.InvariantCulture)) { }
        /// <summary>
        /// Missing numeric attributes become "0" before parsing, so an element with only an id
        /// yields a material with all four values at 0.
        /// </summary>
        public Material(XmlNode node) : this(R.GetAttribute(node, "id"), R.GetAttribute(node, "friction") ?? "0",
            R.GetAttribute(node, "bounce") ?? "0", R.GetAttribute(node, "minbouncevel") ?? "0", 
            R.GetAttribute(node, "stickiness") ?? "0") { }

        public string ID { get { return id; } set { id = value; OnPropertyChanged("ID"); } }
        public double Friction
        {
            get { return friction; }
            set { friction = value; OnPropertyChanged("Friction"); }
        }
        public double Bounce
        {
            get { return bounce; }
            set { bounce = value; OnPropertyChanged("Bounce"); }
        }
        public double MinimumBounceVelocity
        {
            get { return minimumBounceVelocity; }
            set { minimumBounceVelocity = value; OnPropertyChanged("MinimumBounceVelocity"); }
        }
        public double Stickiness
        {
            get { return stickiness; }
            set { stickiness = value; OnPropertyChanged("Stickiness"); }
        }
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Values whose magnitude is at most 0.0001 are left out and read back as 0, so friction
        /// 0.00005 is lost on a round trip; an empty ID is also omitted, and doubles are formatted
        /// with a period, matching the parse above.
        /// </summary>
        public override string ToString()
        {
            string result = "  <material";
            if (!string.IsNullOrEmpty(ID)) result += " id=\"" + ID + '"';
            if (Math.Abs(Friction) > 0.0001) result += " friction=\"" + Friction.ToString(CultureInfo.InvariantCulture) + '"';
            if (Math.Abs(Bounce) > 0.0001) result += " bounce=\"" + Bounce.ToString(CultureInfo.InvariantCulture) + '"';
            if (Math.Abs(MinimumBounceVelocity) > 0.0001) result += " minbouncevel=\"" + MinimumBounceVelocity.ToString(CultureInfo.InvariantCulture) + '"';
            if (Math.Abs(Stickiness) > 0.0001) result += " stickiness=\"" + Stickiness.ToString(CultureInfo.InvariantCulture) + '"';
            return result + " />" + Environment.NewLine;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 读取材质文件中的全部材质。
        /// </summary>
        public static ObservableCollection<Material> Load(string path)
        {
            var doc = new XmlDocument();
            doc.LoadXml(IO.BinaryFile.Read(path, true));
            return new ObservableCollection<Material>(doc.SelectNodes("materials/material").Cast<XmlNode>().Select(n => new Material(n)));
        }

        /// <summary>
        /// Writes the materials element with each material's ToString in collection order, as
        /// Island.Save does for levels.
        /// </summary>
        public static void Save(string path, IEnumerable<Material> materials)
        {
            IO.BinaryFile.Write(path, materials.Aggregate("<materials>" + Environment.NewLine, (current, material) => current + material) +
                                      "</materials>" + Environment.NewLine);
        }
    }
}
