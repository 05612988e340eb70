/*
 * Rewrites a path string: one looked-up substring is replaced by another, and percent-escapes are
 * then decoded. Null or empty input throws ArgumentNullException.
 */
using System;
using System.IO;

internal static class PathNormalizer
{
    public static string NormalizePath(string src)
    {
        if (string.IsNullOrEmpty(src))
        {
            throw new ArgumentNullException();
        }
        src = src.Replace(StringTable5.Lookup(-844715376), StringTable5.Lookup(-845124656));
        // Decoding runs after the replacement, so an escape such as "%20" becomes a space only at
        // this step.
        src = Uri.UnescapeDataString(src);
        // Uri's constructor throws UriFormatException for strings it cannot parse as an absolute
        // URI, such as a bare relative path.
        if (!Path.GetFullPath(new Uri(src).LocalPath).TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }).Equals(src))
        {
            if (string.IsNullOrEmpty(src) && src.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
            {
                throw new FileNotFoundException(StringTable5.Lookup(-845124634));
            }
        }
        return src;
    }
}
