/*
 * One level element of an island file. Each attribute is kept as text, null when the file does not
 * have it, and ToString writes back only the attributes that are present; each property setter
 * raises PropertyChanged so bound editors refresh.
 */
using System;
using System.ComponentModel;
using System.Security;
using System.Xml;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// Built either with just an ID or from a level node; ToString turns it back into one indented,
    /// self-closing level element followed by a newline.
    /// </summary>
    internal sealed class IslandLevel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields hold each attribute exactly as text, unparsed, so values such as
        /// skipeolsequence or ocd keep their original form.
        /// </summary>
        private string id, name, text, ocd, depends, cutscene, onComplete, skipEndOfLevelSequence;

        /// <summary>
        /// A new level has only its ID set, so ToString writes just the id attribute, e.g. "
        /// &lt;level id="Unnamed" /&gt;".
        /// </summary>
        public IslandLevel(string id = "Unnamed") { ID = id; }

        /// <summary>
        /// Reads the lowercase attribute names the island file uses; any attribute the node lacks
        /// stays null and is later left out of ToString.
        /// </summary>
        public IslandLevel(XmlNode node)
        {
            ID = R.GetAttribute(node, "id");
            Name = R.GetAttribute(node, "name");
            Text = R.GetAttribute(node, "text");
            OCD = R.GetAttribute(node, "ocd");
            Depends = R.GetAttribute(node, "depends");
            Cutscene = R.GetAttribute(node, "cutscene");
            OnComplete = R.GetAttribute(node, "oncomplete");
            SkipEndOfLevelSequence = R.GetAttribute(node, "skipeolsequence");
        }

        public string ID { get { return id; } set { id = value; OnPropertyChanged("ID"); } }
        public string Name { get { return name; } set { name = value; OnPropertyChanged("Name"); } }
        public string Text { get { return text; } set { text = value; OnPropertyChanged("Text"); } }
        public string OCD { get { return ocd; } set { ocd = value; OnPropertyChanged("OCD"); } }
        public string Depends { get { return depends; } set { depends = value; OnPropertyChanged("Depends"); } }
        public string Cutscene { get { return cutscene; } set { cutscene = value; OnPropertyChanged("Cutscene"); } }
        public string OnComplete { get { return onComplete; } set { onComplete = value; OnPropertyChanged("OnComplete"); } }
        public string SkipEndOfLevelSequence
        {
            get { return skipEndOfLevelSequence; }
            set { skipEndOfLevelSequence = value; OnPropertyChanged("SkipEndOfLevelSequence"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A null value returns null, which string concatenation treats as empty, so a missing
        /// attribute leaves no trace. SecurityElement.Escape replaces &amp;, &lt;, &gt;, quotes and
        /// apostrophes with entities, e.g. A &amp; B becomes A &amp;amp; B.
        /// </summary>
        private static string Attribute(string attributeName, string value)
        {
            return value == null ? null : " " + attributeName + "=\"" + SecurityElement.Escape(value) + '"';
        }

        public override string ToString()
        {
            // The attribute order is fixed here, whatever order the source file used.
            return "  <level" + Attribute("id", ID) + Attribute("name", Name) + Attribute("text", Text) + Attribute("ocd", OCD) +
                   Attribute("depends", Depends) + Attribute("cutscene", Cutscene) + Attribute("oncomplete", OnComplete) +
                   Attribute("skipeolsequence", SkipEndOfLevelSequence) + " />" + Environment.NewLine;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
