/*
 * Holds ordinal, case-insensitive string comparisons and a decoder for text with escaped bytes.
 * DecodeEscapedText can take a charset out of the text itself, then turns runs of hex escapes into
 * characters of that charset. After that it decodes Base64 sections as UTF-8 and applies one last
 * replacement. AppendDecodedRun carries the copy position from one run to the next.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal static class StringHelpers
{
    public static bool EqualsIgnoreCase(string first, string second)
    {
        // The static string.Equals accepts nulls: two nulls are equal, and null never equals a
        // string.
        return string.Equals(first, second, System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns at the first match; an empty array gives false.
    /// </summary>
    public static bool EqualsAnyIgnoreCase(string[] values, string value)
    {
        foreach (string item in values)
        {
            if (EqualsIgnoreCase(item, value))
            {
                return true;
            }
        }

        return false;
    }

    public static bool StartsWithIgnoreCase(string text, string prefix)
    {
        return text.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase);
    }

    public static string DecodeEscapedText(string text, string charset)
    {
        if (string.IsNullOrEmpty(charset))
        {
            System.Text.RegularExpressions.Regex charsetRegex = new System.Text.RegularExpressions.Regex(StringTable.GetTagName(-510286919), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Every match overwrites charset, so the last one wins, and each match is removed from
            // the text.
            foreach (System.Text.RegularExpressions.Match match in charsetRegex.Matches(text))
            {
                charset = match.Groups[0].Value.Replace(StringTable.GetTagName(-510286968), string.Empty).Replace(StringTable.GetTagName(-510286953), string.Empty);
                text = text.Replace(match.Groups[0].Value, string.Empty).Replace(StringTable.GetTagName(-510286947), string.Empty);
            }
        }

        System.Text.Encoding encoding = System.Text.Encoding.ASCII;
        // An unknown charset name makes GetEncoding throw, and ASCII is used instead.
        if (!string.IsNullOrEmpty(charset))
        {
            try
            {
                encoding = System.Text.Encoding.GetEncoding(charset);
            }
            catch
            {
                encoding = System.Text.Encoding.ASCII;
            }
        }

        System.Text.RegularExpressions.Regex hexRegex = new System.Text.RegularExpressions.Regex(StringTable.GetTagName(-510287004), System.Text.RegularExpressions.RegexOptions.Multiline);
        System.Text.RegularExpressions.MatchCollection hexMatches = hexRegex.Matches(text);
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        System.Collections.Generic.List<byte> runBytes = new System.Collections.Generic.List<byte>();
        // position marks how much of the text has been copied into result, and runStart and runEnd
        // bound the pending run of escapes.
        int position = 0;
        int runStart = 0;
        int runEnd = 0;
        foreach (System.Text.RegularExpressions.Match match in hexMatches)
        {
            try
            {
                // Adjacent escapes form one run whose bytes are decoded together, each parsed from
                // the match minus its first character. A malformed escape is left in the text.
                byte value = byte.Parse(match.Groups[0].Value.Substring(1), System.Globalization.NumberStyles.AllowHexSpecifier);
                // Example: escapes at index 4 and index 7, each three characters long, leave
                // runEnd at 7 after the first one. The second therefore joins the run, which then
                // spans 4 to 10. An escape at index 12 would flush that run first.
                if (runBytes.Count > 0 && match.Index != runEnd)
                {
                    position = AppendDecodedRun(result, text, position, runStart, runEnd, runBytes, encoding);
                }

                if (runBytes.Count == 0)
                {
                    runStart = match.Index;
                }

                runBytes.Add(value);
                runEnd = match.Index + match.Length;
            }
            catch
            {
                // After a failed parse the pending run is flushed, and the malformed escape is
                // later copied along with the surrounding text.
                position = AppendDecodedRun(result, text, position, runStart, runEnd, runBytes, encoding);
            }
        }

        // The last run is flushed, then the text after it is copied unchanged.
        position = AppendDecodedRun(result, text, position, runStart, runEnd, runBytes, encoding);
        result.Append(text, position, text.Length - position);

        System.Text.RegularExpressions.Regex base64Regex = new System.Text.RegularExpressions.Regex(StringTable.GetTagName(-510286983), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // Matches are taken from a snapshot of the result, and Replace swaps every occurrence of
        // each match. Invalid Base64 makes FromBase64String throw a FormatException out of this
        // method.
        foreach (System.Text.RegularExpressions.Match match in base64Regex.Matches(result.ToString()))
        {
            byte[] bytes = System.Convert.FromBase64String(match.Groups[0].Value.Replace(StringTable.GetTagName(-510287022), string.Empty).Replace(StringTable.GetTagName(-510287070), string.Empty).Replace(StringTable.GetTagName(-510287054), string.Empty));
            string decoded = System.Text.Encoding.UTF8.GetString(bytes);
            result.Replace(match.Groups[0].Value, decoded);
        }

        result.Replace(StringTable.GetTagName(-510287046), StringTable.GetTagName(-510287104));
        return result.ToString();
    }

    /// <summary>
    /// Copies text from position up to runStart, then appends the run decoded with the encoding,
    /// clears the bytes and returns runEnd as the new position; with no bytes it changes nothing.
    /// Example: position 0 and a run from 4 to 10 append text[0..4) and the decoded run, then
    /// return 10.
    /// </summary>
    private static int AppendDecodedRun(System.Text.StringBuilder result, string text, int position, int runStart, int runEnd, System.Collections.Generic.List<byte> runBytes, System.Text.Encoding encoding)
    {
        if (runBytes.Count == 0)
        {
            return position;
        }

        result.Append(text, position, runStart - position);
        result.Append(encoding.GetString(runBytes.ToArray()));
        runBytes.Clear();
        return runEnd;
    }
}
