using System.Runtime.InteropServices;
using System.Text;

namespace PdfVirtaulPrinter.utilit
{
    /// <summary>
    /// Reads and writes values of INI files through the Windows profile functions.
    /// </summary>
    public static class IniFileHelp
    {
        [DllImport("kernel32")]
        private static extern uint GetPrivateProfileInt(string section, string key, int def, string filePath);

        [DllImport("kernel32")]
        private static extern uint GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, uint size, string filePath);

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        public static uint ReadIniData(string section, string key, int def, string iniFilePath)
        {
            return GetPrivateProfileInt(section, key, def, iniFilePath);
        }

        public static string ReadIniData(string section, string key, string def, string iniFilePath)
        {
            var value = new StringBuilder(4096);
            GetPrivateProfileString(section, key, def, value, (uint)value.Capacity, iniFilePath);
            return value.ToString();
        }

        public static bool WriteIniData(string section, string key, string value, string iniFilePath)
        {
            return WritePrivateProfileString(section, key, value, iniFilePath) != 0;
        }
    }
}
