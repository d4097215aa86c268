/*
 * Append-only log files under Logs/ beside the program: Error, Crash and Performance. Each entry
 * is one time-stamped line; the files are shared, so a second instance of the program can write
 * to them too.
 */
using System;
using System.IO;

namespace Dorvidex.WorldOfGoo.Cheat.IO
{
    /// <summary>
    /// 日志文件。
    /// </summary>
    internal sealed class Log : IDisposable
    {
        public static Log Error, Crash, Performance;
        private readonly StreamWriter writer;

        private Log(string name)
        {
            var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            Directory.CreateDirectory(directory);
            writer = new StreamWriter(new FileStream(Path.Combine(directory, name + ".log"), FileMode.Append,
                                                     FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
        }

        /// <summary>
        /// 打开所有日志文件。
        /// </summary>
        public static void Initialize()
        {
            Error = new Log("Error");
            Crash = new Log("Crash");
            Performance = new Log("Performance");
        }

        /// <summary>
        /// 写入时间和错误信息；没有错误时只写入时间。
        /// </summary>
        public void Write(Exception e) { Write(e == null ? null : e.GetMessage()); }

        /// <summary>
        /// 写入时间和一条信息。
        /// </summary>
        public void Write(string text) { writer.WriteLine("[{0}] {1}", DateTime.Now, text); }

        public void Dispose() { writer.Dispose(); }
    }
}
