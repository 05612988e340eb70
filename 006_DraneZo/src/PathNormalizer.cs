using System;
using System.IO;

internal static class PathNormalizer
{
    public static string NormalizePath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            // Null and empty paths are both rejected.
            throw new ArgumentNullException();
        }
        
        path = path.Replace(StringDecoder2.GetString(1580665414), StringDecoder2.GetString(1580323313));
        // Replaces characters before unescaping; the Uri constructor then needs an absolute URI or
        // it throws.
        path = Uri.UnescapeDataString(path);
        string fullPath = Path.GetFullPath(new Uri(path).LocalPath).TrimEnd(new char[] {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
        if (!fullPath.Equals(path) && Array.IndexOf(path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), "..") > -1)
        {
            throw new FileNotFoundException(StringDecoder2.GetString(1580323211));
        }
        
        // The input after replacement and unescaping is returned, not the resolved full path.
        return path;
    }
}
