/*
 * Reads the Windows registry to detect installed software and to hand out per-user settings keys.
 * GetOfficeVersion turns the Outlook.Application CurVer value into a number. IsAcrobatActive and
 * IsGhostscriptActive probe once per process and cache their answers in the static fields, so
 * later calls return the cached answer without touching the registry. GhostScriptPath relies on
 * IsGhostscriptActive to fill msGhostScriptPath. The four key getters each walk
 * HKCU\Software\Evlavel\<name>, opening or creating every level, and return a writable key for the
 * caller to dispose. Most registry failures are caught and turned into 0, false, "" or null
 * instead of being thrown.
 */
namespace KHPreviewControl
{

    using System;
    using GarlaZo;
    using Microsoft.Win32;

    internal class RegCode
    {

        /// <summary>
        /// Set before the Ghostscript probe runs, so the lookup happens at most once per process
        /// even when it finds nothing.
        /// </summary>
        private static bool mbGhostScriptChecked = false;
        /// <summary>
        /// Cached result of the Ghostscript probe; true as soon as the uninstall key exists,
        /// whether or not it holds a path.
        /// </summary>
        private static bool mbGhostScriptActive = false;
        /// <summary>
        /// Holds the Ghostscript install folder plus the console executable name without extension,
        /// or "" when the uninstall entry has no path.
        /// </summary>
        private static string msGhostScriptPath;
        /// <summary>
        /// Tri-state cache for IsAcrobatActive: 0 means not yet checked, 1 means the executable was
        /// found and 2 means checked and not found. Nothing resets it to 0.
        /// </summary>
        private static int mnAcrobatActive = 0;

