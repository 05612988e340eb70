/*
 * Validates and cleans file names and paths, and picks an existing file from several candidates.
 * Both validators reject blank input, invalid characters, over-long text and any name whose part
 * before the first dot is in EmptyFileNames. IsValidPath checks each directory and hands the last
 * component to IsValidFileName. SanitizeFileName removes characters instead of rejecting the name.
 * IsWithinDirectory tests whether a path lies under a root folder.
 */
using System.Collections.Generic;

#pragma warning disable CS1591

internal static class PathChecks
{
    #region Empty File Names.

    /// <summary>
    /// Names refused when they are the text before the first dot of a file or directory name,
    /// compared ignoring case.
    /// </summary>
    private static readonly string[] EmptyFileNames = {
        StringResolver.Resolve(-1069201954), StringResolver.Resolve(-1069201964), StringResolver.Resolve(-1069201950), StringResolver.Resolve(-1069201928),
        StringResolver.Resolve(-1069201930), StringResolver.Resolve(-1069202045), StringResolver.Resolve(-1069202024), StringResolver.Resolve(-1069202027),
        StringResolver.Resolve(-1069202014), StringResolver.Resolve(-1069201985), StringResolver.Resolve(-1069201996), StringResolver.Resolve(-1069202111),
        StringResolver.Resolve(-1069202082), StringResolver.Resolve(-1069202069), StringResolver.Resolve(-1069202080), StringResolver.Resolve(-1069202051),
        StringResolver.Resolve(-1069202166), StringResolver.Resolve(-1069202169), StringResolver.Resolve(-1069202148), StringResolver.Resolve(-1069202135),
        StringResolver.Resolve(-1069202138), StringResolver.Resolve(-1069202125)};

    #endregion

