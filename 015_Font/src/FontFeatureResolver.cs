/*
 * Chooses an OpenType feature tag for a font by working out which script a string belongs to and
 * then trying that script's candidate tags against the font's GSUB or GPOS feature index. Script
 * detection looks at the font first: the bits set in its OS/2 Unicode ranges give candidate
 * scripts, and the first one whose range covers the whole string is taken. If none fits, the
 * string is classified by the range of its first character. Characters in the cvf range count as
 * belonging to every script. Tag strings come from StringDecoder and are compared as they are.
 */
using System.Collections.Generic;
using Aspose.Font.Ttf;

internal static class FontFeatureResolver
{
    /// <summary>
    /// Same lookup as ResolveFeatureForCharset, with the detected script thrown away.
    /// </summary>
    public static string ResolveFeature(TtfFont ttfFont, CMapTable feature, string languageTag)
    {
        ContentMode script;
        return ResolveFeatureForCharset(ttfFont, feature, languageTag, out script);
    }

    public static string ResolveFeatureForCharset(TtfFont ttfFont, CMapTable feature, string languageTag, out ContentMode script)
    {
        // An Unknown result, which includes a font with no OS/2 table, falls through to the same
        // single tag that the default branch uses.
        script = DetectCharset(ttfFont, languageTag);
        if (script == ContentMode.Unknown)
            return GetTagForFeature(ttfFont, feature, StringDecoder.GetString(1905189996));
        switch (script)
        {
            case ContentMode.BasicLatin:
            case ContentMode.Latin1Supplement:
            case ContentMode.LatinExtendedA:
            case ContentMode.LatinExtendedB:
                return GetTagForFeature(ttfFont, feature, StringDecoder.GetString(1905190011));
            case ContentMode.Devanagari:
                // Candidates are tried in the order given, so the first tag the font supports
                // wins, and null is returned when neither is present.
                return GetTagForFeature(ttfFont, feature, StringDecoder.GetString(1905190022), StringDecoder.GetString(1905190029));
            case ContentMode.Telugu:
                return GetTagForFeature(ttfFont, feature, StringDecoder.GetString(1905190040), StringDecoder.GetString(1905190055));
            case ContentMode.Thai:
                return GetTagForFeature(ttfFont, feature, StringDecoder.GetString(1905190066));
            case ContentMode.Lao:
                return GetTagForFeature(ttfFont, feature, StringDecoder.GetString(1905190073));
            default:
                return GetTagForFeature(ttfFont, feature, StringDecoder.GetString(1905189996));
        }
    }

    /// <summary>
    /// GSUB is looked up through nkt and GPOS through nkr. Any other feature value, or a missing
    /// table, leaves lookupList null and gives false.
    /// </summary>
    private static bool IsFeatureSupported(TtfFont ttfFont, CMapTable feature, string tag)
    {
        FeatureEntry lookupList = null;
        if (feature == CMapTable.GSUB)
        {
            if (ttfFont.TtfTables.nkt() != null)
                lookupList = ttfFont.TtfTables.nkt().GetFeatureIndex()[tag];
        }
        else if (feature == CMapTable.GPOS)
        {
            if (ttfFont.TtfTables.nkr() != null)
                lookupList = ttfFont.TtfTables.nkr().GetFeatureIndex()[tag];
        }
        return lookupList != null;
    }

    /// <summary>
    /// Returns the first supported tag, or null when no tag matches or none are passed.
    /// </summary>
    private static string GetTagForFeature(TtfFont ttfFont, CMapTable feature, params string[] tags)
    {
        foreach (var tag in tags)
        {
            if (IsFeatureSupported(ttfFont, feature, tag))
                return tag;
        }
        return null;
    }

    /// <summary>
    ///     Get script type for specified text.
    /// </summary>
    /// <param name="ttfFont">Font whose Unicode ranges are checked first.</param>
    /// <param name="text">Text to analyze.</param>
    /// <returns>Script type for this text.</returns>
    public static ContentMode DetectCharset(TtfFont ttfFont, string text)
    {
        // Without an OS/2 table the text is not examined at all.
        if (ttfFont.TtfTables.Os2Table == null)
            return ContentMode.Unknown;

        var knownScripts = new List<ContentMode>();
        // Enum value i is used as a bit number in the four 32-bit ULUnicodeRange words: index is i
        // / 32 and the bit is i - index * 32. For example, i = 70 tests bit 6 of word 2.
        for (var i = 0; i < (int) ContentMode.Unknown; i++)
        {
            int index;
            if (i < 32)
            {
                index = 0;
            }
            else if (i < 64)
            {
                index = 1;
            }
            else if (i < 96)
            {
                index = 2;
            }
            else
            {
                index = 3;
            }
            if (ComparisonHelpers.IsBitSet(ttfFont.TtfTables.Os2Table.ULUnicodeRange[index], (ushort) (i - index*32)))
                knownScripts.Add((ContentMode) (byte) i);
        }

        var detectedScript = ContentMode.Unknown;
        if (knownScripts.Count > 0)
        {
            // Candidates are in ascending bit order, so the lowest-numbered script whose range
            // covers the whole text is chosen.
            foreach (var knownScript in knownScripts)
            {
                if (TextScriptEquals(text, knownScript))
                {
                    detectedScript = knownScript;
                    break;
                }
            }
        }

        if (detectedScript != ContentMode.Unknown)
            return detectedScript;

        return DetectScript(text);
    }

