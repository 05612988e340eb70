/*
 * Appends timestamped lines to preview_helper.log beside the executable, but only while a marker
 * file named previewhelper.log exists in that same folder. Each call opens, writes, flushes and
 * closes the file, so no handle stays open between calls, and any exception is swallowed so
 * logging never breaks the caller.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Dorronix.Src.Log
{
    class KLog
    {
        public static int m_nTaskID = 0;
        public static StreamWriter m_swLogStream = null;

        public KLog()
        {

        }

        protected static string GetLogPath()
        {
            // Get current executable path
            string exePath = Process.GetCurrentProcess().MainModule.FileName;
            // Get directory where executable is located
            string exeDir = Path.GetDirectoryName(exePath);
            // Combine with log filename
            return Path.Combine(exeDir, "previewhelper.log");
        }

        protected static string GetLogPathByTaskID()
        {
            // Get current executable path
            string exePath = Process.GetCurrentProcess().MainModule.FileName;
            // Get directory where executable is located
            string exeDir = Path.GetDirectoryName(exePath);
            // Combine with log filename
            return Path.Combine(exeDir, "preview_helper.log");
        }

        public static void WriteLog(string msg)
        {
            try
            {
                string path = GetLogPath();
                // Without the marker file WriteLog does nothing, so logging is switched on by
                // creating that file.
                if (File.Exists(path))
                {
                    string logPath = GetLogPathByTaskID();
                    m_swLogStream = File.AppendText(logPath);
                    // The timestamp and two spaces start each line, and the message follows on the
                    // same line.
                    m_swLogStream.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss  "));
                    m_swLogStream.WriteLine(msg);
                    m_swLogStream.Flush();
                    m_swLogStream.Close();
                    m_swLogStream.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
