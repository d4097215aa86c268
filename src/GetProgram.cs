/*
 * Reports facts about the running program for display. These are a title built from the assembly
 * name and version, the executable's path and icon, the main module file name, and a build time
 * read from the assembly file's header.
 */
using System;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Dorvidex.WorldOfGoo.Cheat
{
    internal static class GetProgram
    {
        private static AssemblyName NowAssemblyName
        {
            get { return Assembly.GetCallingAssembly().GetName(); }
        }

        /// <summary>
        /// Yields the assembly name, " V", the four-part version and a fixed suffix.
        /// </summary>
        public static string Title { get { return NowAssemblyName.Name + " V" + NowAssemblyName.Version + " 特别版"; } }

        public static string Path { get { return Application.ResourceAssembly.Location; } }

        public static BitmapSource MainIcon
        {
            // Extracts the icon associated with the file at Path, and Int32Rect.Empty keeps the
            // whole image.
            get { using (var icon = Icon.ExtractAssociatedIcon(Path)) return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()); }
        }

        /// <summary>   
        /// 获取程序编译时间   
        /// </summary>   
        /// <returns>返回程序编译时间</returns>   
        public static DateTime CompilationTime
        {
            // Reads the first 2048 bytes of the file. The 32-bit value at byte 60 gives an offset,
            // and 8 bytes past it a 32-bit count of seconds is added to 1970-01-01. That offset
            // plus 12 must fit within the bytes read.
            get
            {
                //构造一个字节缓冲区   
                var bytes = new byte[2048];
                using (var fileStream = new FileStream(Assembly.GetCallingAssembly().Location, FileMode.Open, FileAccess.Read))
                    fileStream.Read(bytes, 0, bytes.Length);
                var time = new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToInt32(bytes, BitConverter.ToInt32(bytes, 60) + 8));
                // The stamp is treated as UTC and shifted by the current local offset for display.
                return time + TimeZone.CurrentTimeZone.GetUtcOffset(time);
            }
        }

        /// <summary>
        /// Path of the running process's main module, which is the host executable rather than the
        /// resource assembly.
        /// </summary>
        public static string FileName { get { return Process.GetCurrentProcess().MainModule.FileName; } }
    }
}
