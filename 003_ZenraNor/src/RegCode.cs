/*
 * Opens the per-user key path one level at a time, creating any level that cannot be opened, and
 * returns the innermost key still open for the caller to close. AzureDeviceID uses that key to
 * read a stored value. On first use it generates the value from a new GUID passed through
 * Encryption.Encrypt and writes it back. The result of Encryption.Decrypt is then cached for the
 * rest of the process, so the registry is read at most once.
 */
using System;
using Microsoft.Win32;

namespace ZenraNor
{
    /// <summary>
    /// Per-user registry storage under HKCU\Software\Evlavel\KHFramework, plus the cached device
    /// id.
    /// </summary>
    internal class RegCode
    {
        /// <summary>
        /// Null until AzureDeviceID is first read; after that it holds the decrypted value.
        /// </summary>
        private static string msAzureDeviceID = null;

        /// <summary>
        /// Returns null if any level can be neither opened nor created. Each parent key is closed
        /// once the next level is obtained, so only the returned key remains open.
        /// </summary>
        internal static RegistryKey GetAppRegistryKey()
        {
            string sProductDir = "KHFramework";

            RegistryKey regSoftware = null;
            try
            {
                // The key is opened writable so that later CreateSubKey and SetValue calls on the
                // chain can succeed.
                regSoftware = Registry.CurrentUser.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception)
            {
            }

            if (regSoftware == null)
            {
                try
                {
                    regSoftware = Registry.CurrentUser.CreateSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            if (regSoftware == null) return null;

            RegistryKey regEvlavel = null;
            try
            {
                regEvlavel = regSoftware.OpenSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception)
            {
            }

            if (regEvlavel == null)
            {
                try
                {
                    regEvlavel = regSoftware.CreateSubKey("Evlavel", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception)
                {
                    regSoftware.Close();
                    return null;
                }
            }

            regSoftware.Close();
            if (regEvlavel == null) return null;

            RegistryKey regProductDir = null;

            try
            {
                regProductDir = regEvlavel.OpenSubKey(sProductDir, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception)
            {
            }

            if (regProductDir == null)
            {
                try
                {
                    regProductDir = regEvlavel.CreateSubKey(sProductDir, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                catch (Exception)
                {
                    regEvlavel.Close();
                    return null;
                }
            }

            regEvlavel.Close();
            if (regProductDir == null) return null;

            return regProductDir;
        }

        public static string AzureDeviceID
        {
            get
            {
                if (msAzureDeviceID == null)
                {
                    RegistryKey regEvlavel = GetAppRegistryKey();
                    string sTemp;
                    // A missing value reads back as the "" default, so both a first run and a
                    // blank value trigger generation below.
                    sTemp = Convert.ToString(regEvlavel.GetValue("RO", ""));

                    if (string.IsNullOrEmpty(sTemp))
                    {
                        // Only the encrypted form is written to the registry. The cache holds
                        // whatever Decrypt returns for that stored text.
                        sTemp = Encryption.Encrypt(Guid.NewGuid().ToString());
                        regEvlavel.SetValue("RO", sTemp);
                    }
                    regEvlavel.Close();

                    sTemp = Encryption.Decrypt(sTemp);
                    msAzureDeviceID = sTemp;
                }
                return msAzureDeviceID;
            }
            set
            {
            }
        }
    }
}
