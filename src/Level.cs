/*
 * Holds a level's ID with an optional neutral text and optional names in seven languages, and
 * picks which one to display from the shared static CurrentShow setting.
 */
namespace Dorvidex.WorldOfGoo.Cheat
{
    internal sealed class Level
    {
        /// <summary>
        /// Shared by every Level, so changing it changes what all ToString and Show calls return;
        /// nothing here raises a change notification.
        /// </summary>
        public static string CurrentShow;
        public readonly string ID;
        private readonly string text, cn, de, es, en, fr, it, nl;
        public Level(string id, string text = null, string cn = null, string de = null, string en = null,
            string es = null, string fr = null, string it = null, string nl = null)
        {
            ID = id;
            this.text = text;
            this.cn = cn;
            this.de = de;
            this.en = en;
            this.es = es;
            this.fr = fr;
            this.it = it;
            this.nl = nl;
        }
        public override string ToString()
        {
            return ToString(CurrentShow);
        }
        public string ToString(string language)
        {
            // Falls back from the language's name to text to ID: with only text "Intro" set, "de"
            // yields "Intro". A null or unknown language takes the default branch.
            switch (language)
            {
                case "id": return ID;
                case "cn": return cn ?? text ?? ID;
                case "de": return de ?? text ?? ID;
                case "en": return en ?? text ?? ID;
                case "es": return es ?? text ?? ID;
                case "fr": return fr ?? text ?? ID;
                case "it": return it ?? text ?? ID;
                case "nl": return nl ?? text ?? ID;
                default: return text ?? ID;
            }
        }
        public string Show
        {
            get { return ToString(); }
        }
    }
}
