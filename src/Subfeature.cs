/*
 * One entry of Features.xml: a named set of operations on one of a level's or goo ball's files.
 * A CheckBox subfeature applies a feature and the Reverse subfeature with the same ID undoes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// 子功能。
    /// </summary>
    internal sealed class Subfeature
    {
        private readonly List<Operation> operations;

        public Subfeature(XmlNode node)
        {
            ID = R.GetAttribute(node, "ID");
            Name = R.GetAttribute(node, "Name");
            Type = (FeatureType)Enum.Parse(typeof(FeatureType), R.GetAttribute(node, "Type"));
            EditFile = R.GetAttribute(node, "EditFile");
            NothingChanged = R.GetAttribute(node, "NothingChanged");
            operations = node.SelectNodes("Operation").Cast<XmlNode>().Select(n => new Operation(n)).ToList();
        }

        public string ID { get; private set; }
        public string Name { get; private set; }
        public FeatureType Type { get; private set; }
        /// <summary>
        /// 要修改的文件，如关卡的 level 或粘粘球的 balls。
        /// </summary>
        public string EditFile { get; private set; }
        /// <summary>
        /// 没有修改任何内容时的警告信息。
        /// </summary>
        public string NothingChanged { get; private set; }

        /// <summary>
        /// 读取 Features.xml 中一组（Levels 或 Balls）的全部子功能。
        /// </summary>
        public static List<Subfeature> Load(XmlNode features, string group)
        {
            return features.SelectNodes("Features/" + group + "/Subfeature").Cast<XmlNode>().Select(n => new Subfeature(n)).ToList();
        }

        /// <summary>
        /// 依次执行所有替换操作。
        /// </summary>
        public void Execute()
        {
            foreach (var operation in operations) operation.Execute();
        }
    }
}
