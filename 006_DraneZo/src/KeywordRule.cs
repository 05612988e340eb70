/*
 * Accepts a line only when its trimmed text equals one of four fixed words, with case significant,
 * and registers itself in the parser table under each of those words. Parse hands on the text that
 * follows the matched word.
 */
using System.Collections.Generic;

internal sealed class KeywordRule : LocalizedParser
{
    private static readonly string[] _wordForFind = new string[4]
    {
        StringDecoder2.GetString(1579452021),
        StringDecoder2.GetString(1579451911),
        StringDecoder2.GetString(1579451920),
        StringDecoder2.GetString(1579451964)
    };

    public override bool CanParse(string line)
    {
        return FindParameterWordInLine(line) != null;
    }

    public override ParseResult Parse(string line)
    {
        // Call only after CanParse accepted the line; otherwise result is null.
        string result = FindParameterWordInLine(line);
        // For a matched line only whitespace is left to pass on.
        __n323eae652a9aad5cdad4f7da(line.TrimStart().Substring(result.Length).Trim());
        return null;
    }

    private static string FindParameterWordInLine(string line)
    {
        string[] wordForFind = _wordForFind;
        foreach (string text in wordForFind)
        {
            // The comparison is ordinal and case-sensitive after trimming, so any extra text on
            // the line prevents a match.
            if (line.Trim().Equals(text))
            {
                return text;
            }
        }

        return null;
    }

    internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> parsers)
    {
        string[] wordForFind = _wordForFind;
        foreach (string key in wordForFind)
        {
            // Dictionary.Add throws if another parser already registered the same word.
            parsers.Add(key, this);
        }
    }
}
