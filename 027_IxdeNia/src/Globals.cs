/*
 * Holds process-wide static state: an Azure flag that is set once a login email is supplied, and a
 * temp folder path that is built on first read and then cached. EvlavelTempFolderPath picks
 * LocalApplicationData, or the system temp path as a fallback, and ensures Evlavel\<run name>\Temp
 * exists beneath it through NetworkSecurity calls. CreateATempFolder reads that path, can first
 * wipe its subfolders with the recursive ClearFolder, and then creates a new GUID-named folder
 * inside it. Most file system errors are swallowed, so callers detect failure by an empty string
 * rather than by an exception.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IxdeNia
{
    internal class Globals
    {
        /// <summary>
        /// Stays null until all three folder levels have been ensured, so a failed build is retried
        /// on the next read.
        /// </summary>
        private static string msEvlavelTempFolderPath = null;
        private static string msAzureHandler = string.Empty;
        private static string msAzureEmailAddress = string.Empty;
        /// <summary>
        /// Nothing in this class sets this back to false once it is true.
        /// </summary>
        private static bool mbIsAzureDatabase = false;

        public Globals()
        {

        }

        /// <summary>
        /// Check if the standalone is running against an Azure Hosted Database.
        /// If so, set the IsAzureDatabase property on our NetworkSecurity object to enable NLog networking.
        /// </summary>
        /// <param name="sAzureEmailAddress">The email address used for login to Azure.</param>
        public static void SetAzureHandler(string sAzureEmailAddress, ref string sAzureHandlerCode)
        {
            // A null or empty address leaves both flags as they were, so an earlier true value is
            // kept.
            if (!string.IsNullOrEmpty(sAzureEmailAddress))
            {
                mbIsAzureDatabase = true;
                GarlaZo.NetworkSecurity.IsAzureDatabase = true;
            }
        }

        /// <summary>
        /// Are we connected to an Azure database.
        /// </summary>
        /// <remarks>Used for Logging</remarks>
        public static bool IsAzureDatabase
        {
            get
            {
                return mbIsAzureDatabase;
            }
        }

        #region Temporary Path Functions

        public static string GetMyRunName()
        {
            string sMyRunName;
            System.Diagnostics.Process oProcess = System.Diagnostics.Process.GetCurrentProcess();
            sMyRunName = oProcess.ProcessName;
            // Cuts the name at the first dot, e.g. "App.Host" becomes "App"; a name with no dot is
            // returned unchanged.
            var iPos = sMyRunName.IndexOf(".");
            if (iPos > -1)
                sMyRunName = sMyRunName.Substring(0, iPos);
            return sMyRunName;
        }

        /// <summary>
        /// Builds LocalApplicationData\Evlavel\&lt;run name&gt;\Temp, creating each level as
        /// needed, or uses the system temp path when LocalApplicationData is unavailable.
        /// </summary>
        public static string EvlavelTempFolderPath
        {
            get
            {
                // ========================================================================================
                //      Get the path to the folder where we have the rights to store temporary files
                // ========================================================================================

                string sTemp = "";
                bool bPathExists;

                // A cached path is returned without checking that the folder still exists on disk.
                if (!string.IsNullOrEmpty(msEvlavelTempFolderPath))
                {
                    // Return value we found earlier in this session
                    return msEvlavelTempFolderPath;
                }
                else
                {
                    // Find a folder to use - we must use a local folder, preferably the "LocalApplicationData" folder.
                    try
                    {
                        sTemp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    }
                    catch (Exception ex)
                    {
                    }
                    // The fallback runs only when LocalApplicationData came back empty, or threw
                    // and left sTemp as "".
                    if (Operators.CompareString(sTemp, "", false) == 0)
                    {
                        try
                        {
                            sTemp = Path.GetTempPath();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    bPathExists = false;
                    if (Operators.CompareString(sTemp, "", false) == 0)
                    {
                        sTemp = ""; // No earlier known Temp folder
                    }
                    else
                    {
                        try
                        {
                            // Drops one trailing backslash, e.g. "C:\Temp\" becomes "C:\Temp",
                            // before the existence check.
                            if (Operators.CompareString(Strings.Right(sTemp, 1), @"\", false) == 0)
                                sTemp = sTemp.Substring(0, sTemp.Length - 1);
                        }
                        catch (Exception ex)
                        {
                        }
                        try
                        {
                            bPathExists = GarlaZo.NetworkSecurity.DirectoryExists(sTemp);
                        }
                        catch (Exception ex)
                        {
                        }
                        // If the base folder is missing, "" is returned and nothing is cached.
                        if (!bPathExists)
                        {
                            sTemp = ""; // No earlier known Temp folder
                        }
                        else
                        {
                            sTemp = Path.Combine(sTemp, "Evlavel");
                            try
                            {
                                if (!GarlaZo.NetworkSecurity.DirectoryExists(sTemp))
                                    GarlaZo.NetworkSecurity.DirectoryCreate(sTemp);
                            }
                            catch (Exception ex)
                            {
                                // A failure at any of the three levels returns "" and leaves the
                                // cache unset.
                                return "";
                            }
                            sTemp = Path.Combine(sTemp, GetMyRunName());
                            try
                            {
                                if (!GarlaZo.NetworkSecurity.DirectoryExists(sTemp))
                                    GarlaZo.NetworkSecurity.DirectoryCreate(sTemp);
                            }
                            catch (Exception ex)
                            {
                                return "";
                            }
                            sTemp = Path.Combine(sTemp, "Temp");
                            try
                            {
                                if (!GarlaZo.NetworkSecurity.DirectoryExists(sTemp))
                                    GarlaZo.NetworkSecurity.DirectoryCreate(sTemp);
                            }
                            catch (Exception ex)
                            {
                                return "";
                            }
                            // Caching happens only here, after Evlavel, the run name folder and
                            // Temp are all known to exist.
                            msEvlavelTempFolderPath = sTemp;
                        }
                    }
                    return sTemp;
                }
            }
        }

        /// <summary>
        /// Deletes the files first, then empties and removes each subfolder, then optionally
        /// removes sPath. A failure on one item is ignored and the rest go on. The existence check
        /// and the enumeration calls are not wrapped, so errors they raise reach the caller.
        /// </summary>
        public static void ClearFolder(string sPath, bool bDeleteFolderItself)
        {
            System.Collections.Generic.IEnumerable<string> oEnumFiles;
            System.Collections.Generic.List<string> oPList;
            System.Collections.Generic.IEnumerable<string> oEnum;
            System.Collections.Generic.List<string> oList;
            int x;

            //  Stop if no such folder
            if (!GarlaZo.NetworkSecurity.DirectoryExists(sPath))
                return;

            // Delete files in this folder
            oEnumFiles = GarlaZo.NetworkSecurity.DirectoryEnumerateFiles(sPath);
            oPList = new System.Collections.Generic.List<string>();
            // Every file path is copied into a list before the first delete, so deleting starts
            // only after all paths are gathered.
            for (x = 0; x < oEnumFiles.Count(); x++)
                oPList.Add(oEnumFiles.ElementAtOrDefault(x));
            for (x = 0; x < oPList.Count; x++)
            {
                try
                {
                    GarlaZo.NetworkSecurity.DeleteFileHard(oPList[x]);
                }
                catch (Exception exFile)
                {
                }
            }

            // Recurse through child folders
            oEnum = GarlaZo.NetworkSecurity.DirectoryEnumerateDirectories(sPath);
            oList = new System.Collections.Generic.List<string>();
            for (x = 0; x < oEnum.Count(); x++)
                oList.Add(oEnum.ElementAtOrDefault(x));
            for (x = 0; x < oList.Count; x++)
            {
                try
                {
                    // Child folders are passed true, so each one is removed after it has been
                    // emptied, whatever the caller passed for sPath.
                    ClearFolder(oList[x], true);
                }
                catch (Exception exFolder)
                {
                }
            }

            // Now we're clear, delete the Folder if necessary
            try
            {
                // A recursive delete also removes anything the steps above failed to delete.
                if (bDeleteFolderItself)
                    GarlaZo.NetworkSecurity.DirectoryDelete(sPath, true);
            }
            catch (Exception exDir)
            {
            }
        }

        /// <summary>
        /// Returns a new uniquely named folder under EvlavelTempFolderPath, or "" if it cannot be
        /// created.
        /// </summary>
        public static string CreateATempFolder(bool bClear)
        {
            // ================================================================================
            //     New Temp Folder for this session - to which we have access permissions
            // ================================================================================

            string sTempControlFolder;
            string sNewFolderPath;

            // --------------- First delete all previous sessions' temporary folders ------------

            sTempControlFolder = EvlavelTempFolderPath;
            // Removes every existing subfolder of the control folder, including ones this session
            // did not create. Files that sit directly in the control folder are left in place.
            if (bClear)
            {
                try
                {
                    // An exception from listing, e.g. when the control path is "", is caught by
                    // the outer handler, and clearing is then skipped.
                    var arrFolders = GarlaZo.NetworkSecurity.DirectoryGetDirectories(sTempControlFolder);
                    var folderCount = arrFolders.Count();
                    for (int index = 0; index < folderCount; index++)
                    {
                        var sFolder = arrFolders[index];
                        try
                        {
                            ClearFolder(sFolder.ToString(), true);
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }

            // ------------------------------------- Create New ----------------------------------
            if (string.IsNullOrEmpty(sTempControlFolder))
                return "";
            // The separator is added by hand because the cached path has no trailing backslash.
            // With the hyphens removed, the GUID gives a 32-character hex name, e.g.
            // ...\Temp\3f2b9c... .
            sNewFolderPath = sTempControlFolder + @"\" + Guid.NewGuid().ToString().Replace("-", "");
            try
            {
                GarlaZo.NetworkSecurity.DirectoryCreate(sNewFolderPath);
            }
            catch (Exception ex)
            {
                // Returns "" on failure, the same convention as EvlavelTempFolderPath, so callers
                // must test for an empty result.
                return "";
            }

            return sNewFolderPath;
        }

        #endregion
    }
}
