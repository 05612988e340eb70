/*
 * Writes progress values into an INI file named by the static iniFile field. Callers must set that
 * field first, or every write is silently skipped.
 */
using System.Runtime.InteropServices;

namespace PubOperate
{
    class prosses
    {
        public static string iniFile;
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
        /// <summary>
        /// 向进度条文件写值
        /// </summary>
        /// <param name="val">当前值</param>
        /// <param name="Total">总值</param>
        public static void WriteProgress(int val, int Total)
        {
            // Integer percent, truncated: val 3 of Total 8 gives 300/8 = 37. A Total of 0 throws
            // DivideByZeroException.
            int progve = (val * 100) / Total;
            Write("progress", "progress", progve.ToString());

        }


        public static void Write(string section, string key, string value)
        {

            if (iniFile == null) return;
            WritePrivateProfileString(section, key, value, iniFile);
        }
    }
}
