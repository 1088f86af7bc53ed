/*
 * Appends one timestamped line per call to the day's file. The lock serializes writers within this
 * process, and the folder is created again if it has been deleted. Write errors reach the caller.
 */
using System;
using System.IO;

namespace GSignatureApplication
{
    /// <summary>
    /// 日志：程序目录下 Log\yyyyMMdd.log，每天一个文件
    /// </summary>
    public static class LoggingService
    {
        private static readonly object locker = new object();

        public static void WriteLog(string msg)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            lock (locker)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now, msg, Environment.NewLine));
            }
        }
    }
}