    /// <summary>
    /// Checks run in this order: blank input, invalid file-name characters plus colon, backslash
    /// and pipe, more than 255 characters, a resolved suffix matched ignoring case, and finally a
    /// listed name.
    /// </summary>
    internal static bool IsValidFileName(string fileName)
    {
        if (StringHelpers.IsBlank(fileName))
        {
            return false;
        }

        if (fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || fileName.IndexOfAny(new[] { ':', '\\', '|' }) >= 0)
        {
            return false;
        }

        if (fileName.Length > 255)
        {
            return false;
        }

        if (fileName.EndsWith(StringResolver.Resolve(-1069069169), System.StringComparison.InvariantCultureIgnoreCase))
        {
            return false;
        }

        // Only the first non-empty dot segment counts, after trimming, so a leading dot is
        // skipped: '.abc.txt' is checked as 'abc'.
        var name = fileName.Trim().Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries)[0].Trim();
        if (IsInCollection(EmptyFileNames, name))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Rejects null or empty input, invalid path characters and lengths of 260 or more. It then
    /// splits on both slash kinds and drops empty pieces, so 'a//b' gives two components.
    /// </summary>
    internal static bool IsValidPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }

        if (path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
        {
            return false;
        }

        if (path.Length >= 260)
        {
            return false;
        }

        var components = path.Split(new[] { '/', '\\' }, System.StringSplitOptions.RemoveEmptyEntries);
        // Every component except the last must be under 248 characters, contain a non-dot segment
        // and carry no listed name before its first dot.
        for (var i = 0; i < components.Length - 1; i++)
        {
            var directory = components[i];
            if (i < components.Length - 1)
            {
                if (directory.Length >= 248)
                {
                    return false;
                }
            }

            if (string.IsNullOrEmpty(directory))
            {
                return false;
            }

            string[] subItems = directory.Trim().Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (subItems.Length == 0)
            {
                return false;
            }

            var name = subItems[0];
            if (IsInCollection(EmptyFileNames, name.Trim()))
            {
                return false;
            }
        }

        // A path made only of separators leaves no components and is rejected.
        return components.Length > 0 && IsValidFileName(components[components.Length - 1]);
    }

    /// <summary>
    /// Returns a cleaned name or null. Invalid characters are dropped, not replaced, and the result
    /// is trimmed, so ' a/b ' becomes 'ab'.
    /// </summary>
    internal static string SanitizeFileName(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return null;
        }

        var stringBuilder = new System.Text.StringBuilder(fileName.Length);
        foreach (char c in fileName)
        {
            if (IsInCollection(System.IO.Path.GetInvalidFileNameChars(), c))
            {
                continue;
            }

            stringBuilder.Append(c);
        }

        var result = stringBuilder.ToString().Trim();
        if (string.IsNullOrEmpty(result))
        {
            return null;
        }

        var parts = result.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return null;
        }

        var fileNameWithoutExtension = parts[0];
        // A listed first segment is kept only when there are three or more segments; that segment
        // and the resolved string after it are then trimmed from the front. With fewer segments
        // the method returns null.
        if (IsInCollection(EmptyFileNames, fileNameWithoutExtension))
        {
            if (parts.Length < 3)
            {
                return null;
            }

            result = StringHelpers.TrimPrefix(result, fileNameWithoutExtension + StringResolver.Resolve(-1069082034), System.StringComparison.OrdinalIgnoreCase);
        }

        return result;
    }

    /// <summary>
    /// The path must be strictly longer than the root and start with it, ignoring case. It then
    /// passes only if the normalized path has a directory separator at index rootLength - 1 or
    /// rootLength. So for a 7-character root, 'root + separator + name' passes and 'root + letters'
    /// fails.
    /// </summary>
    internal static bool IsWithinDirectory(string rootFolder, string path)
    {
        int rootNameLength = rootFolder.Length;
        int pathNameLength = path.Length;
        if (rootNameLength >= pathNameLength)
        {
            return false;
        }

        if (string.Compare(rootFolder, path.Substring(0, rootNameLength), System.StringComparison.OrdinalIgnoreCase) != 0)
        {
            return false;
        }

        NormalizeDirectorySeparators(rootFolder);
        string normalizedPath = NormalizeDirectorySeparators(path);

        return normalizedPath[rootNameLength - 1] == System.IO.Path.DirectorySeparatorChar ||
               (pathNameLength > rootNameLength && normalizedPath[rootNameLength] == System.IO.Path.DirectorySeparatorChar);
    }

    private static bool IsInCollection(IEnumerable<string> collection, string value)
    {
        foreach (var s in collection)
        {
            if (s.Equals(value, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsInCollection(IEnumerable<char> collection, char value)
    {
        foreach (var c in collection)
        {
            if (c.CompareTo(value) == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Maps each span that FindAllOccurrences reports for two resolved strings to the platform
    /// separator and passes the map to ReplaceRanges. Blank input, or input with no such span, is
    /// returned as is.
    /// </summary>
    internal static string NormalizeDirectorySeparators(string path)
    {
        if (StringHelpers.IsBlank(path))
        {
            return path;
        }

        List<TextSpan> parts = StringHelpers.FindAllOccurrences(path, System.StringComparison.Ordinal, new[] { StringResolver.Resolve(-1069048460), StringResolver.Resolve(-1069101578) });
        if (CollectionHelpers.IsEmpty(parts))
        {
            return path;
        }

        var directoryMapping = new Dictionary<TextSpan, string>(parts.Count);
        var directorySeparator = System.IO.Path.DirectorySeparatorChar.ToString();
        foreach (var part in parts)
        {
            directoryMapping.Add(part, directorySeparator);
        }

        return StringHelpers.ReplaceRanges(path, directoryMapping);
    }

    /// <summary>
    /// Tries the four candidates in argument order and returns a FileInfo for the first that passes
    /// IsValidPath and exists on disk. A null candidate fails IsValidPath and is skipped, and the
    /// method returns null when none qualifies.
    /// </summary>
    internal static System.IO.FileInfo FirstExistingFile(string originalName, string sanitizedName, string originalFileExtension, string bestMatchFileExtension)
    {
        if (IsValidPath(originalName) && System.IO.File.Exists(originalName))
        {
            return new System.IO.FileInfo(originalName);
        }
        if (IsValidPath(sanitizedName) && System.IO.File.Exists(sanitizedName))
        {
            return new System.IO.FileInfo(sanitizedName);
        }
        if (IsValidPath(originalFileExtension) && System.IO.File.Exists(originalFileExtension))
        {
            return new System.IO.FileInfo(originalFileExtension);
        }
        if (IsValidPath(bestMatchFileExtension) && System.IO.File.Exists(bestMatchFileExtension))
        {
            return new System.IO.FileInfo(bestMatchFileExtension);
        }

        return null;
    }
}
#pragma warning restore CS1591
