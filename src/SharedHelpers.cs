/*
 * Holds extension methods shared across the tool, plus the user-facing text, dialog filters and
 * relative game paths it formats. The helpers serialize an XmlDocument to indented text, read
 * attributes with optional '|' cleanup, parse digits and fixed-length chunks from a StreamReader,
 * format exceptions, resolve shortcut targets and get a window handle. The strings are format
 * templates whose placeholders are filled by callers such as Cheater.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Xml;

namespace Dorvidex.WorldOfGoo.Cheat
{
    internal static class SharedHelpers
    {
        /// <summary>
        /// Passes an empty argument array, and the call blocks until the action has run on the
        /// dispatcher's thread.
        /// </summary>
        internal static void Invoke(this System.Windows.Threading.Dispatcher d, Action a) { d.Invoke(a, new object[] { }); }

        /// <summary>
        /// Saves the document as indented XML into memory and reads it back as a string. The 20000
        /// is only the starting capacity, and the stream grows past it.
        /// </summary>
        internal static string GetString(this XmlDocument doc)
        {
            using (var documentStream = new MemoryStream(20000))
            {
                // The writer must be disposed before rewinding, because disposing flushes its
                // buffered output into the stream.
                using (var writer = XmlWriter.Create(documentStream, new XmlWriterSettings { Indent = true }))
                    doc.Save(writer);
                // Without rewinding, ReadToEnd would start at the end and return an empty string.
                // The reader's encoding detection consumes any byte order mark the writer emitted.
                documentStream.Position = 0;
                using (var sr = new StreamReader(documentStream))
                    return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns null when the node has no attribute collection or no such attribute.
        /// replaceWithNothing matters only when replace is true: "a|b" becomes "a b", or "ab" with
        /// both flags set.
        /// </summary>
        internal static string GetAttribute(this XmlNode node, string name, bool replace = false, bool replaceWithNothing = false)
        {
            if (node.Attributes == null) return null;
            if (node.Attributes[name] == null) return null;
            var value = node.Attributes[name].Value;
            if (!replace) return value;
            if (!replaceWithNothing) return value.Replace('|', ' ');
            return value.Replace("|", "");
        }

        /// <summary>
        /// Reads consecutive digits from the current position. For "123abc" it returns 123 and
        /// leaves the reader at 'a'. No digits returns 0, a sign stops the scan at once, and too
        /// many digits make Convert.ToInt32 throw OverflowException.
        /// </summary>
        internal static int ReadInt32(this StreamReader sr)
        {
            var value = string.Empty;
            while (char.IsDigit((char)sr.Peek())) value += (char)sr.Read();
            return string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// Always returns exactly count characters. If the stream has fewer left, the unread slots
        /// stay '\0' and are part of the result, and a negative count throws when the array is
        /// created.
        /// </summary>
        internal static string ReadChars(this StreamReader sr, int count)
        {
            var chars = new char[count];
            sr.Read(chars, 0, count);
            return chars.Aggregate(string.Empty, (current, c) => current + c);
        }

        internal static string GetMessage(this Exception e)
        {
            // Produces "(type) message", a newline, then the stack trace.
            return string.Format("({0}) {1}{2}{3}", e.GetType(), e.Message, Environment.NewLine, e.StackTrace);
        }

        internal static string GetShortcutTarget(this string shortcutPath)
        {
            // Creates the COM object for this CLSID and casts it to WshShell. CreateShortcut opens
            // the .lnk at shortcutPath so that its TargetPath can be read.
            var shell = (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
            var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
            return shortcut.TargetPath;
        }

        internal static IntPtr GetHwnd(this Window window)
        {
            // Handle is IntPtr.Zero until the window's native source exists, so call this after
            // the window has been shown.
            return new WindowInteropHelper(window).Handle;
        }

        public static readonly string Ask = "询问";
        /// <summary>
        /// Both {0} placeholders take the same item-kind word.
        /// </summary>
        public static readonly string ChangeError = "但是修改部分{0}/全部{0}时发生了错误";
        public static readonly string ChangeFinishInstruction = "处理完毕。";
        /// <summary>
        /// {0} is the elapsed seconds, and {1} is one of the ChangeSuccessfully, ChangeWarning or
        /// ChangeError clauses.
        /// </summary>
        public static readonly string ChangeFinishText = "共用时 {0} 秒，{1}。是否要查看详细资料？";
        public static readonly string ChangeSuccessfully = "全部{0}修改成功";
        public static readonly string ChangeWarning = "但是修改部分{0}/全部{0}时发生了警告";
        public static readonly string DecryptDataError = "不是正确的xml文件。";
        public static readonly string Details = "详细信息";
        public static readonly string EnterHeightTitle = "请输入缩略图最大高度：（按回车键确定）";
        public static readonly string Error = "错误";
        public static readonly string Finish = "完成";
        /// <summary>
        /// Filters are description|pattern pairs separated by '|', and several patterns in one
        /// entry are joined by ';'.
        /// </summary>
        public static readonly string OpenGameFilter = "粘粘世界程序 (粘粘世界.exe;Launch.exe;World*Goo*.exe)|粘粘世界.exe;Launch.exe;World*Goo*.exe|所有程序 (*.exe)|*.exe";
        public static readonly string OpenGameTitle = "请选择粘粘世界主程序：";
        public static readonly string OpenBinFileTitle = "请选择要编辑的 .bin 文件：（可多选）";
        public static readonly string OpenBinFileFilter = "World of Goo AES 加密文件 (*.bin)|*.bin|加密文件 (*.dat)|*.dat|World of Goo修改器存档备份文件 (*.wogcpbak)|*.wogcpbak|所有文件 (*.*)|*";
        public static readonly string OpenProfileTitle = "请选择您的存档：";
        public static readonly string ProfileFilter = "存档文件 (pers2.dat)|pers2.dat|加密文件 (*.dat)|*.dat|World of Goo修改器存档备份文件 (*.wogcpbak)|*.wogcpbak|所有文件 (*.*)|*";
        public static readonly string SaveProfileTitle = "请选择要保存的位置：";
        public static readonly string PathError = "您选择的粘粘世界程序不正确！请重新选择。";
        public static readonly string ProfilePathError = "您选择的粘粘世界存档不正确！请重新选择。";
        public static readonly string SortSuccessfully = "排序完毕。";
        /// <summary>
        /// {0} is the ball folder name, and the path is relative to the game directory.
        /// </summary>
        public static readonly string BallBallsPath = @"res\balls\{0}\balls.xml.bin";
        public static readonly string BallResourcesPath = @"res\balls\{0}\resources.xml.bin";
        public static readonly string BallsPath = @"res\balls\";
        public static readonly string LevelsPath = @"res\levels\";
        public static readonly string TextPath = @"properties\text.xml.bin";
        public static readonly string ConfigPath = @"properties\config.txt";
        public static readonly string MaterialsPath = @"properties\materials.xml.bin";
        public static readonly string Level = "关卡";
        public static readonly string Ball = "粘粘球";
        public static readonly string WarningStart = "\r\n---------- 警告信息 ----------\r\n";
        public static readonly string ErrorStart = "---------- 错误信息 ----------\r\n";
        /// <summary>
        /// Cheater fills these with feature name, item kind (Level or Ball), item name and message.
        /// </summary>
        public static readonly string WarningDetails = "{0} {1} {2} 时发生了警告，详细信息：{3}\r\n";
        public static readonly string ErrorDetails = "{0} {1} {2} 时发生了错误，详细信息：{3}\r\n";
        /// <summary>
        /// {0} is the item kind, {1} the total number of items and {2} the number that were
        /// modified.
        /// </summary>
        public static readonly string ChangeDetails = "处理完毕，共修改了 {1} 个{0}中的 {2} 个{0}。\r\n以下是错误/警告信息：\r\n";
        public static readonly string ProfilePath = @"2DBoy\WorldOfGoo\pers2.dat";
        public static readonly string ErrorDetailsLabel = "错误详细信息(&D)";
        public static readonly string TimeUsed = "用时 {0} 秒。";
        public static readonly string EditDetails = "{0} {1} 的被修改情况：\r\n";
        /// <summary>
        /// Starts with an ideographic space so each feature line is indented under its EditDetails
        /// heading.
        /// </summary>
        public static readonly string FeatureEditDetails = "\u3000功能 {0} 被修改了 {1} 次\r\n";
        public static readonly string Properties = "属性";
        public static readonly string FeaturesParseError = "对不起，读取Features.xml时出错，请检查当前根目录下是否存在正确的Features.xml，否则请重新下载本软件：http://vendor.example/";
        public static readonly string BallTesterLevelName = "WorldOfGooCheatBallTester";
        public static readonly string BallTestHelperBallName = "WOGCheatBallTestHelper";
        public static readonly string MaterialTesterLevelName = "WorldOfGooCheatMaterialTester";
        public static readonly string True = "true";
        public static readonly string False = "false";
        /// <summary>
        /// {0} is the item kind, {1} the item name, {2}/{3} the progress count and {4} the
        /// percentage.
        /// </summary>
        public static readonly string ProcessingDetails = "{2}/{3}({4}%)。\r\n正在处理{0} {1} 中……";
        public static readonly string UsedTime = "已用时间：";
        public static readonly string RemainingTime = "剩余时间：";
        public static readonly string ProcessingFinish = "已完成。";
        public static readonly string OverwriteBackupText = "这是个不可逆的操作，覆盖备份后原备份将无法挽回。";
        public static readonly string BackupSuccessfully = "备份成功！";
        public static readonly string OverwriteBackupInstruction = "备份已存在，是否要覆盖？";
        /// <summary>
        /// Matches the *.wogcpbak entries in the open filters above.
        /// </summary>
        public static readonly string BackupExtension = ".wogcpbak";
        public static readonly string CheatLog = "使用 {0} 个功能修改 {1} 个{2}";
    }
}
