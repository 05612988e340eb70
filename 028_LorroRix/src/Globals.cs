/*
 * Static helpers for a WPF previewer, covering per-user registry settings under HKCU\Software,
 * Reader processes in the current session, Win32 window-style tweaks, building preview files and
 * lazily loaded list icons. GetPreviewDoc turns a document path into a URI a browser control can
 * show, writing a sibling ".html" file when the source can't be shown directly. The registry
 * openers walk a key path and open or create each level, returning a writable key the caller must
 * close. Several private statics cache results on first use (session id, protected-mode flag,
 * viewer choice, icons), and no member in this class resets them. To close only the Reader windows
 * a preview opened, take a MyCurrentAdobeProcesses snapshot first and pass it to
 * KillAdobeProcesses afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using KHDocFolderTree;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace LorroRix {
    /// <summary>
    /// Every member is static, and the cache fields are plain statics with no locking, so whichever
    /// call reaches an empty cache first fills it.
    /// </summary>
    public class Globals {

        /// <summary>
        /// Standard Win32 style bits: minimize box, maximize box and system menu; the Disable*
        /// methods clear one of these in the window's style word.
        /// </summary>
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_SYSMENU = 0x80000;
        /// <summary>
        /// Win32 index for GetWindowLong/SetWindowLong that selects the window's style word.
        /// </summary>
        private const int GWL_Style = -16;

        /// <summary>
        /// Binds the ANSI entry points, taking the window handle as a 32-bit int and returning the
        /// style as a 32-bit int.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="GetWindowLongA", ExactSpelling=true, SetLastError=true, CharSet=CharSet.Ansi)]
        private static extern int GetWindowLong(int prmlngWindowHandle, int prmlngIndex);

        [DllImport("user32.dll", EntryPoint="SetWindowLongA", ExactSpelling=true, SetLastError=true, CharSet=CharSet.Ansi)]
        private static extern int SetWindowLong(int hWnd, int nIndex, int dwNewLong);

        internal static bool CanAddClientContact = false;

        /// <summary>
        /// Tri-state cache for IsAdobeProtectedModeEnabled: 0 means not yet read, 1 means enabled
        /// and 2 means disabled or unreadable.
        /// </summary>
        private static int mnIsAdobeProtectedModeEnabled = 0;
        /// <summary>
        /// 0 means not yet read, so a real session id of 0 is never cached and MySessionID queries
        /// the process again on each call.
        /// </summary>
        private static int mnMySession = 0;
        /// <summary>
        /// Empty means not yet read; GetAdobeViewer fills it once.
        /// </summary>
        private static string msAdobeViewer = String.Empty;

        private static BitmapImage moUnknownIcon = null;
        private static BitmapImage moWordIcon = null;
        private static BitmapImage moImageIcon = null;
        private static BitmapImage moAudioIcon = null;
        private static BitmapImage moExcelIcon = null;
        private static BitmapImage moWebPageIcon = null;
        private static BitmapImage moMailIcon = null;
        private static BitmapImage moMovieIcon = null;
        private static BitmapImage moPDFIcon = null;
        private static BitmapImage moPowerpointIcon = null;
        /// <summary>
        /// Keyed by resource identifier, and it also stores null for identifiers that failed, so a
        /// failed lookup is answered from the cache instead of being retried.
        /// </summary>
        private static Dictionary<string, BitmapImage> colPNGBitmapImages = new Dictionary<string, BitmapImage>();

        /// <summary>
        /// Logging request raised through DoAskToLog; the exception argument may be null.
        /// </summary>
        public delegate void AskToLogEventHandler(string sSource, string sMessage, Exception ex);
        [field: System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static event AskToLogEventHandler AskToLog;
        /// <summary>
        /// Copies the event to a local before the null check, so a handler removed between the
        /// check and the call can't cause a null invocation; with no subscribers the message is
        /// dropped.
        /// </summary>
        public static void DoAskToLog(string sSource, string sMessage, Exception ex = null) {
            AskToLogEventHandler oHandler = AskToLog;
            if (oHandler != null) { 
               oHandler(sSource, sMessage, ex);
            }
        }

        /// <summary>
        /// Returns the preview viewer name from the UseAdobeForPreview value under the KHFramework
        /// key, and normalises boolean-style values into viewer names on the way.
        /// </summary>
        internal static string GetAdobeViewer() {
            if (!String.IsNullOrEmpty(msAdobeViewer)) return msAdobeViewer;

            Microsoft.Win32.RegistryKey oKey = GetFrameworkRegistryKey();

            // A missing value reads as "Adobe", and Conversions.ToString turns the stored registry
            // object into a string.
            string sAdobeViewer = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(oKey.GetValue("UseAdobeForPreview", "Adobe"));

            // CompareString with false does a binary, case-sensitive match, so only "False" and
            // "True" are rewritten, while "DevExpress", "GhostScript", "true" or any other value
            // is returned as stored.
            if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(sAdobeViewer, "DevExpress", false) == 0) {
            }
            else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(sAdobeViewer, "GhostScript", false) == 0) {
            }
            else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(sAdobeViewer, "False", false) == 0) {
                // Writes the new name back so later reads see it, e.g. stored "False" becomes
                // stored and returned "Moon".
                oKey.SetValue("UseAdobeForPreview", "Moon");
                sAdobeViewer = "Moon";
            }
            else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(sAdobeViewer, "True", false) == 0) {
                oKey.SetValue("UseAdobeForPreview", "Adobe");
                sAdobeViewer = "Adobe";
            }

            // The key comes from GetFrameworkRegistryKey, which hands ownership to the caller, so
            // it is closed here once the value is read and any rewrite is done.
            oKey.Close();

            // An empty stored value is not remembered, because the check at the top uses
            // IsNullOrEmpty and reads the registry again next time.
            msAdobeViewer = sAdobeViewer;

            return msAdobeViewer;
        }

        /// <summary>
        /// Opens HKCU\Software\Evlavel\KHFramework for read/write, creating any missing level, and
        /// returns null if a level can be neither opened nor created.
        /// </summary>
        private static Microsoft.Win32.RegistryKey GetFrameworkRegistryKey() {
            Microsoft.Win32.RegistryKey oKey;
            Microsoft.Win32.RegistryKey oKey2;
            Microsoft.Win32.RegistryKey oKey3;

            string sAppName = "KHFramework";

            oKey2 = null;
            try {
                // A failed open is swallowed on purpose so the null check below falls through to
                // CreateSubKey, which opens the key if it exists or creates it.
                oKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex2) {
                Exception exc = ex2;
            }

            if (oKey2 == null) {
                try {
                    oKey2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex3) {
                    Exception exc = ex3;
                    return null;
                }
            }

            if (oKey2 == null)
                return null;

            oKey3 = null;
            try {
                oKey3 = oKey2.OpenSubKey("Evlavel", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex4) {
                Exception exc = ex4;
            }

            if (oKey3 == null) {
                try {
                    oKey3 = oKey2.CreateSubKey("Evlavel", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex5) {
                    Exception exc = ex5;
                    return null;
                }
            }

            if (oKey3 == null)
                return null;

            oKey = null;
            try {
                oKey = oKey3.OpenSubKey(sAppName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex6) {
                Exception exc = ex6;
            }

            if (oKey == null) {
                try {
                    oKey = oKey3.CreateSubKey(sAppName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex7) {
                    Exception exc = ex7;
                    return null;
                }
            }

            // The intermediate keys are closed only on the success path, and the returned key
            // stays open for the caller to close.
            oKey3.Close();
            oKey2.Close();

            if (oKey == null)
                return null;

            return oKey;
        }

        public static void DummySub() {
            int i = 0;
        }

        /// <summary>
        /// Kills every AcroRd32 process in this session whose id is not a key of oPreviouslyLoaded,
        /// so instances running when the snapshot was taken survive.
        /// </summary>
        public static void KillAdobeProcesses(Dictionary<int, System.Diagnostics.Process> oPreviouslyLoaded) {
            System.Diagnostics.Process[] procsAdobe = System.Diagnostics.Process.GetProcessesByName("AcroRd32");
            foreach (System.Diagnostics.Process oAdobe in procsAdobe) {
                // Processes in other sessions on the same machine are left alone, since only ids
                // from this process's session pass.
                if (oAdobe.SessionId == Globals.MySessionID) {
                    try {
                        // Keys are process ids; a Kill that throws, for example because the
                        // process already exited, is ignored and the loop goes on.
                        if (!oPreviouslyLoaded.ContainsKey(oAdobe.Id))
                            oAdobe.Kill();
                    }
                    catch (Exception ex) {
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Builds a new snapshot on each get, mapping process id to Process for AcroRd32 instances
        /// in this session; ids are unique among running processes, so Add won't meet a duplicate.
        /// </summary>
        public static Dictionary<int, System.Diagnostics.Process> MyCurrentAdobeProcesses {
            get {
                System.Diagnostics.Process[] procsAdobe = System.Diagnostics.Process.GetProcessesByName("AcroRd32");
                Dictionary<int, System.Diagnostics.Process> colProcs = new Dictionary<int, System.Diagnostics.Process>();
                foreach (System.Diagnostics.Process oAdobe in procsAdobe) {
                    if (oAdobe.SessionId == Globals.MySessionID)
                        colProcs.Add(oAdobe.Id, oAdobe);
                }
                return colProcs;
            }
        }

        /// <summary>
        /// Caches this process's terminal session id, which the Reader helpers use to tell this
        /// user's processes from others.
        /// </summary>
        public static int MySessionID {
            get {
                if (mnMySession != 0)
                    return mnMySession;

                // The Process object is only needed for its SessionId, so it is disposed right
                // after the read.
                System.Diagnostics.Process oMe = System.Diagnostics.Process.GetCurrentProcess();

                mnMySession = oMe.SessionId;
                oMe.Dispose();
                oMe = null;

                return mnMySession;
            }
        }

        /// <summary>
        /// Reads bProtectedMode under HKCU\Software\Adobe\Acrobat Reader\DC\Privileged once, then
        /// answers from the tri-state cache.
        /// </summary>
        public static bool IsAdobeProtectedModeEnabled {
            get {
                // 2 and 1 are the cached answers; only 0 goes on to read the registry.
                if (mnIsAdobeProtectedModeEnabled == 2)
                    return false;

                if (mnIsAdobeProtectedModeEnabled == 1)
                    return true;

                Microsoft.Win32.RegistryKey oKey;
                Microsoft.Win32.RegistryKey oKey2;
                Microsoft.Win32.RegistryKey oKey3;

                oKey2 = null;
                try {
                    oKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex2) {
                    Exception exc = ex2;

                    // Every failure or missing level below caches 2, so a failed lookup is never
                    // retried in this process.
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }

                if (oKey2 == null) {
                    try {
                        oKey2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                    }
                    catch (Exception ex3) {
                        Exception exc = ex3;
                        mnIsAdobeProtectedModeEnabled = 2;
                        return false;
                    }
                }

                if (oKey2 == null) {
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }

                oKey3 = null;
                try {
                    // Each level below Software is opened read-only, one step at a time, and each
                    // step reuses oKey3.
                    oKey3 = oKey2.OpenSubKey("Adobe", false);
                }
                catch (Exception ex4) {
                    Exception exc = ex4;
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }
                if (oKey3 == null) {
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }

                try {
                    oKey3 = oKey3.OpenSubKey("Acrobat Reader", false);
                }
                catch (Exception ex5) {
                    Exception exc = ex5;
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }
                if (oKey3 == null) {
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }

                try {
                    oKey3 = oKey3.OpenSubKey("DC", false);
                }
                catch (Exception ex6) {
                    Exception exc = ex6;
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }
                if (oKey3 == null) {
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }

                try {
                    oKey3 = oKey3.OpenSubKey("Privileged", false);
                }
                catch (Exception ex7) {
                    Exception exc = ex7;
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }
                if (oKey3 == null) {
                    mnIsAdobeProtectedModeEnabled = 2;
                    return false;
                }

                try {
                    // A missing value defaults to 1 and so counts as enabled, and the VB object
                    // compare matches the boxed DWORD 1; a stored 0 fails the test and caches
                    // false.
                    if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(oKey3.GetValue("bProtectedMode", 1), 1, false)) {
                        mnIsAdobeProtectedModeEnabled = 1;
                        return true;
                    }
                }
                catch (Exception ex8) {
                    // A read error falls through to the disabled result below.
                    Exception exc = ex8;
                }

                mnIsAdobeProtectedModeEnabled = 2;
                return false;
            }
        }

        /// <summary>
        /// Clears the minimize-box bit in the window's style word; the window must already have a
        /// native handle, because WindowInteropHelper.Handle is IntPtr.Zero before it is created.
        /// </summary>
        public static void DisableMinimizeButton(Window oWin) {
            IntPtr hWnd;
      
            WindowInteropHelper oWind = new WindowInteropHelper(oWin);
            hWnd = oWind.Handle;
            oWind = null;

            int oldStyle = GetWindowLong((int)hWnd, GWL_Style);
            // OR-then-subtract clears the bit whether or not it was set: 0x000B0000 | 0x20000 =
            // 0x000B0000, minus 0x20000 gives 0x00090000, and a style of 0x00090000 also ends as
            // 0x00090000.
            int newStyle = (oldStyle | WS_MINIMIZEBOX) - WS_MINIMIZEBOX;
            SetWindowLong((int)hWnd, GWL_Style, newStyle);
        }

        /// <summary>
        /// Same style-word edit as DisableMinimizeButton, here for the maximize box; it needs a
        /// window with a native handle.
        /// </summary>
        public static void DisableMaximizeButton(Window oWin) {
            IntPtr hWnd;

            WindowInteropHelper oWind = new WindowInteropHelper(oWin);
            hWnd = oWind.Handle;
            oWind = null;

            int oldStyle = GetWindowLong((int)hWnd, GWL_Style);
            // Clears 0x10000; e.g. 0x000B0000 becomes 0x000A0000, and other style bits are
            // untouched.
            int newStyle = (oldStyle | WS_MAXIMIZEBOX) - WS_MAXIMIZEBOX;
            SetWindowLong((int)hWnd, GWL_Style, newStyle);
        }

        /// <summary>
        /// Removes the system-menu bit, which also takes the caption's control box with it; it
        /// needs a window with a native handle.
        /// </summary>
        public static void DisableSysMenu(Window oWin) {
            IntPtr hWnd;

            WindowInteropHelper oWind = new WindowInteropHelper(oWin);
            hWnd = oWind.Handle;
            oWind = null;
            int oldStyle = GetWindowLong((int)hWnd, GWL_Style);
            // Clears 0x80000; e.g. 0x000B0000 becomes 0x00030000.
            int newStyle = (oldStyle | WS_SYSMENU) - WS_SYSMENU;
            SetWindowLong((int)hWnd, GWL_Style, newStyle);
        }

        /// <summary>
        /// Turns any object into a string that is never null: null or something equal to "" gives
        /// "", anything else gives its ToString(), and an exception gives "".
        /// </summary>
        public static string CheckString(object obj) {
            try {
                // OrObject combines the null test with the VB object compare against the empty
                // string, and ToBoolean turns that object result back into the branch condition.
                if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Microsoft.VisualBasic.CompilerServices.Operators.OrObject(obj == null, Microsoft.VisualBasic.CompilerServices.Operators.CompareObjectEqual(obj, "", false)))) {
                    return "";
                }
                else {
                    return obj.ToString();
                }
            }
            catch (Exception ex) {
                Exception exc = ex;
                return "";
            }
        }

        /// <summary>
        /// Returns the URI a browser should show for newDoc: CurrentUri if it already shows the
        /// preview, the file itself for PDF/HTML, or newDoc + ".html", written here when missing. A
        /// failure gives about:blank, or null if even that URI fails.
        /// </summary>
        public static Uri GetPreviewDoc(string newDoc, string originalDocLocation, string originalDocUNCLocation, Uri CurrentUri) {
            string sType;
            string docHTML;
            string sHTML;
            bool docPath;

            // An exact, case-sensitive "about:blank" request returns a blank page before any file
            // check.
            if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(newDoc, "about:blank", false) == 0) {
                try {
                    return new Uri("about:blank");
                }
                catch (Exception ex) {
                    Exception exc = ex;
                    return null;
                }
            }

            docPath = false;
            try {
                // A null current page is treated as blank, so the comparison below has something
                // to compare against.
                if (CurrentUri == null) CurrentUri = new Uri("about:blank");
                // docPath first means the browser already shows newDoc's preview, tested by
                // comparing the two URI strings; if Uri parsing throws, it stays false and the
                // file checks run.
                docPath = (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(new Uri(newDoc + ".html").ToString(), CurrentUri.ToString(), false) == 0);
            }
            catch (Exception ex2) {
                Exception exc = ex2;
            }

            if (!docPath) {
                // An existing sibling ".html" is reused as is and returned at the end without
                // regenerating, so a stale preview stays until that file is removed.
                if (!GarlaZo.NetworkSecurity.FileExists(newDoc + ".html")) {
                    docPath = false;

                    try {
                        // docPath is reused here to mean the source file exists; an exception
                        // leaves it false and leads to the not-found page.
                        docPath = GarlaZo.NetworkSecurity.FileExists(newDoc);
                    }
                    catch (Exception ex3) {
                        Exception exc = ex3;
                    }
                    // When the source is missing, a centred notice page is written to newDoc +
                    // ".html" and returned by the final block.
                    if (!docPath) {
                        //HTML file doesn't exist
                        try {
                            docHTML = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
                            docHTML = docHTML + "\r\n<html>";
                            docHTML = docHTML + "\r\n  <head>";
                            docHTML = docHTML + "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
                            docHTML = docHTML + "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
                            docHTML = docHTML + "\r\n  </head>";
                            docHTML = docHTML + "\r\n";
                            docHTML = docHTML + "\r\n  <body>";
                            docHTML = docHTML + "\r\n    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
                            docHTML = docHTML + "\r\n<span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>File: " + (new Uri(originalDocLocation)).AbsoluteUri.ToString() + " cannot be previewed.<br><br>The file could not be found.";
                            docHTML = docHTML + "\r\n    </div>";
                            docHTML = docHTML + "\r\n  </body>";
                            docHTML = docHTML + "\r\n</html>";
                            GarlaZo.NetworkSecurity.FileWriteAllText(newDoc + ".html", docHTML, Encoding.UTF8);
                        }
                        catch (Exception ex54) {
                            Exception exc = ex54;
                            try {
                                return new Uri("about:blank");
                            }
                            catch (Exception ex9) {
                                Exception exc2 = ex9;
                                return null;
                            }
                        }
                    }
                    else {
                        sType = "";
                        try {
                            // The type is the text after the last dot, upper-cased, e.g.
                            // "C:\docs\Report.docx" gives "DOCX"; with no dot, LastIndexOf gives
                            // -1, so +1 yields the whole path upper-cased, which lands in default.
                            sType = newDoc.Substring(newDoc.LastIndexOf(".") + 1).ToUpperInvariant();
                        }
                        catch (Exception ex4) {
                            Exception exc = ex4;
                        }

                        switch (sType) {
                            case "PDF":
                            case "HTML":
                            case "HTM":
                                try {
                                    // PDF and HTML files go straight to the browser, and no
                                    // ".html" file is written for them.
                                    return new Uri(newDoc);
                                }
                                catch (Exception ex5) {
                                    Exception exc = ex5;
                                    try {
                                        return new Uri("about:blank");
                                    }
                                    catch (Exception ex10) {
                                        Exception exc2 = ex10;
                                        return null;
                                    }
                                }
                            case "MSG":
                                try {
                                    // Outlook messages have their HTML body, with headers
                                    // included, written to the sibling ".html"; the break then
                                    // reaches the final return of that file.
                                    MsgReader.MsgReader msg = new MsgReader.MsgReader();
                                    msg.IncludeHeader = true;
                                    msg.NoLDAP(true);
                                    msg.LoadFile(newDoc);
                                    GarlaZo.NetworkSecurity.FileWriteAllText(newDoc + ".html", msg.HTMLBody, Encoding.UTF8);
                                }
                                catch (Exception ex6) {
                                    Exception exc = ex6;

                                    try {
                                        return new Uri("about:blank");
                                    }
                                    catch (Exception ex11) {
                                        Exception exc2 = ex11;
                                        return null;
                                    }
                                }
                                break;
                            case "DOC":
                            case "DOCX":
                            case "RTF":
                            case "PPT":
                            case "PPTX":
                            case "XLS":
                            case "XLSX":
                            case "INI":
                            case "TXT":
                                try {
                                    KHDTSearch.Converter oConverter = new KHDTSearch.Converter();
                                    // These strings wrap each search hit in a red bold anchor with
                                    // << and >> links; the %% tokens are left in place for the
                                    // converter to fill.
                                    oConverter.BeforeHit = "<a HREF=#Hit%%PrevHit%%>&lt;&lt;</a><a NAME=Hit%%ThisHit%%><Font Color=red><b>";
                                    oConverter.AfterHit = "</b></Font></a><a HREF=#Hit%%NextHit%%>&gt;&gt;</a>";
                                    oConverter.InputFile = newDoc;
                                    oConverter.InputFields = "";
                                    oConverter.Hits = "";
                                    oConverter.AlphabetLocation = "";
                                    oConverter.OutputToString = false;
                                    // The converter writes its output straight to the sibling
                                    // ".html", which the final block then returns.
                                    oConverter.OutputFile = newDoc + ".html";
                                    oConverter.OutputFormat = (KHDTSearch.Converter.OutputFormatEnum)226;
                                    // The converter gets a one-second timeout and a MaxSize of
                                    // 500000 as passed here; a conversion that fails reports
                                    // through ErrorCount and Errors, which are checked below.
                                    oConverter.TimeoutSeconds = 1;
                                    oConverter.MaxSize = 500000;

                                    oConverter.Execute();

                                    if (oConverter.ErrorCount > 0) {
                                        string sError = oConverter.Errors;
                                        // If the error text lacks "13 ", a "cannot be previewed"
                                        // notice overwrites the output. Otherwise the method
                                        // returns about:blank without writing a file, so the next
                                        // call attempts the conversion again.
                                        if (sError.IndexOf("13 ") < 0) {
                                            sHTML = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
                                            sHTML = sHTML + "\r\n<html>";
                                            sHTML = sHTML + "\r\n  <head>";
                                            sHTML = sHTML + "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
                                            sHTML = sHTML + "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
                                            sHTML = sHTML + "\r\n  </head>";
                                            sHTML = sHTML + "\r\n";
                                            sHTML = sHTML + "\r\n  <body>";
                                            sHTML = sHTML + "\r\n    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
                                            sHTML = sHTML + "\r\n       <span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>This file cannot be previewed. It may be too large or it may be encrypted.";
                                            sHTML = sHTML + "\r\n    </div>";
                                            sHTML = sHTML + "\r\n  </body>";
                                            sHTML = sHTML + "\r\n</html>";
                                            GarlaZo.NetworkSecurity.FileWriteAllText(newDoc + ".html", sHTML, Encoding.UTF8);
                                        }
                                        else {
                                            //Empty Doc
                                            return new Uri("about:blank");
                                        }
                                    }
                                    oConverter = null;
                                }
                                catch (Exception ex55) {
                                    Exception exc = ex55;
                                    try {
                                        return new Uri("about:blank");
                                    }
                                    catch (Exception ex12) {
                                        Exception exc2 = ex12;
                                        return null;
                                    }
                                }
                                break;
                            case "JPG":
                            case "JPEG":
                            case "GIF":
                            case "BMP":
                            case "PNG":
                            case "G3N":
                                // Images aren't converted but wrapped in a page whose img src is
                                // the file's own file URI, scaled to the full width.
                                try {
                                    sHTML = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
                                    sHTML = sHTML + "\r\n<html>";
                                    sHTML = sHTML + "\r\n  <head>";
                                    sHTML = sHTML + "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
                                    sHTML = sHTML + "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
                                    sHTML = sHTML + "\r\n  </head>";
                                    sHTML = sHTML + "\r\n";
                                    sHTML = sHTML + "\r\n  <body>";
                                    sHTML = sHTML + "\r\n    <div style=\"position: relative; left: 0px; width: 100%; margin: 0px; overflow-y: visible;\"><img id=\"timg\" src=\"" + (new Uri(newDoc)).AbsoluteUri.ToString() + "\" alt=\"Page\" style=\"width: 100%; height: auto;\"></div>";
                                    sHTML = sHTML + "\r\n    </div>";
                                    sHTML = sHTML + "\r\n  </body>";
                                    sHTML = sHTML + "\r\n</html>";
                                    GarlaZo.NetworkSecurity.FileWriteAllText(newDoc + ".html", sHTML, Encoding.UTF8);
                                }
                                catch (Exception ex7) {
                                    Exception exc = ex7;
                                    try {
                                        return new Uri("about:blank");
                                    }
                                    catch (Exception ex13) {
                                        Exception exc2 = ex13;
                                        return null;
                                    }
                                }
                                break;
                            default:
                                // Any other type gets a notice naming the type, e.g. "ZIP" files
                                // are not supported, and the notice is cached as the sibling
                                // ".html" like the other pages.
                                try {
                                    sHTML = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
                                    sHTML = sHTML + "\r\n<html>";
                                    sHTML = sHTML + "\r\n  <head>";
                                    sHTML = sHTML + "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
                                    sHTML = sHTML + "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
                                    sHTML = sHTML + "\r\n  </head>";
                                    sHTML = sHTML + "\r\n";
                                    sHTML = sHTML + "\r\n  <body>";
                                    sHTML = sHTML + "\r\n    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
                                    sHTML = sHTML + "\r\n<span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>File: " + (new Uri(newDoc)).AbsoluteUri.ToString() + " cannot be previewed.<br><br>\"" + sType + "\" files are not supported by the Previewer.";
                                    sHTML = sHTML + "\r\n    </div>";
                                    sHTML = sHTML + "\r\n  </body>";
                                    sHTML = sHTML + "\r\n</html>";
                                    GarlaZo.NetworkSecurity.FileWriteAllText(newDoc + ".html", sHTML, Encoding.UTF8);
                                }
                                catch (Exception ex56) {
                                    Exception exc = ex56;
                                    try {
                                        return new Uri("about:blank");
                                    }
                                    catch (Exception ex14) {
                                        Exception exc2 = ex14;
                                        return null;
                                    }
                                }
                                break;
                        }
                    }
                }
                // Every branch that wrote or found a sibling page ends here and returns newDoc +
                // ".html" as a URI.
                try {
                    return new Uri(newDoc + ".html");
                }
                catch (Exception ex8) {
                    Exception exc = ex8;
                    try {
                        return new Uri("about:blank");
                    }
                    catch (Exception ex15) {
                        Exception exc2 = ex15;
                        return null;
                    }
                }
            }
            else {
                // The browser already shows this document's preview, so the current URI is
                // returned unchanged.
                return CurrentUri;
            }
        }

        /// <summary>
        /// Opens HKCU\Software\Evlavel\KHOUTL for read/write, creating any missing level, and
        /// returns null when a level can be neither opened nor created; the caller owns the
        /// returned key and must close it.
        /// </summary>
        public static Microsoft.Win32.RegistryKey GetKHOUTLRegistryKey() {
            Microsoft.Win32.RegistryKey oKey;
            Microsoft.Win32.RegistryKey oKey2 = null;
            Microsoft.Win32.RegistryKey oKey3;
            Microsoft.Win32.RegistryKey oKey4;

            try {
                // As in GetFrameworkRegistryKey, a failed open is swallowed so the null check
                // below tries CreateSubKey, which also opens an existing key.
                oKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex2) {
                Exception exc = ex2;
            }

            if (oKey2 == null) {
                try {
                    oKey2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex3) {
                    Exception exc = ex3;
                    return null;
                }
            }

            if (oKey2 == null)
                return null;

            oKey3 = null;
            try {
                oKey3 = oKey2.OpenSubKey("Evlavel", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex4) {
                Exception exc = ex4;
            }

            if (oKey3 == null) {
                try {
                    oKey3 = oKey2.CreateSubKey("Evlavel", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex5) {
                    Exception exc = ex5;
                    return null;
                }
            }

            if (oKey3 == null)
                return null;

            oKey4 = null;
            try {
                oKey4 = oKey3.OpenSubKey("KHOUTL", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex6) {
                Exception exc = ex6;
            }

            if (oKey4 == null) {
                try {
                    oKey4 = oKey3.CreateSubKey("KHOUTL", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex7) {
                    Exception exc = ex7;
                    return null;
                }
            }

            // Only the intermediate keys are closed here; KHOUTL is passed back open.
            oKey3.Close();
            oKey2.Close();

            if (oKey4 == null)
                return null;

            oKey = oKey4;

            return oKey;
        }

        /// <summary>
        /// Each icon property loads its PNG resource on first access and keeps it in its field; a
        /// failed load leaves the field null, so later gets ask GetPNGBitmapImage again and get the
        /// cached null.
        /// </summary>
        public static BitmapImage PowerpointIcon {
            get {
                if (moPowerpointIcon == null) moPowerpointIcon = GetPNGBitmapImage("LISTICONPowerpoint");
                return moPowerpointIcon;
            }
        }
        public static BitmapImage PDFIcon {
            get {
                if (moPDFIcon == null) moPDFIcon = GetPNGBitmapImage("LISTICONPDF");
                return moPDFIcon;
            }
        }
        public static BitmapImage MailIcon {
            get {
                if (moMailIcon == null) moMailIcon = GetPNGBitmapImage("LISTICONMail");
                return moMailIcon;
            }
        }
        public static BitmapImage ExcelIcon {
            get {
                if (moExcelIcon == null) moExcelIcon = GetPNGBitmapImage("LISTICONExcel");
                return moExcelIcon;
            }
        }
        public static BitmapImage WebPageIcon {
            get {
                if (moWebPageIcon == null) moWebPageIcon = GetPNGBitmapImage("LISTICONHTML");
                return moWebPageIcon;
            }
        }
        public static BitmapImage AudioIcon {
            get {
                if (moAudioIcon == null) moAudioIcon = GetPNGBitmapImage("LISTICONAudio");
                return moAudioIcon;
            }
        }
        public static BitmapImage MovieIcon {
            get {
                if (moMovieIcon == null) moMovieIcon = GetPNGBitmapImage("LISTICONMovie");
                return moMovieIcon;
            }
        }
        public static BitmapImage ImageIcon {
            get {
                if (moImageIcon == null) moImageIcon = GetPNGBitmapImage("LISTICONImage");
                return moImageIcon;
            }
        }
        public static BitmapImage WordIcon {
            get {
                if (moWordIcon == null) moWordIcon = GetPNGBitmapImage("LISTICONWord");
                return moWordIcon;
            }
        }
        public static BitmapImage UnknownIcon {
            get {
                if (moUnknownIcon == null) moUnknownIcon = GetPNGBitmapImage("LISTICONUnknown");
                return moUnknownIcon;
            }
        }

        /// <summary>
        /// Loads a named bitmap from the executing assembly's "ListImages" resources and returns it
        /// as a frozen-free WPF BitmapImage, caching each result, null included, in
        /// colPNGBitmapImages.
        /// </summary>
        internal static BitmapImage GetPNGBitmapImage(string sIdentifier) {
            System.Drawing.Bitmap oBitmap = null;
            System.Resources.ResourceManager oResManager;
            string sAssemblyName;
            string sResourceFile = "ListImages";

            // A null or empty identifier returns null without touching the cache.
            if (string.IsNullOrEmpty(sIdentifier)) return null;

            if (colPNGBitmapImages.ContainsKey(sIdentifier)) return colPNGBitmapImages[sIdentifier];

            sAssemblyName = "";
            try {
                sAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().ToString();
                // Keeps everything before the first comma of the assembly's full display name,
                // i.e. its simple name; if there is no comma, Substring throws and the empty name
                // leads to null.
                sAssemblyName = sAssemblyName.Substring(0, sAssemblyName.IndexOf(","));
            }
            catch {
            }
            if (string.IsNullOrEmpty(sAssemblyName)) return null;

            try {
                // The base name is "<simple name>.ListImages", the usual name of an embedded .resx
                // in that assembly.
                oResManager = new System.Resources.ResourceManager(sAssemblyName + "." + sResourceFile, System.Reflection.Assembly.GetExecutingAssembly());
            }
            catch {
                oResManager = null;
            }
            try {
                // A missing identifier makes GetObject return null, which leads to the null result
                // below; an exception instead tries the assembly's ".en-IE" resources.
                oBitmap = (System.Drawing.Bitmap)oResManager.GetObject(sIdentifier);
            }
            catch (Exception ex) {
                try {
                    oResManager = new System.Resources.ResourceManager(sAssemblyName + ".en-IE", System.Reflection.Assembly.GetExecutingAssembly());
                }
                catch (Exception ex2) {
                    // Failures are cached as null, so each identifier is added exactly once after
                    // the ContainsKey check above.
                    colPNGBitmapImages.Add(sIdentifier, null);
                    return null;
                }
                try {
                    oBitmap = (System.Drawing.Bitmap)oResManager.GetObject(sIdentifier);
                }
                catch (Exception ex1) {
                    colPNGBitmapImages.Add(sIdentifier, null);
                    return null;
                }
            }

            if (oBitmap != null) {
                System.IO.MemoryStream ms = null;
                try {
                    ms = new System.IO.MemoryStream();
                    // The GDI+ bitmap is re-encoded as PNG into memory, because WPF can't use a
                    // System.Drawing.Bitmap directly; if the save fails, ms is set to null and the
                    // method ends with null.
                    oBitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                }
                catch (Exception exms) {
                    try {
                        ms.Dispose();
                    }
                    catch {
                    }
                    try {
                        ms = null;
                    }
                    catch {
                    }
                }

                // The GDI+ bitmap is no longer needed once it is encoded, so it is released
                // whether or not the save worked.
                oBitmap.Dispose();
                oBitmap = null;
                if (ms != null) {
                    System.Windows.Media.Imaging.BitmapImage oBMI = null;
                    try {
                        oBMI = new System.Windows.Media.Imaging.BitmapImage();
                        oBMI.BeginInit();
                        // The BitmapImage reads a fresh copy of the bytes, so disposing ms right
                        // after EndInit leaves the image's own stream intact.
                        oBMI.StreamSource = new System.IO.MemoryStream(ms.ToArray());
                        oBMI.EndInit();
                        try {
                            ms.Dispose();
                        }
                        catch {
                        }
                        ms = null;
                    }
                    catch (Exception exbmi) {
                        if (ms != null) {
                            try {
                                ms.Dispose();
                            }
                            catch {
                            }
                            ms = null;
                        }
                        // If BitmapImage creation threw after construction, the half-built image
                        // is discarded and null is cached; if the constructor itself threw, oBMI
                        // is still null and the code below caches that null.
                        if (oBMI != null) {
                            try {
                                oBMI.EndInit();
                            }
                            catch {
                            }
                            try {
                                oBMI = null;
                            }
                            catch {
                            }
                            colPNGBitmapImages.Add(sIdentifier, null);
                            return null;
                        }
                    }
                    // On success the image is cached, so later calls for this identifier return
                    // the same instance.
                    colPNGBitmapImages.Add(sIdentifier, oBMI);
                    return oBMI;
                }
            }

            // A null bitmap or a failed PNG save ends here with a cached null.
            colPNGBitmapImages.Add(sIdentifier, null);
            return null;
        }

    }
}