    public static ContentMode GetCharsetOfName(string languageTag)
    {
        return DetectScript(languageTag);
    }

    /// <summary>
    /// Each character is mapped to the cvd of its range. The SortedDictionary removes duplicates
    /// and orders them by enum value; its int values are never read. Empty text gives an empty
    /// array.
    /// </summary>
    public static ContentMode[] GetCharsetsOfText(string text)
    {
        var scriptsDictionary = new SortedDictionary<ContentMode, int>();
        foreach (char symbol in text)
        {
            var script = DetectScriptBySymbol(symbol);
            if (!scriptsDictionary.ContainsKey(script.cvd))
                scriptsDictionary.Add(script.cvd, 0);
        }

        var scriptsArray = new ContentMode[scriptsDictionary.Count];
        scriptsDictionary.Keys.CopyTo(scriptsArray, 0);
        return scriptsArray;
    }

    /// <summary>
    /// Accepts the same decoded tag strings that ResolveFeatureForCharset tries: two for
    /// Devanagari, two for Telugu and one for BasicLatin. Anything else maps to Unknown.
    /// </summary>
    internal static ContentMode ParseCharsetName(string scriptTag)
    {
        if (scriptTag == StringDecoder.GetString(1905190029) || scriptTag == StringDecoder.GetString(1905190022))
            return ContentMode.Devanagari;
        if (scriptTag == StringDecoder.GetString(1905190040) || scriptTag == StringDecoder.GetString(1905190055))
            return ContentMode.Telugu;
        if (scriptTag == StringDecoder.GetString(1905190011))
            return ContentMode.BasicLatin;
        return ContentMode.Unknown;
    }

    /// <summary>
    /// Empty text never matches. The first character is checked here, and the overload below checks
    /// the rest starting at index 1.
    /// </summary>
    private static bool TextScriptEquals(string text, ContentMode script)
    {
        if (text.Length == 0)
            return false;

        var scriptInfo = GetScriptInfo(script);
        if (!CharBelongsToScript(text[0], scriptInfo)) // Check first char
            return false;

        return TextScriptEquals(text, scriptInfo);
    }

    private static bool TextScriptEquals(string text, UnicodeRange scriptInfo)
    {
        for (var i = 1; i < text.Length; i++) //Check remaning chars
        {
            if (!CharBelongsToScript(text[i], scriptInfo))
                return false;
        }
        return true;
    }

    /// <summary>
    /// A character passes if it lies in the given range or in the cvf range, so mixed text such as
    /// script letters with cvf characters still counts as a single script.
    /// </summary>
    private static bool CharBelongsToScript(char symbol, UnicodeRange scriptInfo)
    {
        if (scriptInfo.cvo(symbol))
            return true;
        return IsClearChar(symbol);
    }

    /// <summary>
    /// Any script without its own case, including the default, is mapped to cve.
    /// </summary>
    private static UnicodeRange GetScriptInfo(ContentMode script)
    {
        switch (script)
        {
            case ContentMode.BasicLatin:
                return UnicodeRange.cvf;
            case ContentMode.Latin1Supplement:
                return UnicodeRange.cvg;
            case ContentMode.LatinExtendedA:
                return UnicodeRange.cvh;
            case ContentMode.LatinExtendedB:
                return UnicodeRange.cvi;
            case ContentMode.Devanagari:
                return UnicodeRange.cvj;
            case ContentMode.Thai:
                return UnicodeRange.cvl;
            case ContentMode.Lao:
                return UnicodeRange.cvm;
            default:
                return UnicodeRange.cve;
        }
    }

    /// <summary>
    /// The first character picks the range, and every later character must fit that range or cvf;
    /// otherwise the result is Unknown.
    /// </summary>
    private static ContentMode DetectScript(string text)
    {
        if (text.Length == 0)
            return ContentMode.Unknown;

        UnicodeRange scriptInfo = DetectScriptBySymbol(text[0]);
        if (!TextScriptEquals(text, scriptInfo))
            return ContentMode.Unknown;

        return scriptInfo.cvd;
    }

    /// <summary>
    /// Ranges are scanned in cvn order and the first one containing the character is returned; cve
    /// is returned if no range matches.
    /// </summary>
    private static UnicodeRange DetectScriptBySymbol(char symbol)
    {
        foreach (UnicodeRange script in UnicodeRange.cvn)
        {
            if (script.cvo(symbol))
                return script;
        }
        return UnicodeRange.cve;
    }

    private static bool IsClearChar(char c)
    {
        return UnicodeRange.cvf.cvo(c);
    }
}
