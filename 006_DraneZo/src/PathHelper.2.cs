/*
 * Turns backslashes into forward slashes and unescapes the path. It then accepts the path only if
 * it equals its own resolved full local path, and throws otherwise.
 */
using System;
using System.IO;

internal static class PathHelper
{
	public static string NormalizePath(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			throw new ArgumentNullException();
		}
		path = path.Replace('\\', '/');
		path = Uri.UnescapeDataString(path);
		// new Uri needs an absolute path, so a relative input throws UriFormatException before the
		// comparison is reached.
		if (!Path.GetFullPath(new Uri(path).LocalPath).TrimEnd(new char[]
		{
			Path.DirectorySeparatorChar,
			Path.AltDirectorySeparatorChar
		}).Replace('\\', '/').Equals(path) || string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) > -1)
		{
			throw new FileNotFoundException("Invalid path for attached file.");
		}
		return path;
	}
}
