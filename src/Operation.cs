/*
 * One regular-expression replacement of a subfeature. Cheater puts the text of the file being
 * edited into the shared XmlString (and a copy as read into XmlSourceString) before each
 * subfeature, and every operation edits XmlString in turn.
 */
using System.Text.RegularExpressions;
using System.Xml;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// 一个替换操作。
    /// </summary>
    internal sealed class Operation
    {
        /// <summary>
        /// 正在修改的文本。
        /// </summary>
        public static string XmlString;
        /// <summary>
        /// 修改前的文本。
        /// </summary>
        public static string XmlSourceString;

        private readonly Regex pattern;
        private readonly string replacement;

        public Operation(XmlNode node)
        {
            pattern = new Regex(R.GetAttribute(node, "Pattern"));
            replacement = R.GetAttribute(node, "Replacement");
        }

        public void Execute() { XmlString = pattern.Replace(XmlString, replacement); }
    }
}
