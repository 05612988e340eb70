/*
 * Parses a reference string for a page number using a case-insensitive pattern. On a match, the
 * base path is the text before the last marker that wraps that number, and the presence of a
 * further marker text is recorded. Without a match, the base path is the whole string and the page
 * number is 0.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class PageReference
{
    private readonly string source;
    private readonly string basePath;
    private readonly int pageNumber;
    /// <summary>
    /// Starts as true and is recomputed only after a successful parse, so strings that do not match
    /// report true.
    /// </summary>
    private readonly bool hasMarker = true;
    internal PageReference(string value)
    {
        StreamCopier.ValidateArgument(value, StringTable5.Lookup(-845000194));
        source = value;
        basePath = source;
        pageNumber = 0;
        Match match = Regex.Match(source, pattern, RegexOptions.IgnoreCase);
        // A failed TryParse leaves pageNumber at 0 and skips the path and marker handling.
        if (match.Success && int.TryParse(match.Groups[StringTable5.Lookup(-844727039)].Captures[0].Value, out pageNumber))
        {
            int markerIndex = source.LastIndexOf(StringTable5.Lookup(-844752421) + match.Groups[StringTable5.Lookup(-844727039)].Captures[0].Value + StringTable5.Lookup(-844753667), StringComparison.OrdinalIgnoreCase);
            if (markerIndex >= 0)
            {
                // Cuts off the marker and the one character before it; Math.Max keeps the length
                // at 0 when the marker starts the string.
                basePath = source.Substring(0, Math.Max(0, markerIndex - 1));
            }
            hasMarker = source.ToLowerInvariant().Contains(StringTable5.Lookup(-845048258));
        }
    }
    private static string pattern = StringTable5.Lookup(-845048127);
    internal string GetBasePath()
    {
        return basePath;
    }
    internal int GetPageNumber()
    {
        return pageNumber;
    }
    internal string GetSource()
    {
        return source;
    }
    internal bool HasMarker()
    {
        return hasMarker;
    }
}
