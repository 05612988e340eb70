/// <summary>
/// Validates a path string. It throws ArgumentNullException on null or empty input, swaps one
/// decoded substring for another, and URL-unescapes the result. It then throws
/// FileNotFoundException unless the result has no invalid path characters and equals its own full
/// local path, ignoring trailing separators.
/// </summary>
internal static class PathSanitizer
{
    public static string SanitizePath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            throw new System.ArgumentNullException();
        }
        path = path.Replace(StringDecoder2.GetString(1580665414), StringDecoder2.GetString(1580323313));
        path = System.Uri.UnescapeDataString(path);
        char[] separators = new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
        if (string.IsNullOrEmpty(path) || path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) > -1 || System.IO.Path.GetFullPath(new System.Uri(path).LocalPath).TrimEnd(separators) != path.TrimEnd(separators))
        {
            throw new System.IO.FileNotFoundException(StringDecoder2.GetString(1580323211));
        }
        return path;
    }
}
