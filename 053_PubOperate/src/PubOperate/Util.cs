/*
 * Static helpers for trimming process memory, quietly deleting files and folders, and building a
 * map of installed TrueType fonts. The methods are independent and share no state. The delete
 * helpers swallow every exception, so a missing or locked path simply leaves things unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;


using System.Drawing.Text;
using Microsoft.Win32;

namespace PubOperate
{
    class Util
    {
        #region "内存垃圾清理"
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);
        /// <summary>
        /// Same kernel32 entry point, declared with pointer-sized arguments so the -1 values are
        /// passed at native width.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize", SetLastError = true)]
        private static extern int SetProcessWorkingSetSizePtr(IntPtr process, IntPtr minSize, IntPtr maxSize);
        /// <summary>
        /// 内存垃圾清理
        /// </summary>
        public static void memoryDispose(object objClass = null)
        {
            GC.Collect();
            if (objClass != null)
            {
                GC.SuppressFinalize(objClass);
            }
            // Trimming the working set is a Windows NT API. Passing -1 for both sizes asks the
            // system to page out as much of the process as it can.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSizePtr(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
            }
        }
        #endregion

        #region "删除文件夹"
        public static void DeleteFolder(String folderName)
        {
            try
            {
                if (Directory.Exists(folderName))
                {
                    Directory.Delete(folderName, true);
                }
            }
            catch { }
        }
        #endregion
        #region "删除文件"
        public static void DeleteFile(String file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch { }
        }
        #endregion

        public static Dictionary<string, string> GetFontList()
        {
            Dictionary<string, string> fontList = new Dictionary<string, string>();
            // Values here hold font file names. Path.Combine below keeps an absolute value as it
            // is and resolves a bare name against the Fonts folder.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", false);
            string[]  valueNames= regKey.GetValueNames();
            // The Fonts folder is the parent of the system directory plus Fonts, e.g.
            // C:\Windows\System32 gives C:\Windows\Fonts.
            string windowsFontsDir = Path.Combine(Directory.GetParent(
                            Environment.GetFolderPath(Environment.SpecialFolder.System)).FullName, "Fonts");
            string dupFontFile = "";
            foreach (string valueName in valueNames)
            {

                string fontName = regKey.GetValue(valueName).ToString();
                string file = Path.Combine(windowsFontsDir, fontName);
                // Only existing .ttf files are loaded, so .ttc, .otf and files missing on disk are
                // skipped.
                if (Path.GetExtension(file).Equals(".ttf", StringComparison.InvariantCultureIgnoreCase)
                    && File.Exists(file) ==true)
                {
                    PrivateFontCollection pfc = new PrivateFontCollection();
                    try
                    {
                        pfc.AddFontFile(file);
                        // Keys are lower-cased family names. The first file seen for a family is
                        // kept and later duplicates are ignored.
                        string famlyname = pfc.Families[0].Name.ToLower();
                        if (!fontList.TryGetValue(famlyname, out dupFontFile))
                        {
                            fontList[famlyname] = file;
                        }
                    }
                    catch { }
                    finally
                    {
                        pfc.Dispose();
                    }

                }

            }
            regKey.Close();
            return fontList;
        }
    }
}
