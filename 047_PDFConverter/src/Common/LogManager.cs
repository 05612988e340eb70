using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// Appends log lines to log\&lt;kind&gt;_yyyyMMdd.log in the program's folder.
    /// </summary>
    public static class LogManager
    {
        private static readonly object sync = new object();

        public static string LogPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(LogManager).Assembly.Location), "log"); }
        }

        public static void WriteLog(LogFile logFile, string msg)
        {
            try
            {
                lock (sync)
                {
                    Directory.CreateDirectory(LogPath);
                    string file = Path.Combine(LogPath, logFile + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
