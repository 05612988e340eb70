/*
 * Static helpers for the preview control: optional PDF viewer DLLs beside the executing assembly
 * are found and loaded through reflection, per-process working folders are built under local
 * application data, and small routines prepare HTML, search terms and file names. The Has
 * properties only test whether a DLL exists and cache that answer; the Type properties and Create
 * methods share one cached assembly and type per library, so whichever runs first does the load.
 * Built folder paths are cached in static fields, and CreateATempFolder clears old folders through
 * ClearFolder, which removes each file with DeleteFileHard. Most failures are swallowed and become
 * null, false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Microsoft.VisualBasic;

namespace KHPreviewControl
{
    internal class Globals
    {
        /// <summary>
        /// Caches for EvlavelTempFolderPath and EvlavelApplicationFolderPath; each starts null and
        /// is written only by its own property.
        /// </summary>
        private static string msEvlavelTempFolderPath;
        private static string msEvlavelApplicationFolderPath;

        public static bool DebugLogging = false;

        /// <summary>
        /// MoonPdfLib assembly and type, shared by MoonPDFPanelType and CreateMoonPDFPanel; once
        /// set they are never cleared.
        /// </summary>
        private static Type moMoonPDFPanelType = null;
        private static Assembly moMoonPDFAssembly = null;
        /// <summary>
        /// Result of the HasMoonPDF file check: 0 not yet checked, 1 found, 2 absent or the check
        /// threw.
        /// </summary>
        private static int mnHasMoonPDF = 0;

        /// <summary>
        /// Same trio for KHPDFPreviewer.dll: the assembly and type are shared by
        /// DevExpressViewerType and CreateDevExpressViewer, and the counter uses the 0, 1, 2
        /// meaning of mnHasMoonPDF.
        /// </summary>
        private static Type moDevExpressViewerType = null;
        private static Assembly moDevExpressViewerAssembly = null;
        private static int mnHasDevExpressViewer = 0;


        /// <summary>
        /// Reports whether KHPDFPreviewer.dll sits beside the executing assembly; it only tests for
        /// the file and never loads it, so true does not promise that DevExpressViewerType is
        /// non-null.
        /// </summary>
        public static bool HasDevExpressViewer
        {
            get
            {
                string sKHPDFPreviewer;
                // Only the first read touches the disk; afterwards the cached 1 or 2 answers, so a
                // DLL added or removed later is not noticed.
                if (mnHasDevExpressViewer == 0)
                {
                    try
                    {
                        // AbsolutePath keeps URI escapes such as %20 while LocalPath gives the
                        // plain local path, so the two probes differ when the folder name holds
                        // such characters; the LocalPath probe is the fallback.
                        sKHPDFPreviewer = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath), "KHPDFPreviewer.dll");
                        if (GarlaZo.NetworkSecurity.FileExists(sKHPDFPreviewer))
                            mnHasDevExpressViewer = 1;
                        else
                        {
                            sKHPDFPreviewer = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "KHPDFPreviewer.dll");
                            if (GarlaZo.NetworkSecurity.FileExists(sKHPDFPreviewer))
                                mnHasDevExpressViewer = 1;
                            else
                            {
                                mnHasDevExpressViewer = 2;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception, for example from parsing CodeBase as a URI, counts as
                        // absent and is cached as 2.
                        mnHasDevExpressViewer = 2;
                    }
                }

                if (mnHasDevExpressViewer == 1)
                    return true;
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Same tri-state existence check as HasDevExpressViewer, for MoonPdfLib.dll; it does not
        /// load the assembly.
        /// </summary>
        public static bool HasMoonPDF
        {
            get
            {
                string sMoonPdfLib;
                if (mnHasMoonPDF == 0)
                {
                    try
                    {
                        sMoonPdfLib = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath), "MoonPdfLib.dll");
                        if (GarlaZo.NetworkSecurity.FileExists(sMoonPdfLib))
                            mnHasMoonPDF = 1;
                        else
                        {
                            sMoonPdfLib = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "MoonPdfLib.dll");
                            if (GarlaZo.NetworkSecurity.FileExists(sMoonPdfLib))
                                mnHasMoonPDF = 1;
                            else
                            {
                                mnHasMoonPDF = 2;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        mnHasMoonPDF = 2;
                    }
                }

                if (mnHasMoonPDF == 1)
                    return true;
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Loads KHPDFPreviewer.dll on first need and resolves KHPDFPreviewer.EvlavelPDFPreviewer
        /// from it, returning null when the file, the load or the type lookup fails.
        /// </summary>
        public static Type DevExpressViewerType
        {
            get
            {
                string sKHPDFPreviewer;
                try
                {
                    // A load is attempted whenever the assembly field is still null, so after a
                    // failure each later read probes the disk again.
                    if (moDevExpressViewerAssembly == null)
                    {
                        sKHPDFPreviewer = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath), "KHPDFPreviewer.dll");
                        if (GarlaZo.NetworkSecurity.FileExists(sKHPDFPreviewer))
                            moDevExpressViewerAssembly = Assembly.LoadFile(sKHPDFPreviewer);
                        else
                        {
                            sKHPDFPreviewer = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "KHPDFPreviewer.dll");
                            if (GarlaZo.NetworkSecurity.FileExists(sKHPDFPreviewer))
                                moDevExpressViewerAssembly = Assembly.LoadFile(sKHPDFPreviewer);
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                if (moDevExpressViewerAssembly is object)
                {
                    try
                    {
                        // GetType by name returns null for an unknown type, which leaves the field
                        // null and makes every later read look the name up again.
                        if (moDevExpressViewerType == null)
                            moDevExpressViewerType = moDevExpressViewerAssembly.GetType("KHPDFPreviewer.EvlavelPDFPreviewer");
                    }
                    catch (Exception ex)
                    {
                    }
                }

                return moDevExpressViewerType;
            }
        }

        /// <summary>
        /// Same steps as DevExpressViewerType for MoonPdfLib.dll and MoonPdfLib.MoonPdfPanel,
        /// sharing its cached assembly and type with CreateMoonPDFPanel.
        /// </summary>
        public static Type MoonPDFPanelType
        {
            get
            {
                string sMoonPdfLib;
                try
                {
                    if (moMoonPDFAssembly == null)
                    {
                        sMoonPdfLib = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath), "MoonPdfLib.dll");
                        if (GarlaZo.NetworkSecurity.FileExists(sMoonPdfLib))
                            moMoonPDFAssembly = Assembly.LoadFile(sMoonPdfLib);
                        else
                        {
                            sMoonPdfLib = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "MoonPdfLib.dll");
                            if (GarlaZo.NetworkSecurity.FileExists(sMoonPdfLib))
                                moMoonPDFAssembly = Assembly.LoadFile(sMoonPdfLib);
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                if (moMoonPDFAssembly is object)
                {
                    try
                    {
                        if (moMoonPDFPanelType == null)
                            moMoonPDFPanelType = moMoonPDFAssembly.GetType("MoonPdfLib.MoonPdfPanel");
                    }
                    catch (Exception ex)
                    {
                    }
                }

                return moMoonPDFPanelType;
            }
        }

        /// <summary>
        /// Repeats the MoonPDFPanelType load steps, then builds a new panel through the type's
        /// public parameterless constructor; every failure, including a throwing constructor,
        /// yields null. Each call makes a new instance while the assembly and type stay cached.
        /// </summary>
        public static Object CreateMoonPDFPanel()
        {
            string sMoonPdfLib;
            try
            {
                if (moMoonPDFAssembly == null)
                {
                    sMoonPdfLib = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath), "MoonPdfLib.dll");
                    if (GarlaZo.NetworkSecurity.FileExists(sMoonPdfLib))
                        moMoonPDFAssembly = Assembly.LoadFile(sMoonPdfLib);
                    else
                    {
                        sMoonPdfLib = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "MoonPdfLib.dll");
                        if (GarlaZo.NetworkSecurity.FileExists(sMoonPdfLib))
                            moMoonPDFAssembly = Assembly.LoadFile(sMoonPdfLib);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            if (moMoonPDFAssembly is object)
            {
                try
                {
                    if (moMoonPDFPanelType == null)
                        moMoonPDFPanelType = moMoonPDFAssembly.GetType("MoonPdfLib.MoonPdfPanel");
                }
                catch (Exception ex)
                {
                }
            }

            try
            {
                if (moMoonPDFPanelType is object)
                {
                    return Activator.CreateInstance(moMoonPDFPanelType);
                }
            }
            catch (Exception ex)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Same as CreateMoonPDFPanel, but for the KHPDFPreviewer.EvlavelPDFPreviewer type.
        /// </summary>
        public static Object CreateDevExpressViewer()
        {
            string sKHPDFPreviewer;
            try
            {
                if (moDevExpressViewerAssembly == null)
                {
                    sKHPDFPreviewer = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath), "KHPDFPreviewer.dll");
                    // Here the LocalPath candidate is not checked for existence; if neither file
                    // exists LoadFile throws, the catch below swallows it, the assembly stays null
                    // and the method returns null.
                    if (!GarlaZo.NetworkSecurity.FileExists(sKHPDFPreviewer))
                        sKHPDFPreviewer = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "KHPDFPreviewer.dll");

                    moDevExpressViewerAssembly = Assembly.LoadFile(sKHPDFPreviewer);
                }
            }
            catch (Exception ex)
            {
            }

            if (moDevExpressViewerAssembly is object)
            {
                try
                {
                    if (moDevExpressViewerType == null)
                        moDevExpressViewerType = moDevExpressViewerAssembly.GetType("KHPDFPreviewer.EvlavelPDFPreviewer");
                }
                catch (Exception ex)
                {
                }
            }

            try
            {
                if (moDevExpressViewerType is object)
                {
                    return Activator.CreateInstance(moDevExpressViewerType);
                }
            }
            catch (Exception ex)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Builds &lt;LocalApplicationData&gt;\Evlavel\&lt;run name&gt;\Temp, creating each level
        /// as needed, and returns "" when any step fails. Only a non-empty result is cached, so a
        /// failure is retried on the next call.
        /// </summary>
        public static string EvlavelTempFolderPath
        {
            get
            {
                string sBase;
                bool bBaseExists;

                if (!string.IsNullOrEmpty(msEvlavelTempFolderPath))
                    return msEvlavelTempFolderPath;

                sBase = "";
                try
                {
                    sBase = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
                catch (Exception ex)
                {
                }

                // Environment.GetFolderPath yields an empty string when the special folder is
                // unavailable, so the user temp folder becomes the fallback base.
                if (sBase == "")
                {
                    try
                    {
                        sBase = Path.GetTempPath();
                    }
                    catch (Exception ex)
                    {
                    }
                }

                bBaseExists = false;
                if (sBase == "")
                    return "";

                try
                {
                    // Drops one trailing backslash, such as the one Path.GetTempPath ends with;
                    // Strings.Right is Visual Basic's last-n-characters helper.
                    if (Strings.Right(sBase, 1) == @"\")
                        sBase = sBase.Substring(0, sBase.Length - 1);
                }
                catch (Exception ex)
                {

                }

                try
                {
                    bBaseExists = Directory.Exists(sBase);
                }
                catch (Exception ex)
                {

                }

                // The base itself is never created; only the levels beneath it are.
                if (!bBaseExists)
                    return "";

                sBase = Path.Combine(sBase, "Evlavel");
                try
                {
                    if (!Directory.Exists(sBase))
                        Directory.CreateDirectory(sBase);
                }
                catch (Exception ex)
                {
                    return "";
                }

                sBase = Path.Combine(sBase, Globals.GetMyRunName());
                try
                {
                    if (!Directory.Exists(sBase))
                        Directory.CreateDirectory(sBase);
                }
                catch (Exception ex)
                {
                    return "";
                }

                sBase = Path.Combine(sBase, "Temp");
                try
                {
                    if (!Directory.Exists(sBase))
                        Directory.CreateDirectory(sBase);
                }
                catch (Exception ex)
                {
                    return "";
                }

                msEvlavelTempFolderPath = sBase;

                return sBase;
            }
        }

        /// <summary>
        /// Same steps as EvlavelTempFolderPath, but stops at &lt;base&gt;\Evlavel\&lt;run
        /// name&gt; without the Temp level. It has its own cache.
        /// </summary>
        public static string EvlavelApplicationFolderPath
        {
            get
            {
                string sBase;
                bool bBaseExists;

                if (!string.IsNullOrEmpty(msEvlavelApplicationFolderPath))
                    return msEvlavelApplicationFolderPath;

                sBase = "";
                try
                {
                    sBase = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
                catch (Exception ex)
                {
                }

                if (sBase == "")
                {
                    try
                    {
                        sBase = Path.GetTempPath();
                    }
                    catch (Exception ex)
                    {
                    }
                }

                bBaseExists = false;
                if (sBase == "")
                    return "";

                try
                {
                    if (Strings.Right(sBase, 1) == @"\")
                        sBase = sBase.Substring(0, sBase.Length - 1);
                }
                catch (Exception ex)
                {

                }

                try
                {
                    bBaseExists = Directory.Exists(sBase);
                }
                catch (Exception ex)
                {

                }

                if (!bBaseExists)
                    return "";

                // These Evlavel and run-name levels match EvlavelTempFolderPath, so when both
                // succeed the temp folder is the Temp child of this path.
                sBase = Path.Combine(sBase, "Evlavel");
                try
                {
                    if (!Directory.Exists(sBase))
                        Directory.CreateDirectory(sBase);
                }
                catch (Exception ex)
                {
                    return "";
                }

                sBase = Path.Combine(sBase, Globals.GetMyRunName());
                try
                {
                    if (!Directory.Exists(sBase))
                        Directory.CreateDirectory(sBase);
                }
                catch (Exception ex)
                {
                    return "";
                }

                msEvlavelApplicationFolderPath = sBase;

                return sBase;
            }
        }

        /// <summary>
        /// Returns a new empty folder with a unique name under EvlavelTempFolderPath, or "" when
        /// that path is unavailable or creation fails. Before that it always empties a Roaming twin
        /// of the temp path, and with bClear it also deletes every subfolder of the temp path
        /// itself.
        /// </summary>
        public static string CreateATempFolder(bool bClear)
        {
            string sPath;
            string sBase;
            try
            {
                sPath = EvlavelTempFolderPath;

                sBase = sPath;
                // When the temp path holds a \Local\ segment, matched without regard to case, the
                // same path with \Roaming\ in its place is swept and every subfolder there is
                // deleted. Example: ...\AppData\Local\Evlavel\Case\Temp maps to
                // ...\AppData\Roaming\Evlavel\Case\Temp.
                if (sBase.IndexOf(@"\Local\", 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    // Taking 7 characters, the length of \Local\, copies the segment with its real
                    // casing so the case-sensitive Replace finds it; Replace then swaps every
                    // occurrence of that exact text.
                    var sRoamingFragment = sBase.Substring(sBase.IndexOf(@"\Local\", 0, StringComparison.CurrentCultureIgnoreCase), 7);
                    sBase = sBase.Replace(sRoamingFragment, @"\Roaming\");
                    try
                    {
                        // A missing Roaming folder gives an empty list, so nothing is cleared
                        // there.
                        var asDirs = Directory.Exists(sBase) ? Directory.GetDirectories(sBase) : new string[0];
                        var nCount = asDirs.Count();
                        var s = "";
                        for (int n = 0; n < nCount; n++)
                        {
                            s = asDirs[n];
                            try
                            {
                                ClearFolder(s, true);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }

                // Only subfolders are removed; files lying directly in the temp folder are left.
                // An empty sPath makes GetDirectories throw, which is swallowed.
                if (bClear)
                {
                    try
                    {
                        var asDirs = Directory.GetDirectories(sPath);
                        var nCount = asDirs.Count();
                        var s = "";
                        for (int n = 0; n < nCount; n++)
                        {
                            s = asDirs[n];
                            try
                            {
                                ClearFolder(s, true);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }

                if (string.IsNullOrEmpty(sPath))
                    return "";

                // The folder name is a new GUID's 32 hex digits with dashes removed, so repeated
                // calls get distinct folders.
                sBase = Path.Combine(sPath, Guid.NewGuid().ToString().Replace("-", ""));
                try
                {
                    Directory.CreateDirectory(sBase);
                }
                catch (Exception ex)
                {
                    return "";
                }

                return sBase;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Deletes every file and, recursively, every subfolder under sPath, plus sPath itself when
        /// bDeleteFolderItself is true; a missing folder returns at once. Failures on single items
        /// are swallowed so the remaining items are still tried.
        /// </summary>
        public static void ClearFolder(string sPath, bool bDeleteFolderItself)
        {
            if (!Directory.Exists(sPath))
                return;
            // Names are copied into a list first; deletions then run over this fixed list rather
            // than over a live directory enumeration.
            var itemlist = Directory.EnumerateFiles(sPath);
            var list = new List<string>();

            var n = 0;
            n = 0;
            while (n < itemlist.Count())
            {
                list.Add(itemlist.ElementAtOrDefault(n));
                n += 1;
            }

            for (n = 0; n < list.Count(); n++)
            {
                try
                {

                    try
                    {
                        // Setting attributes to Normal clears read-only, which would otherwise
                        // block deletion.
                        GarlaZo.NetworkSecurity.FileSetAttributes(list[n], System.IO.FileAttributes.Normal);
                    }
                    catch (Exception ex)
                    {

                    }
                    Globals.DeleteFileHard(list[n]);
                }
                catch (Exception ex)
                {

                }
            }

            itemlist = Directory.EnumerateDirectories(sPath);
            var dlist = new List<string>();

            n = 0;
            while (n < itemlist.Count())
            {
                dlist.Add(itemlist.ElementAtOrDefault(n));
                n += 1;
            }

            for (n = 0; n < dlist.Count(); n++)
            {
                try
                {
                    // Subfolders are always removed whatever bDeleteFolderItself says; that flag
                    // governs only sPath.
                    ClearFolder(dlist[n], true);
                }
                catch (Exception ex)
                {

                }
            }

            try
            {
                // The recursive Directory.Delete also takes anything that survived the passes
                // above; with bDeleteFolderItself false, sPath stays and may still hold items that
                // failed to delete.
                if (bDeleteFolderItself)
                    Directory.Delete(sPath, true);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns HTML-safe text with every line break as &lt;BR&gt;; null or empty input gives
        /// "". Example: a&lt;b followed by CR LF and c becomes a&amp;lt;b&lt;BR&gt;c.
        /// </summary>
        public static string HTMLEncode(string sOriginal)
        {
            if (string.IsNullOrEmpty(sOriginal))
                return "";

            //Encode any special characters
            sOriginal = sOriginal.Replace("\r\n", "**newline**");
            // CR LF was replaced as a pair just above, so this and the next step catch only lone
            // CR and LF; a CR LF therefore gives one <BR>, not two.
            sOriginal = sOriginal.Replace("\r", "**newline**");
            sOriginal = sOriginal.Replace("\n", "**newline**");
            sOriginal = sOriginal.Replace("\0", " ");
            // The placeholder holds only asterisks and letters, which HtmlEncode leaves alone, so
            // it can become a raw <BR> tag afterwards without that tag being escaped.
            sOriginal = HttpUtility.HtmlEncode(sOriginal);
            sOriginal = sOriginal.Replace("**newline**", "<BR>");

            return sOriginal;
        }

        /// <summary>
        /// Splits search text on spaces into terms, keeping each double-quoted phrase as one term
        /// without its quotes. Null, empty or all-whitespace input gives null, not an empty list.
        /// </summary>
        public static List<string> SplitSearchStrings(string sSearchText)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(sSearchText))
                return null;

            if (sSearchText.Trim() == "")
                return null;

            var i = sSearchText.IndexOf("\"");
            // Example: red "big car" x. The first quote is at i=4 and the closing one at j=12; the
            // text becomes red "big***SP***car" x, j is reset to 19, the closing quote's new
            // index, and the next search starts after it and finds none.
            while (i > -1)
            {
                var j = sSearchText.IndexOf("\"", i + 1);
                // An unmatched last quote ends the loop; it becomes a space below and the words
                // after it split as usual.
                if (j == -1)
                    break;

                var s = sSearchText.Substring(0, i + 1) + sSearchText.Substring(i + 1, j - i - 1).Replace(" ", "***SP***");
                var s2 = sSearchText.Substring(j);
                j = s.Length;
                sSearchText = s + s2;

                i = sSearchText.IndexOf("\"", j + 1);
            }

            // Quotes become spaces, and splitting on single spaces gives red, "", big***SP***car,
            // "", x; empty and whitespace-only pieces are dropped and the placeholder restored,
            // giving red, big car, x. Only spaces split, so tabs stay inside terms.
            sSearchText = sSearchText.Replace("\"", " ");
            foreach (var sHeading in sSearchText.Split(new char[] { ' ' }))
            {
                if (!string.IsNullOrEmpty(sHeading))
                    if (sHeading.Trim() != "")
                        result.Add(sHeading.Replace("***SP***", " "));
            }

            return result;
        }

        /// <summary>
        /// Keeps ASCII letters, digits, #, $, @, space and period and writes _ for any other
        /// character, one for one, so the length is preserved. Example: C:\a b.txt becomes C__a
        /// b.txt; separators are replaced too, so the result is a single name rather than a path.
        /// </summary>
        public static string MakeFilePathEvenSafer(string sOrg)
        {
            int i;
            // sOrg must not be null: its Length is read without a guard.
            var nLen = sOrg.Length;
            var sRes = "";

            var loopTo = nLen;
            for (i = 1; i <= loopTo; i++)
            {
                var sChar = sOrg.Substring(i - 1, 1);

                bool bBool = true;

                // bBool is always true, so the switch acts as an if-else chain: the when guards
                // are tried in order and the first match wins. CompareOrdinal on one-character
                // strings compares UTF-16 code units, so the ranges are plain ASCII ranges and
                // accented letters fall to default.
                switch (bBool)
                {
                    case var @case when string.CompareOrdinal(sChar, "a") >= 0 & string.CompareOrdinal(sChar, "z") <= 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    case var case1 when string.CompareOrdinal(sChar, "A") >= 0 & string.CompareOrdinal(sChar, "Z") <= 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    case var case2 when string.CompareOrdinal(sChar, "0") >= 0 & string.CompareOrdinal(sChar, "9") <= 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    case var case3 when string.CompareOrdinal(sChar, "#") == 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    case var case4 when string.CompareOrdinal(sChar, "$") == 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    case var case5 when string.CompareOrdinal(sChar, "@") == 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    case var case6 when string.CompareOrdinal(sChar, " ") == 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    case var case7 when string.CompareOrdinal(sChar, ".") == 0:
                        {
                            sRes += sChar;
                            break;
                        }

                    default:
                        {
                            sRes += "_";
                            break;
                        }
                }
            }

            return sRes;
        }

        /// <summary>
        /// Process name cut at its first dot, for example Case.Manager gives Case. The result is
        /// used as a folder name under Evlavel.
        /// </summary>
        public static string GetMyRunName()
        {
            var process = System.Diagnostics.Process.GetCurrentProcess();
            var myRunName = process.ProcessName;
            // A name without a dot is returned whole.
            int i = myRunName.IndexOf(".");
            if (i > -1)
                myRunName = myRunName.Substring(0, i);
            return myRunName;
        }

        /// <summary>
        /// Deletes sFile through GarlaZo.NetworkSecurity.DeleteFileHard after waiting for it to
        /// become accessible; a file that does not exist, or whose existence check throws, is left
        /// alone.
        /// </summary>
        public static void DeleteFileHard(string sFile)
        {
            bool bBool = false;
            try
            {
                bBool = GarlaZo.NetworkSecurity.FileExists(sFile);
            }
            catch (Exception ex)
            {

            }
            if (!bBool)
                return;

            bBool = false;
            long nD = System.DateTime.Now.Ticks;
            // Polls TryFileAccess every 50 ms until it returns true or about one second has passed
            // on DateTime.Now. The wait repeats after the attribute change, so the delete can
            // start up to about two seconds later.
            while (!bBool & System.TimeSpan.FromTicks(System.DateTime.Now.Ticks - nD).TotalMilliseconds < 1000d)
            {
                bBool = GarlaZo.NetworkSecurity.TryFileAccess(sFile);
                if (!bBool)
                    System.Threading.Thread.Sleep(50);
            }

            try
            {
                GarlaZo.NetworkSecurity.FileSetAttributes(sFile, System.IO.FileAttributes.Normal);

            }
            catch (Exception ex)
            {

            }
            bBool = false;
            nD = System.DateTime.Now.Ticks;
            while (!bBool & System.TimeSpan.FromTicks(System.DateTime.Now.Ticks - nD).TotalMilliseconds < 1000d)
            {
                bBool = GarlaZo.NetworkSecurity.TryFileAccess(sFile);
                if (!bBool)
                    System.Threading.Thread.Sleep(50);
            }

            // The delete runs even if neither wait saw access succeed; its exceptions are not
            // caught here and reach the caller, such as ClearFolder's per-file catch.
            GarlaZo.NetworkSecurity.DeleteFileHard(sFile);
            return;
        }
    }
}
