using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo.Text;

/// <summary>
/// Content filter.
/// </summary>
internal static class ContentFilter
{
    private static readonly Regex tagPattern;

    static ContentFilter()
    {
        tagPattern = RegexManager.CreateRegex(Regex.Escape(StringDecoder2.GetString(1581035910)), RegexOptions.Compiled);
    }

    /// <summary>
    /// Checks the file name.
    /// </summary>
    /// <param name="fileName">File name.</param>
    internal static bool IsAllowedFile(string fileName)
    {
        // A null name is allowed; only one extension is rejected, compared without regard to case.
        if (fileName == null)
        {
            return true;
        }

        if (Path.GetExtension(fileName).Equals(StringDecoder2.GetString(1581035612), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks the beginning of the stream content.
    /// </summary>
    /// <param name="stream">Source stream.</param>
    internal static bool IsAllowedStream(Stream stream)
    {
        // A null stream is allowed; otherwise only the first 1000 bytes are checked.
        if (stream == null)
        {
            return true;
        }

        if (FindTag(stream, tagPattern, 1000, true))
        {
            return false;
        }

        return true;
    }

    private static bool FindTag(Stream stream, Regex regexp, int symbol_count, bool ignoreSavedSpace)
    {
        // Reads at most symbol_count bytes, and a single Read may return fewer; reading Length
        // assumes the stream is seekable.
        int count = (int)Math.Min((long)symbol_count, stream.Length);
        byte[] data = new byte[count];
        stream.Read(data, 0, count);

        // A multi-byte UTF-8 character cut at the end of the buffer decodes to a replacement
        // character.
        string str = Encoding.UTF8.GetString(data);
        if (ignoreSavedSpace)
        {
            str = RegexManager.ReplaceMatches(str, StringDecoder2.GetString(1580694027), string.Empty, RegexOptions.Compiled);
        }

        // Rewinds to 0 rather than to the starting position, so callers see the stream from the
        // beginning.
        stream.Position = 0;
        return regexp.IsMatch(str);
    }
}
