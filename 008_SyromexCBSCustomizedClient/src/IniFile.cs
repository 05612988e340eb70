/*
 * Reads and writes Windows INI files through the kernel32 private-profile functions, always
 * against the one path given at construction. CBSCustomClientManager uses it to write
 * LiveUpdate.ini and allbuyurl.ini beside the executable.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Syromex.CBSCustomizedClient
{
    public class IniFile
    {
        public string Path;

        /// <summary>
        /// Declared without a CharSet, so the ANSI entry points are bound; IniWriteValue ignores
        /// the returned status.
        /// </summary>
        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
        string section, //欲在其中查找关键字的小节名称,加上[]号表示   
        string key, // 欲获取的项名   
        string defVal,
        StringBuilder retVal, //将获取的项的值存入的变量   
        int size, // 变量值得最大长度   
        string filePath //INI文件的完整路径和文件名   
         );

        //API函数声明  
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
        string section, //欲在其中查找关键字的小节名称,加上[]号表示   
        string key, // 欲获取的项名   
        string defVal,
        byte[] retVal, //将获取的项的值存入的变量   
        int size, // 变量值得最大长度   
        string filePath //INI文件的完整路径和文件名   
         );  
        
        //构造方法  
        public IniFile(string path) 
        {   
            Path = path;   
        }   

        public void IniWriteValue(string section, string key, string iValue )
        {
            WritePrivateProfileString(section, key, iValue, Path);
        }

        /// <summary>
        /// An empty read, whether the key is missing or set to nothing, returns defaultValue, which
        /// is null unless given. Values are read into a 1096-character buffer.
        /// </summary>
        public string IniReadValue(string section, string key, string defaultValue = null)   
        {   
            StringBuilder temp = new StringBuilder(1096);  
            GetPrivateProfileString(section, key, "", temp, 1096, Path);
            string result = temp.ToString();
            if(string.IsNullOrEmpty(result))
            {
                return defaultValue;
            }
            return result;   
        }  

        /// <summary>
        /// A missing or empty key gives defaultValue; a non-numeric value such as "12a" makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public int IniReadValue(string section, string key, int defaultValue)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, Path);
            var result = temp.ToString();
            if (string.IsNullOrEmpty(result))
            {
                return defaultValue;
            }
            return Convert.ToInt32(result);
        }
        /// <summary>
        /// Returns the raw 255-byte ANSI buffer, NUL-padded after the value, and leaves decoding to
        /// the caller.
        /// </summary>
        public byte[] IniReadValues(string section, string key )   
        {   
            byte[] temp = new byte[255];   
            GetPrivateProfileString(section, key, "", temp, 255, Path);   
            return temp;   
        }
    }
}