        /// <summary>
        /// Returns the number after the last dot of the CurVer default value, so
        /// "Outlook.Application.16" gives 16. It returns 0 when either key is missing or can't be
        /// opened, or when that tail isn't a number.
        /// </summary>
        internal static int GetOfficeVersion()
        {
            RegistryKey rkRootClasses;
            try
            {
                rkRootClasses = Registry.ClassesRoot.OpenSubKey("Outlook.Application", RegistryKeyPermissionCheck.ReadSubTree);
            }
            catch (Exception ex)
            {
                return 0;
            }
            if (rkRootClasses == null)
                return 0;

            try
            {
                // The using closes the Outlook.Application key once CurVer has been opened from
                // it, and the same variable then holds the child.
                using (RegistryKey rkOuter = rkRootClasses)
                    rkRootClasses = rkOuter.OpenSubKey("CurVer", RegistryKeyPermissionCheck.ReadSubTree);
            }
            catch (Exception ex)
            {
                return 0;
            }
            if (rkRootClasses == null)
                return 0;

            string sVersion;
            using (rkRootClasses)
                sVersion = rkRootClasses.GetValue("", "0").ToString();
            try
            {
                // With no dot, LastIndexOf gives -1, so the start index is 0 and the whole string
                // is kept. A trailing dot, as in "Outlook.Application.", leaves "", which fails to
                // convert and returns 0.
                sVersion = sVersion.Substring(sVersion.LastIndexOf(".") + 1);
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Text that isn't an integer throws here and is mapped to 0.
                return Convert.ToInt32(sVersion);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// This opens or creates HKCU\Software\Evlavel\&lt;assembly name&gt; for read/write access
        /// and returns null if any level cannot be opened or created. The caller owns the returned
        /// key and should dispose it; the intermediate keys are disposed here.
        /// </summary>
        internal static RegistryKey GetAppRegistryKey()
        {
            string sAppName = "";
            try
            {
                // The display name reads like "Name, Version=..., Culture=...,
                // PublicKeyToken=...", and cutting at the first comma leaves the simple name. If
                // there is no comma, Substring throws and the full string stays in place.
                sAppName = System.Reflection.Assembly.GetExecutingAssembly().GetName().ToString();
                sAppName = sAppName.Substring(0, sAppName.IndexOf(","));
            }
            catch (Exception ex)
            {
            }
            if (string.IsNullOrEmpty(sAppName))
                sAppName = "Unknown";

            RegistryKey rkSoftware = null;
            try
            {
                // The key is opened first and created only if that returns null or throws, so an
                // existing key is reused with read/write access.
                rkSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkSoftware == null)
            {
                try
                {
                    rkSoftware = Registry.CurrentUser.CreateSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    // Without Software nothing below it can be reached, so the chain stops here.
                    return null;
                }
            }
            if (rkSoftware == null)
                return null;

            RegistryKey rkEvlavel = null;
            try
            {
                rkEvlavel = rkSoftware.OpenSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkEvlavel == null)
            {
                try
                {
                    rkEvlavel = rkSoftware.CreateSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    // On each failure path the parent is disposed before returning null, so no
                    // intermediate handle is left open.
                    rkSoftware.Dispose();
                    return null;
                }
            }
            // The parent is released as soon as the child has been obtained, since the child key
            // handle is separate from it.
            rkSoftware.Dispose();
            if (rkEvlavel == null)
                return null;

            RegistryKey skApp = null;
            try
            {
                // OpenSubKey returns null for a missing name, and that sends control to the
                // CreateSubKey fallback.
                skApp = rkEvlavel.OpenSubKey(sAppName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (skApp == null)
            {
                try
                {
                    skApp = rkEvlavel.CreateSubKey(sAppName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    rkEvlavel.Dispose();
                    return null;
                }
            }
            rkEvlavel.Dispose();
            if (skApp == null)
                return null;

            return skApp;
        }

        /// <summary>
        /// This has the same open-or-create chain as GetAppRegistryKey, but with the fixed key name
        /// "KHLocalFrameworkLauncher" under Evlavel.
        /// </summary>
        internal static RegistryKey GetLauncherRegistryKey()
        {
            // The name doesn't depend on the executing assembly, so every assembly that calls this
            // shares one launcher key.
            string sAppName = "KHLocalFrameworkLauncher";

            RegistryKey rkSoftware = null;
            try
            {
                rkSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkSoftware == null)
            {
                try
                {
                    rkSoftware = Registry.CurrentUser.CreateSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
            if (rkSoftware == null)
                return null;

            RegistryKey rkEvlavel = null;
            try
            {
                rkEvlavel = rkSoftware.OpenSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkEvlavel == null)
            {
                try
                {
                    rkEvlavel = rkSoftware.CreateSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    rkSoftware.Dispose();
                    return null;
                }
            }
            rkSoftware.Dispose();
            if (rkEvlavel == null)
                return null;

            RegistryKey skApp = null;
            try
            {
                skApp = rkEvlavel.OpenSubKey(sAppName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (skApp == null)
            {
                try
                {
                    skApp = rkEvlavel.CreateSubKey(sAppName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    rkEvlavel.Dispose();
                    return null;
                }
            }
            rkEvlavel.Dispose();
            if (skApp == null)
                return null;

            return skApp;
        }

        /// <summary>
        /// This has the same open-or-create chain, with the fixed key name "KHDesign" under
        /// Evlavel.
        /// </summary>
        internal static RegistryKey GetDesignRegistryKey()
        {
            string sAppName = "";
            // The fixed name means every caller shares one KHDesign key, whichever assembly runs.
            sAppName = "KHDesign";

            RegistryKey rkSoftware = null;
            try
            {
                rkSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkSoftware == null)
            {
                try
                {
                    rkSoftware = Registry.CurrentUser.CreateSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
            if (rkSoftware == null)
                return null;

            RegistryKey rkEvlavel = null;
            try
            {
                rkEvlavel = rkSoftware.OpenSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkEvlavel == null)
            {
                try
                {
                    rkEvlavel = rkSoftware.CreateSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    rkSoftware.Dispose();
                    return null;
                }
            }
            rkSoftware.Dispose();
            if (rkEvlavel == null)
                return null;

            RegistryKey rkApp = null;
            try
            {
                rkApp = rkEvlavel.OpenSubKey(sAppName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkApp == null)
            {
                try
                {
                    rkApp = rkEvlavel.CreateSubKey(sAppName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    rkEvlavel.Dispose();
                    return null;
                }
            }
            rkEvlavel.Dispose();
            if (rkApp == null)
                return null;

            return rkApp;
        }

        /// <summary>
        /// Reads the default value of HKCR\Software\Adobe\Acrobat\Exe, strips the surrounding
        /// quotes and reports true only if NetworkSecurity.FileExists accepts the path. The while
        /// loop runs at most once, because each path through it sets mnAcrobatActive to 1 or 2, so
        /// later calls skip straight to the return.
        /// </summary>
        public static bool IsAcrobatActive()
        {
            while (mnAcrobatActive == 0)
            {
                RegistryKey skRootClasses = null;
                try
                {
                    skRootClasses = Registry.ClassesRoot.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadSubTree);
                }
                catch (Exception ex)
                {
                    // Any failure along the key chain records "not found" and leaves the loop, so
                    // the probe is never retried.
                    mnAcrobatActive = 2;
                    break;
                }
                if (skRootClasses == null)
                {
                    mnAcrobatActive = 2;
                    break;
                }

                try
                {
                    // Each step opens the child from the current key while the using closes the
                    // parent, so only the deepest key is open when its value is read.
                    using (RegistryKey skParent = skRootClasses)
                        skRootClasses = skParent.OpenSubKey("Adobe", RegistryKeyPermissionCheck.ReadSubTree);
                }
                catch (Exception ex)
                {
                    mnAcrobatActive = 2;
                    break;
                }
                if (skRootClasses == null)
                {
                    mnAcrobatActive = 2;
                    break;
                }

                try
                {
                    using (RegistryKey skParent = skRootClasses)
                        skRootClasses = skParent.OpenSubKey("Acrobat", RegistryKeyPermissionCheck.ReadSubTree);
                }
                catch (Exception ex)
                {
                    mnAcrobatActive = 2;
                    break;
                }
                if (skRootClasses == null)
                {
                    mnAcrobatActive = 2;
                    break;
                }

                try
                {
                    using (RegistryKey skParent = skRootClasses)
                        skRootClasses = skParent.OpenSubKey("Exe", RegistryKeyPermissionCheck.ReadSubTree);
                }
                catch (Exception ex)
                {
                    mnAcrobatActive = 2;
                    break;
                }
                if (skRootClasses == null)
                {
                    mnAcrobatActive = 2;
                    break;
                }

                string sKeyValue = string.Empty;
                try
                {
                    // If the default value is missing, GetValue returns null and ToString throws.
                    // The exception is caught, sKeyValue stays empty and the check below records
                    // "not found".
                    sKeyValue = skRootClasses.GetValue("").ToString().Trim();
                }
                catch (Exception ex)
                {
                }
                // The Exe key is disposed whether or not the read succeeded.
                skRootClasses.Dispose();
                if (string.IsNullOrEmpty(sKeyValue))
                {
                    mnAcrobatActive = 2;
                    break;
                }

                // Set to 2 before the path test, so the loop ends even if the steps below throw,
                // and only a confirmed file raises it to 1.
                mnAcrobatActive = 2;
                try
                {
                    // Quotes are stripped only when both the first and last characters are quotes,
                    // so "\"dir\\Acrobat.exe\"" becomes dir\Acrobat.exe. A lone quote character
                    // makes Substring throw, which is caught and leaves the result at 2.
                    if (sKeyValue.Substring(0, 1) == "\"")
                    {
                        if (sKeyValue.Substring(sKeyValue.Length - 1, 1) == "\"")
                        {
                            sKeyValue = sKeyValue.Substring(1, sKeyValue.Length - 2);
                            if (string.IsNullOrEmpty(sKeyValue))
                            {
                                mnAcrobatActive = 2;
                                break;
                            }
                        }
                    }
                    // Only a true result from NetworkSecurity.FileExists marks Acrobat as active.
                    if (NetworkSecurity.FileExists(sKeyValue))
                        mnAcrobatActive = 1;
                }
                catch (Exception ex)
                {
                }
            }
            if (mnAcrobatActive == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Looks for the Ghostscript uninstall entry in three places, in order: the default HKLM
        /// view, the explicit Wow6432node path, and then the 64-bit registry view. The first key
        /// that opens is used. Finding the key alone makes the result true, and the path is filled
        /// only if the entry has one.
        /// </summary>
        public static bool IsGhostscriptActive()
        {
            if (!mbGhostScriptChecked)
            {
                // Marked before any lookup, so a failed probe is not retried on later calls.
                mbGhostScriptChecked = true;

                RegistryKey rkBase = null;
                try
                {
                    rkBase = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\GPL Ghostscript Lite_is1", false);
                }
                catch (Exception ex)
                {
                    rkBase = null;
                }

                if (rkBase == null)
                {
                    try
                    {
                        rkBase = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432node\Microsoft\Windows\CurrentVersion\Uninstall\GPL Ghostscript Lite_is1", RegistryKeyPermissionCheck.ReadSubTree);
                    }
                    catch (Exception ex)
                    {
                        rkBase = null;
                    }
                }

                if (rkBase == null)
                {
                    try
                    {
                        // In a 32-bit process the plain HKLM lookup is redirected to the 32-bit
                        // view, so the 64-bit view is read explicitly to reach a 64-bit install.
                        rkBase = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                        rkBase = rkBase.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\GPL Ghostscript Lite_is1", false);
                    }
                    catch (Exception ex)
                    {
                    }
                }

                if (rkBase != null)
                {
                    mbGhostScriptActive = true;
                    // A missing "Inno Setup: App Path" value gives "", which leaves the path empty
                    // while the result stays true.
                    string sPath = rkBase.GetValue("Inno Setup: App Path", "").ToString();
                    if (string.IsNullOrEmpty(sPath))
                        msGhostScriptPath = "";
                    else
                    {
                        msGhostScriptPath = sPath;
                        // With folder C:\gs containing gswin64c.exe, the path becomes
                        // C:\gs\gswin64c. Otherwise it becomes C:\gs\gswin32c, and that file's
                        // existence is not checked.
                        if (System.IO.File.Exists(System.IO.Path.Combine(msGhostScriptPath, "gswin64c.exe")))
                            msGhostScriptPath += @"\gswin64c";
                        else
                            msGhostScriptPath += @"\gswin32c";
                    }

                    rkBase.Dispose();
                    rkBase = null;
                }
            }
            return mbGhostScriptActive;
        }

        /// <summary>
        /// Calls IsGhostscriptActive first, which runs the one-time probe if needed. Returns ""
        /// when Ghostscript wasn't found or its entry had no path, otherwise the executable path
        /// without ".exe".
        /// </summary>
        public static string GhostScriptPath()
        {
            if (!IsGhostscriptActive())
            {
                // Clears any stored path whenever the cached result is false.
                msGhostScriptPath = "";
                return msGhostScriptPath;
            }
            if (string.IsNullOrEmpty(msGhostScriptPath))
                return "";
            return msGhostScriptPath;
        }

        /// <summary>
        /// This has the same open-or-create chain, with the fixed key name "Skin" under Evlavel.
        /// The caller disposes the returned key.
        /// </summary>
        internal static RegistryKey GetEvlavelSkinRegistryKey()
        {
            // Skin sits beside the per-application keys under Evlavel, so all callers share the
            // same Skin key.
            string sExtendingName = "Skin";

            RegistryKey rkSoftware = null;
            try
            {
                rkSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkSoftware == null)
            {
                try
                {
                    rkSoftware = Registry.CurrentUser.CreateSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
            if (rkSoftware == null)
                return null;

            RegistryKey rkEvlavel = null;
            try
            {
                rkEvlavel = rkSoftware.OpenSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkEvlavel == null)
            {
                try
                {
                    rkEvlavel = rkSoftware.CreateSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    rkSoftware.Dispose();
                    return null;
                }
            }
            rkSoftware.Dispose();
            if (rkEvlavel == null)
                return null;

            RegistryKey rkApp = null;
            try
            {
                rkApp = rkEvlavel.OpenSubKey(sExtendingName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
            }
            if (rkApp == null)
            {
                try
                {
                    rkApp = rkEvlavel.CreateSubKey(sExtendingName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception ex)
                {
                    rkEvlavel.Dispose();
                    return null;
                }
            }
            rkEvlavel.Dispose();
            if (rkApp == null)
                return null;

            return rkApp;
        }
    }
}
