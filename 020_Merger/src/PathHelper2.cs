/*
 * Resolves a file name to a full path by expanding it as given, then trying the execution
 * directory and the application base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PathHelper2
{   

    public static string GetDefaultFilePath()
    {
        return Path.Combine(ExecutionPaths.Instance().GetDirectory(), ExecutionPaths.Instance().GetDocsUrl());
    }

    /// <summary>
    /// Returns a one-entry dictionary. The key is false when Path.GetFullPath returns the input
    /// unchanged, and true when it changes the input or throws, with an empty path on failure;
    /// "a.pdf" expands to a longer string, so its key is true.
    /// </summary>
    internal static Dictionary<bool, string> TryGetFullPath(string t)
    {
        Dictionary<bool, string> result = new Dictionary<bool, string>();
        try
        {
            var fullPath = Path.GetFullPath(t);
            if (fullPath == t)
            {
                result.Add(false, fullPath);
            }else
            {
                result.Add(true, fullPath);
            }
        }
        catch
        {
            result.Add(true, string.Empty);
        }
        return result;
    }

    public static string ResolveFilePath(string fileName)
    {
        string result;
        bool appendPath = true;
        result = string.Empty;
        foreach(var entry in TryGetFullPath(fileName))
        {
            appendPath = entry.Key;
            result = entry.Value;
        }
        
        // Probing runs only when the input was not already full and the expanded path is empty or
        // names no existing file. The first candidate that exists wins; otherwise the expanded
        // result is returned even if no file is there.
        if (appendPath && (string.IsNullOrEmpty(result) || !File.Exists(result)))
        {
            try
            {
                string tempLocation = Path.Combine(ExecutionPaths.Instance().GetDirectory(), fileName);
                if (File.Exists(tempLocation))
                {
                    return Path.GetFullPath(tempLocation);
                }

                tempLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
                if (File.Exists(tempLocation))
                {
                    return Path.GetFullPath(tempLocation);
                }
            }
            catch (Exception ex)
            {
                throw new FileNotFoundException(string.Format(ResourceStrings.GetString(-1934673140), fileName), ex);
            }
        }
        return result;
    }
}
