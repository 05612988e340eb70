/*
 * Picks a font name for a string or a single character by sorting characters into fixed Unicode
 * blocks and testing candidate font names against the host's font lookup. Classification takes the
 * block of the first character and requires every other character to lie in that same block, so
 * mixed or unlisted text yields Unknown. DescribeWithKind and DescribeChar map the resulting kind
 * to one or two candidate names, and FirstAvailable returns the first name that HasFont finds, or
 * null. GetScriptKinds lists every block present in a text, and ParseKeyword maps candidate names
 * back to kinds.
 */
using System;
using System.Collections.Generic;

internal sealed class TextClassifier
{
    public static string Describe(IDocumentStyle style, BuildOptions options, string text)
    {
        // The kind is computed but discarded; callers that need it use DescribeWithKind.
        ScriptKind kind;
        return DescribeWithKind(style, options, text, out kind);
    }

    public static string DescribeWithKind(IDocumentStyle style, BuildOptions options, string text, out ScriptKind kind)
    {
        // ResolveKind also returns Unknown when the host check fails, so Unknown here covers both
        // mixed text and that case.
        kind = ResolveKind(style, text);
        if (kind == ScriptKind.Unknown)
        {
            return FirstAvailable(style, options, StringDecoder2.GetString(1580480173));
        }

        // Hebrew and Arabic have no case here, so they reach default and get the same candidate as
        // Unknown; DescribeChar does list them.
        switch (kind)
        {
            case ScriptKind.BasicLatin:
            case ScriptKind.Latin1Supplement:
            case ScriptKind.LatinExtendedA:
            case ScriptKind.LatinExtendedB:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580480166));
            case ScriptKind.Devanagari:
                // Two candidates are tried in order, and the second is used only if the first is
                // not found.
                return FirstAvailable(style, options, StringDecoder2.GetString(1580480187), StringDecoder2.GetString(1580478796));
            case ScriptKind.Telugu:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580478785), StringDecoder2.GetString(1580478810));
            case ScriptKind.Thai:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580478831));
            default:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580480173));
        }
    }

    public static string DescribeChar(IDocumentStyle style, BuildOptions options, char character, out ScriptKind kind)
    {
        // Unlike DescribeWithKind, this skips the host check in ResolveKind; a character outside
        // every listed block gives Unknown.
        kind = FindRange(character).Kind;
        if (kind == ScriptKind.Unknown)
        {
            return FirstAvailable(style, options, StringDecoder2.GetString(1580480173));
        }

        switch (kind)
        {
            case ScriptKind.BasicLatin:
            case ScriptKind.Latin1Supplement:
            case ScriptKind.LatinExtendedA:
            case ScriptKind.LatinExtendedB:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580480166));
            case ScriptKind.Hebrew:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580364097));
            case ScriptKind.Arabic:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580478816));
            case ScriptKind.Devanagari:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580480187), StringDecoder2.GetString(1580478796));
            case ScriptKind.Telugu:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580478785), StringDecoder2.GetString(1580478810));
            case ScriptKind.Thai:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580478831));
            default:
                return FirstAvailable(style, options, StringDecoder2.GetString(1580480173));
        }
    }

    private static bool HasFont(IDocumentStyle style, BuildOptions options, string fontName)
    {
        // The option is read as a raw int: 0 looks the name up through eibt().fkrf(), 1 through
        // eibv().alos(), and any other value throws ArgumentException. A null container on either
        // path counts as the font being absent, and a non-null indexer result counts as present.
        switch ((int)options)
        {
            case 0:
                if (style.Host().eibt() != null)
                {
                    return style.Host().eibt().fkrf()[fontName] != null;
                }
                return false;
            case 1:
                if (style.Host().eibv() != null)
                {
                    return style.Host().eibv().alos()[fontName] != null;
                }
                return false;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580364122));
        }
    }

    private static string FirstAvailable(IDocumentStyle style, BuildOptions options, params string[] fontNames)
    {
        // The order of fontNames is the priority order; an empty list or no match returns null, so
        // the Describe methods can return null.
        foreach (string fontName in fontNames)
        {
            if (HasFont(style, options, fontName))
            {
                return fontName;
            }
        }
        return null;
    }

    public static ScriptKind ResolveKind(IDocumentStyle style, string text)
    {
        // When this host value is null, the text is never examined.
        if (style.Host().eicp() == null)
        {
            return ScriptKind.Unknown;
        }
        return GetUniformKind(text);
    }

    public static ScriptKind ClassifyWord(string word)
    {
        return GetUniformKind(word);
    }

    public static ScriptKind[] GetScriptKinds(string text)
    {
        // The SortedDictionary serves as an ordered set whose int values are unused, so the result
        // is sorted by numeric enum value. For example, Thai text with spaces gives [BasicLatin,
        // Thai], and any unlisted character adds Unknown at the end.
        SortedDictionary<ScriptKind, int> kinds = new SortedDictionary<ScriptKind, int>();
        for (int i = 0; i < text.Length; i++)
        {
            ScriptRange range = FindRange(text[i]);
            if (!kinds.ContainsKey(range.Kind))
            {
                kinds.Add(range.Kind, 0);
            }
        }
        ScriptKind[] result = new ScriptKind[kinds.Count];
        kinds.Keys.CopyTo(result, 0);
        return result;
    }

    internal static ScriptKind ParseKeyword(string keyword)
    {
        // These are the same strings the Describe methods pass as font candidates, so a returned
        // font name maps back to its kind; the Thai candidate is not matched here and gives
        // Unknown.
        if (keyword == StringDecoder2.GetString(1580478796) || keyword == StringDecoder2.GetString(1580480187))
        {
            return ScriptKind.Devanagari;
        }
        if (keyword == StringDecoder2.GetString(1580478785) || keyword == StringDecoder2.GetString(1580478810))
        {
            return ScriptKind.Telugu;
        }
        if (keyword == StringDecoder2.GetString(1580480166))
        {
            return ScriptKind.BasicLatin;
        }
        return ScriptKind.Unknown;
    }

    private static bool AllInRange(string text, ScriptRange range)
    {
        // The loop starts at 1 because index 0 is the character that chose the range.
        for (int i = 1; i < text.Length; i++)
        {
            if (!range.Contains(text[i]))
            {
                return false;
            }
        }
        return true;
    }

    private static ScriptKind GetUniformKind(string text)
    {
        // Empty text has no first character from which to choose a range.
        if (text.Length == 0)
        {
            return ScriptKind.Unknown;
        }
        // For example, "abc" gives BasicLatin because 97 to 99 lie in 0 to 127, while "aé" gives
        // Unknown because 233 falls in Latin1Supplement. An unlisted first character yields the
        // Unknown range, so the result is Unknown either way.
        ScriptRange range = FindRange(text[0]);
        if (!AllInRange(text, range))
        {
            return ScriptKind.Unknown;
        }
        return range.Kind;
    }

    internal static ScriptRange FindRange(char character)
    {
        // The ranges are inclusive and do not overlap, so the first match is the only match.
        foreach (ScriptRange range in ScriptRange.AllRanges)
        {
            if (range.Contains(character))
            {
                return range;
            }
        }
        return ScriptRange.Unknown;
    }

    /// <summary>
    /// The enum is byte-backed with gaps in its values, and those numbers set the order that
    /// GetScriptKinds returns.
    /// </summary>
    internal enum ScriptKind : byte
    {
        BasicLatin = 0,
        Latin1Supplement = 1,
        LatinExtendedA = 2,
        LatinExtendedB = 3,
        Hebrew = 4,
        Arabic = 5,
        Devanagari = 15,
        Telugu = 21,
        Thai = 24,
        Unknown = 123
    }

    internal sealed class ScriptRange
    {
        public int Start;
        public int End;
        public ScriptKind Kind;

        public ScriptRange(int start, int end, ScriptKind kind)
        {
            Start = start;
            End = end;
            Kind = kind;
        }

        /// <summary>
        /// This is a sentinel with bounds of -1, so Contains is false for every char: a char is
        /// never below -1, yet never at most -1.
        /// </summary>
        public static readonly ScriptRange Unknown = new ScriptRange(-1, -1, ScriptKind.Unknown);
        public static readonly ScriptRange BasicLatin = new ScriptRange(0, 127, ScriptKind.BasicLatin);
        public static readonly ScriptRange Latin1Supplement = new ScriptRange(128, 255, ScriptKind.Latin1Supplement);
        public static readonly ScriptRange LatinExtendedA = new ScriptRange(256, 383, ScriptKind.LatinExtendedA);
        public static readonly ScriptRange LatinExtendedB = new ScriptRange(384, 591, ScriptKind.LatinExtendedB);
        public static readonly ScriptRange Hebrew = new ScriptRange(1424, 1535, ScriptKind.Hebrew);
        public static readonly ScriptRange Arabic = new ScriptRange(1536, 1791, ScriptKind.Arabic);
        public static readonly ScriptRange Devanagari = new ScriptRange(2304, 2431, ScriptKind.Devanagari);
        public static readonly ScriptRange Telugu = new ScriptRange(3072, 3199, ScriptKind.Telugu);
        public static readonly ScriptRange Thai = new ScriptRange(3584, 3711, ScriptKind.Thai);

        /// <summary>
        /// FindRange scans this array in order; Unknown is not in it and is returned only as the
        /// fallback.
        /// </summary>
        public static readonly ScriptRange[] AllRanges = new ScriptRange[]
        {
            BasicLatin, Latin1Supplement, LatinExtendedA, LatinExtendedB, Hebrew, Arabic, Devanagari, Telugu, Thai
        };

        public bool Contains(char character)
        {
            // Both bounds are inclusive, so 127 is in BasicLatin and 128 is in Latin1Supplement.
            if (character < Start)
            {
                return false;
            }
            return character <= End;
        }

        public bool IsUnbounded()
        {
            // This is true only for a range built with a -1 bound, and among the ranges shown that
            // is only Unknown.
            return Start == -1 || End == -1;
        }
    }
}
