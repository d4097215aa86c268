/*
 * Applies a set of subfeatures to one level or one goo ball, and rewrites each encrypted data file
 * that a subfeature changes. It also keeps a per-item XML record of how often each feature was
 * applied. For every subfeature, the file text is loaded into the shared Operation.XmlString and
 * XmlSourceString, Execute edits that shared state, and the result is written back only when it
 * differs from what was read. Warning exceptions and all other exceptions are formatted into the
 * caller's two StringBuilders, and the loop goes on. The record document is saved, or deleted once
 * it is empty, only if at least one file changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Dorvidex.WorldOfGoo.Cheat.IO;

namespace Dorvidex.WorldOfGoo.Cheat
{
    internal static class Cheater
    {
        /// <summary>
        /// Returns true when at least one subfeature changed its file. The Feature entries live
        /// under root, and the document is saved to docPath.
        /// </summary>
        internal static bool CheatLevel(Level level, IEnumerable<Subfeature> subfeatures, string gameDirectory, XmlDocument doc, XmlNode root, string docPath, StringBuilder warning, StringBuilder error)
        {
            // Becomes true once any subfeature changes its file, and decides whether the record is
            // saved at the end.
            bool changed = false;
            foreach (var subfeature in subfeatures)
            {
                // For example, level id GoingUp with EditFile scene gives
                // res\levels\GoingUp\GoingUp.scene.bin under the game directory.
                var path = Path.Combine(gameDirectory, string.Format(@"res\levels\{0}\{0}.{1}.bin", level.ToString("id"), subfeature.EditFile));
                try
                {
                    var value = BinaryFile.Read(path, true);
                    // Execute reads and edits these shared statics, so they must be set before each
                    // call, while value keeps the text as read for the comparison below.
                    Operation.XmlString = value;
                    Operation.XmlSourceString = value;
                    subfeature.Execute();
                    // Strings compare by content, so unchanged text raises a Warning that the
                    // catch below records, and nothing is written or counted for this subfeature.
                    if (value == Operation.XmlString) throw new Warning(subfeature.NothingChanged);
                    changed = true;
                    BinaryFile.Write(path, Operation.XmlString);
                    // Looks up this feature's entry by ID. SingleOrDefault throws if two entries
                    // share an ID, and that lands in the error catch.
                    var node = root.SelectNodes("Feature").OfType<XmlElement>().SingleOrDefault(n => n.GetAttribute("ID") == subfeature.ID);
                    if (node == null)
                    {
                        // A new entry starts at 0, so the adjustment below stores either 1 or -1.
                        node = (XmlElement)root.AppendChild(doc.CreateElement("Feature"));
                        node.SetAttribute("ID", subfeature.ID);
                        node.SetAttribute("ChangedTime", "0");
                    }
                    // CheckBox features count up and all other types count down. For example, a
                    // stored 1 with a non-CheckBox feature gives 0 and the entry is removed, while
                    // a fresh entry for a non-CheckBox feature is stored as -1.
                    var time = Convert.ToInt32(node.Attributes["ChangedTime"].Value) + (subfeature.Type == FeatureType.CheckBox ? 1 : -1);
                    if (time != 0) node.SetAttribute("ChangedTime", time.ToString());
                    else root.RemoveChild(node);
                }
                catch (Warning e)
                {
                    warning.AppendFormat(SharedHelpers.WarningDetails, subfeature.Name, SharedHelpers.Level, level.Show, e.Message);
                }
                catch (Exception e)
                {
                    // GetMessage adds the exception type and stack trace to the message.
                    error.AppendFormat(SharedHelpers.ErrorDetails, subfeature.Name, SharedHelpers.Level, level.Show, e.GetMessage());
                }
            }
            // Nothing changed, so the record file is left as it was.
            if (!changed) return false;
            var featureNodes = root.SelectNodes("Feature");
            // With no Feature entries left the record file is deleted. Otherwise FileMode.Create
            // truncates it and writes the indented XML text.
            if (featureNodes != null && featureNodes.Count == 0) File.Delete(docPath);
            else
                using (var fileStream = new FileStream(docPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                using (var writer = new StreamWriter(fileStream))
                    writer.Write(doc.GetString());
            return true;
        }

        /// <summary>
        /// Same flow as CheatLevel. The file here is the ball folder's EditFile.xml.bin: ball
        /// Common with EditFile balls gives res\balls\Common\balls.xml.bin, and messages name the
        /// ball.
        /// </summary>
        internal static bool CheatBall(GooBall ball, IEnumerable<Subfeature> subfeatures, string gameDirectory, XmlDocument doc, XmlNode root, string docPath, StringBuilder warning, StringBuilder error)
        {
            bool changed = false;
            foreach (var subfeature in subfeatures)
            {
                var path = Path.Combine(gameDirectory, string.Format(@"res\balls\{0}\{1}.xml.bin", ball.Name, subfeature.EditFile));
                try
                {
                    var value = BinaryFile.Read(path, true);
                    Operation.XmlString = value;
                    Operation.XmlSourceString = value;
                    subfeature.Execute();
                    if (value == Operation.XmlString) throw new Warning(subfeature.NothingChanged);
                    changed = true;
                    BinaryFile.Write(path, Operation.XmlString);
                    var node = root.SelectNodes("Feature").OfType<XmlElement>().SingleOrDefault(n => n.GetAttribute("ID") == subfeature.ID);
                    if (node == null)
                    {
                        node = (XmlElement)root.AppendChild(doc.CreateElement("Feature"));
                        node.SetAttribute("ID", subfeature.ID);
                        node.SetAttribute("ChangedTime", "0");
                    }
                    var time = Convert.ToInt32(node.Attributes["ChangedTime"].Value) + (subfeature.Type == FeatureType.CheckBox ? 1 : -1);
                    if (time != 0) node.SetAttribute("ChangedTime", time.ToString());
                    else root.RemoveChild(node);
                }
                catch (Warning e)
                {
                    warning.AppendFormat(SharedHelpers.WarningDetails, subfeature.Name, SharedHelpers.Ball, ball.Name, e.Message);
                }
                catch (Exception e)
                {
                    error.AppendFormat(SharedHelpers.ErrorDetails, subfeature.Name, SharedHelpers.Ball, ball.Name, e.GetMessage());
                }
            }
            if (!changed) return false;
            var featureNodes = root.SelectNodes("Feature");
            // Deletes the record when the node list is null or empty.
            if (featureNodes == null || featureNodes.Count == 0) File.Delete(docPath);
            else
                using (var fileStream = new FileStream(docPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                using (var writer = new StreamWriter(fileStream))
                    writer.Write(doc.GetString());
            return true;
        }

        /// <summary>
        /// 读取修改记录：docPath 不存在时使用默认的空记录。
        /// </summary>
        internal static XmlDocument LoadRecord(string docPath)
        {
            var doc = new XmlDocument();
            if (File.Exists(docPath)) doc.Load(docPath);
            else doc.LoadXml(Properties.Resources.DefaultCheatedXml);
            return doc;
        }

        /// <summary>
        /// 撤销记录中的全部修改所需的子功能：每个功能的 Reverse 子功能执行 ChangedTime 次，
        /// 次数为负时执行 CheckBox 子功能。
        /// </summary>
        internal static IEnumerable<Subfeature> RestoreSubfeatures(XmlNode root, IList<Subfeature> subfeatures)
        {
            return root.SelectNodes("Feature").OfType<XmlElement>().SelectMany(n =>
                {
                    var time = Convert.ToInt32(n.GetAttribute("ChangedTime"));
                    var type = time > 0 ? FeatureType.Reverse : FeatureType.CheckBox;
                    return Enumerable.Repeat(subfeatures.Single(s => s.ID == n.GetAttribute("ID") && s.Type == type), Math.Abs(time));
                }).ToList();
        }
    }
}
