/*
 * Scans text for sections that start with //idap and registers each one in a locale dictionary. A
 * section becomes either a named URL entry or an existing directory. Fields are cut out with
 * Between, which falls back to the string's start or end when a marker is missing.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

internal sealed class ReferenceListParser
{
    /// <summary>
    /// Read once, when the class is first used; it is the base for relative paths when no file path
    /// is given.
    /// </summary>
    static string applicationPath = (EnvironmentReader.GetApplicationPhysicalPath());
    internal static void LoadReferences(string str, string flPath, LocaleDictionary madLst)
    {

        // Each match runs from one //idap, ignoring case, up to the next one or to the end of the
        // text; (?s) lets a match span lines.
        string[] parts = FindMatches(str, "(?s)//idap.*?(?=//idap|\\z)");
        string str1;
        string abs, path, str4;
        foreach (string part in parts)
        {
            str1 = Between(part, "href=\"", "\"/>");
            str1 = Between(str1, "\"/>", "\"/>").Trim();

            str4 = Between(part, "URL=", "\"/>");

            if (str4.IndexOf("url:") > -1)
            {
                str4 = Between(str4, "url:", "\"/>");
                madLst.AddEntry(str1, str4);
            }
            else
            {
                str4 = Between(str4, "src=\"file:///", "\"/>");
                abs = System.IO.Path.GetDirectoryName(str4);
                // A directory without a colon is taken as relative. It is combined with the
                // directory of flPath, or with the application path when flPath is empty, after
                // :::\ and ..\ are removed, and a trailing backslash is added.
                if (abs.IndexOf(':') < 0)
                {
                    path = applicationPath;
                    if (!String.IsNullOrEmpty(flPath))
                        path = System.IO.Path.GetDirectoryName(flPath);
                    if (path != null)
                        abs = System.IO.Path.Combine(path, abs.Replace(":::\\", String.Empty).Replace("..\\", String.Empty)) + "\\";
                }
                // Only directories that exist are recorded.
                if (System.IO.Directory.Exists(abs))
                    madLst.SetKey(abs);
            }
        }
    }

    /// <summary>
    /// This function will return all matched regular expression sub-strings
    /// </summary>
    /// <param name="str">the origianl string</param>
    /// <param name="pattern">regular expression search pattern</param>
    /// <returns></returns>
    private static string[] FindMatches(string str, string pattern)
    {
        //get group matches
        ArrayList text = new System.Collections.ArrayList();
        MatchCollection parts = Regex.Matches(str, pattern, RegexOptions.IgnoreCase);
        foreach (Match part in parts)
        {
            if (!(String.IsNullOrEmpty(part.Value)))
                text.Add(part.Value);
        }
        string[] txt = new string[text.Count];
        text.CopyTo(txt);
        return txt;
    }

    /// <summary>
    /// This function will return the text between two marker strings
    /// </summary>
    /// <param name="srcStr">Original string</param>
    /// <param name="firstPattern">The first marker string</param>
    /// <param name="secondPattern">The second marker string</param>
    /// <returns></returns>
    private static string Between(string srcStr, string firstPattern, string secondPattern)
    {

        // Example: for "k=v;" with the markers "k=" and ";", the result is "v".
        int str1 = srcStr.IndexOf(firstPattern);
        str1 = (str1 == -1) ? 0 : str1 + firstPattern.Length;
        int str2 = srcStr.IndexOf(secondPattern, str1);
        if (str2 == -1)
            str2 = srcStr.Length;
        int str3 = str2 - str1;
        return srcStr.Substring(str1, str3);
    }
}
