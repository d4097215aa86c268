/*
 * The program's settings, kept as attributes of one element in Settings.xml beside the program.
 * The file is read on first use (a missing one starts from the default settings in the resources)
 * and saved whenever a value is set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Dorvidex.WorldOfGoo.Cheat.IO
{
    /// <summary>
    /// 程序设置。
    /// </summary>
    internal static class Settings
    {
        private static readonly string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");
        private static XmlDocument document;

        private static XmlElement Root
        {
            get
            {
                if (document == null)
                {
                    document = new XmlDocument();
                    if (File.Exists(FilePath)) document.Load(FilePath);
                    else document.LoadXml(Properties.Resources.PropertiesConfigFile);
                }
                return document.DocumentElement;
            }
        }

        private static void Set(string name, string value)
        {
            Root.SetAttribute(name, value);
            document.Save(FilePath);
        }

        /// <summary>
        /// 主题文件名（不含扩展名）。
        /// </summary>
        public static string ThemeFile
        {
            get { return Root.GetAttribute("ThemeFile"); }
            set { Set("ThemeFile", value); }
        }

        /// <summary>
        /// 粘粘球缩略图最大高度。
        /// </summary>
        public static double GooBallMaxHeight
        {
            get { return Convert.ToDouble(Root.GetAttribute("GooBallMaxHeight"), CultureInfo.InvariantCulture); }
            set { Set("GooBallMaxHeight", value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// 用户类型。
        /// </summary>
        public static UserType UserLevel
        {
            get { return (UserType)Convert.ToInt32(Root.GetAttribute("UserLevel")); }
            set { Set("UserLevel", ((int)value).ToString()); }
        }
    }
}
