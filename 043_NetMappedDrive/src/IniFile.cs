/*
 * Reads and writes key/value pairs in a Windows INI file through the kernel32 profile-string
 * functions, using the path stored by the constructor. Each read fills a fixed buffer (1024
 * characters, or 255 bytes for the raw variant) and turns the result into a string, bool or int,
 * falling back to the caller's default when nothing comes back.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NetMappedDrive {
    public class IniFile {
        public string Path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, Byte[] retVal, int size, string filePath);

        public IniFile(string path) {
            Path = path;
        }

        public void IniWriteValue(string section, string key, string iValue) {
            WritePrivateProfileString(section, key, iValue, Path);
        }

        public string IniReadValue(string section, string key, string defaultValue = null) {
            var temp = new StringBuilder(1024);
            GetPrivateProfileString(section, key, "", temp, 1024, Path);
            var str = temp.ToString();
            // A key that exists but is blank is treated the same as a missing one, so both return
            // defaultValue.
            if (string.IsNullOrEmpty(str))
                return defaultValue;
            return str;
        }

        public bool IniReadValue(string section, string key, bool defaultValue) {
            var temp = new StringBuilder(1024);
            GetPrivateProfileString(section, key, null, temp, 1024, Path);
            if (temp.Length > 0) {
                var str = temp.ToString();
                var result = defaultValue;
                // "True"/"false" parse directly; otherwise an integer is accepted with nonzero
                // meaning true, so "0" gives false and "yes" keeps defaultValue.
                if (!bool.TryParse(str, out result)) {
                    int resultInt;
                    if (int.TryParse(str, out resultInt))
                        result = resultInt != 0;
                }
                return result;
            }

            return defaultValue;
        }

        public int IniReadValue(string section, string key, int defaultValue) {
            var temp = new StringBuilder(1024);
            GetPrivateProfileString(section, key, "", temp, 1024, Path);
            var str = temp.ToString();
            if (string.IsNullOrEmpty(str))
                return defaultValue;
            // Non-numeric text such as "abc" makes Convert.ToInt32 throw FormatException instead
            // of returning the default.
            return Convert.ToInt32(str);
        }

        public byte[] IniReadValues(string section, string key) {
            Byte[] temp = new Byte[255];
            // The whole 255-byte buffer is returned with unused bytes left zero, so callers must
            // find where the text ends themselves.
            GetPrivateProfileString(section, key, "", temp, 255, Path);
            return (temp);
        }
    }
}
