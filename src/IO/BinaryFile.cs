/*
 * Reads and writes World of Goo's AES-192 encrypted files (the .bin data files and pers2.dat), and
 * lets the user edit one in Notepad. The text ends at the first 0xFD byte or at trailing NULs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Dorvidex.WorldOfGoo.Cheat.IO
{
    /// <summary>
    /// 粘粘世界的加密文件。
    /// </summary>
    internal static class BinaryFile
    {
        private static readonly byte[] Key =
            {
                0x0D, 0x06, 0x07, 0x07, 0x0C, 0x01, 0x08, 0x05, 0x06, 0x09, 0x09, 0x04,
                0x06, 0x0D, 0x03, 0x0F, 0x03, 0x06, 0x0E, 0x01, 0x0E, 0x02, 0x07, 0x0B
            };

        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private static byte[] Transform(byte[] data, bool encrypt)
        {
            using (var aes = new RijndaelManaged { KeySize = 192, BlockSize = 128, Key = Key, IV = new byte[16], Mode = CipherMode.CBC, Padding = PaddingMode.None })
            using (var transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                return transform.TransformFinalBlock(data, 0, data.Length);
        }

        /// <summary>
        /// 解密文件。
        /// </summary>
        /// <param name="path">文件路径。</param>
        /// <param name="checkXml">是否检查解密结果为xml。</param>
        /// <returns>解密后的文本。</returns>
        public static string Read(string path, bool checkXml)
        {
            var data = Transform(File.ReadAllBytes(path), false);
            var length = Array.IndexOf(data, (byte)0xFD);
            if (length < 0) length = data.Length;
            while (length > 0 && data[length - 1] == 0) length--;
            var text = Utf8.GetString(data, 0, length);
            if (checkXml && !text.StartsWith("<")) throw new Exception(SharedHelpers.DecryptDataError);
            return text;
        }

        /// <summary>
        /// 加密并写入文件。
        /// </summary>
        /// <param name="path">文件路径。</param>
        /// <param name="text">要写入的文本。</param>
        public static void Write(string path, string text)
        {
            var data = Utf8.GetBytes(text).ToList();
            if (data.Count % 16 != 0)
            {
                var padding = 16 - data.Count % 16;
                data.AddRange(Enumerable.Repeat((byte)0xFD, Math.Min(4, padding)));
                data.AddRange(Enumerable.Repeat((byte)0, padding - Math.Min(4, padding)));
            }
            File.WriteAllBytes(path, Transform(data.ToArray(), true));
        }

        /// <summary>
        /// 用记事本编辑文件，关闭记事本后若文本有改动则写回。
        /// </summary>
        /// <param name="path">文件路径。</param>
        /// <param name="checkXml">是否检查解密结果为xml。</param>
        public static void Edit(string path, bool checkXml = false)
        {
            var text = Read(path, checkXml);
            var temp = Path.GetTempFileName();
            File.WriteAllText(temp, text, Encoding.UTF8);
            using (var process = Process.Start("notepad.exe", '"' + temp + '"')) process.WaitForExit();
            var result = File.ReadAllText(temp, Encoding.UTF8);
            if (result != text) Write(path, result);
            File.Delete(temp);
        }
    }
}
