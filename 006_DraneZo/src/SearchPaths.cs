/*
 * Returns the font folders to search on the current platform. Windows and Linux get their fixed
 * folder lists filtered to the directories that exist at call time, in list order. macOS gets two
 * paths from CultureHelper without that check, and any other platform throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;

static class SearchPaths
{
    private static readonly string[] unixFolders = new string[5]
    {
        "/usr/share/fonts", "/usr/share/AdobeFonts", "/usr/local/share/fonts", "~/.fonts/", "~/Library/Fonts/"
    };
    /// <summary>
    /// Environment variables are expanded once, when the type initializes; an unset variable is
    /// left in the path as written.
    /// </summary>
    private static readonly string[] windowsFolders = new string[4] { Environment.ExpandEnvironmentVariables("%windir%\\fonts"), Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%\\Microsoft\\Windows\\Fonts"), "~/Library/Fonts/", "/Library/Fonts" };
    public static string[] GetSearchPaths()
    {
        switch (CultureHelper.GetPlatform())
        {
        case ParseFlag.MacOS:
            return new string[2]
            {
                CultureHelper.GetAppDataPath(),
                CultureHelper.GetExpandedPath()
            };
        case ParseFlag.Windows:
            return FilterExisting(windowsFolders);
        case ParseFlag.Linux:
            return FilterExisting(unixFolders);
        default:
            throw new InvalidOperationException("Failed to get the plattform version.");
        }
    }
    /// <summary>
    /// Returns an empty array when none of the folders exist.
    /// </summary>
    private static string[] FilterExisting(string[] folders)
    {
        List<string> list = new List<string>();
        string[] array = folders;
        foreach (string text in array)
        {
            if (Directory.Exists(text))
            {
                list.Add(text);
            }
        }
        return list.ToArray();
    }
}
