using System.Runtime.InteropServices;

namespace PubMethod
{
    /// <summary>
    /// 任务 ini 文件的读写（进度、输出文件、错误信息），与 PubOperate.prosses 写的是同一种 ini。
    /// </summary>
    public class iniHelp
    {
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        /// <summary>写 [section] key=value；iniPath 为空时不写。strReserve 不使用。</summary>
        public static void Write(string iniPath, string section, string key, string value, string strReserve = "")
        {
            if (string.IsNullOrEmpty(iniPath))
            {
                return;
            }
            WritePrivateProfileString(section, key, value, iniPath);
        }
    }
}
