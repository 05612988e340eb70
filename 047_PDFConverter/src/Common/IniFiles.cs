using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Common
{
    /// <summary>
    /// Reads and writes an INI file through the Windows profile functions. A relative file name is
    /// taken from the program's folder.
    /// </summary>
    public class IniFiles
    {
        [DllImport("kernel32")]
        private static extern uint GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, uint size, string filePath);

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        public IniFiles(string fileName)
        {
            FileName = Path.IsPathRooted(fileName) ? fileName : Path.Combine(Path.GetDirectoryName(typeof(IniFiles).Assembly.Location), fileName);
        }

        public string FileName { get; private set; }

        public string ReadString(string section, string key, string def)
        {
            var value = new StringBuilder(1024);
            GetPrivateProfileString(section, key, def, value, (uint)value.Capacity, FileName);
            return value.ToString();
        }

        public void WriteString(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, FileName);
        }
    }
}
