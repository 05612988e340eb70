/*
 * Writes diagnostic lines for the whole process through one static method, with no instance state.
 * Each WriteLog call resolves both paths from the entry assembly's directory and opens, writes,
 * flushes and closes the target file itself. The static task id only chooses which file a line
 * lands in.
 */
using System;
using System.IO;

namespace Dorronix.Src.Log
{
    class KLog
    {
        /// <summary>
        /// Becomes part of the file name, so 7 gives kdorronix_7.log. It is static and shared by
        /// every caller in the process.
        /// </summary>
        public static int m_nTaskID = 0;
        public static StreamWriter m_swLogStream = null;

        public KLog()
        {
        }

        protected static string GetLogPathByTaskID()
        {
            string strExeFilePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            string strExeDir = System.IO.Path.GetDirectoryName(strExeFilePath);
            return Path.Combine(strExeDir, "kdorronix_" + m_nTaskID.ToString() + ".log");
        }

        protected static string GetLogPath()
        {
            string strExeFilePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            string strExeDir = System.IO.Path.GetDirectoryName(strExeFilePath);
            return Path.Combine(strExeDir, "kdorronix.log");
        }

        /// <summary>
        /// Logging is enabled only when kdorronix.log exists beside the executable. Entries go to
        /// kdorronix_{m_nTaskID}.log, and every error is ignored.
        /// </summary>
        public static void WriteLog(string msg)
        {
            try
            {
                if (File.Exists(GetLogPath()))
                {
                    string log_path = GetLogPathByTaskID();
                    // The static writer is replaced on every call and closed before the call
                    // returns, so no file stays open between calls.
                    m_swLogStream = File.AppendText(log_path);
                    // The timestamp uses a 24-hour clock and is followed by two spaces, then the
                    // message.
                    m_swLogStream.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss  "));
                    m_swLogStream.WriteLine(msg);
                    m_swLogStream.Flush();
                    m_swLogStream.Close();
                    m_swLogStream.Dispose();
                }
            }
            catch (System.Exception)
            {

            }
        }
    }
}
