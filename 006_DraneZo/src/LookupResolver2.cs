/*
 * Chooses a script tag for GSUB or GPOS lookups from a piece of text. FindMatchingCode first tests
 * the FeatureSet values whose bits are set in four words from eddv().fjml(), keeping the first one
 * whose Unicode block covers the text. If none fits, it falls back to the block of the text's
 * first character. SelectFeature maps the chosen FeatureSet to one or two candidate tags and
 * returns the first tag that the font's GSUB or GPOS script list contains, or null if none. Basic
 * Latin characters count as part of every block, so digits, spaces and punctuation do not stop a
 * match.
 */
using System.Collections.Generic;

internal static class LookupResolver2
{
    public static string ResolveFeature(OpenTypeFont reader, FontTableKind tag, string scriptName)
    {
        return SelectFeature(reader, tag, scriptName, out FeatureSet glyphScriptRecord);
    }

    /// <summary>
    /// None and any unlisted FeatureSet fall back to the same default candidate. The candidates are
    /// tried in the order given.
    /// </summary>
    public static string SelectFeature(OpenTypeFont reader, FontTableKind tag, string scriptName, out FeatureSet glyphScriptRecord)
    {
        glyphScriptRecord = FindMatchingCode(reader, scriptName);
        if (glyphScriptRecord == FeatureSet.None)
        {
            return FindScript(reader, tag, [StringDecoder2.GetString(1580480173)]);
        }

        switch (glyphScriptRecord)
        {
            case FeatureSet.BasicLatin:
            case FeatureSet.Latin1Supplement:
            case FeatureSet.LatinExtendedA:
            case FeatureSet.LatinExtendedB:
                return FindScript(reader, tag, [StringDecoder2.GetString(1580480166)]);
            case FeatureSet.Devanagari:
                // Devanagari and Telugu each try two tags in order, and ParseTag maps either tag
                // back.
                return FindScript(reader, tag, [StringDecoder2.GetString(1580480187), StringDecoder2.GetString(1580478796)]);
            case FeatureSet.Telugu:
                return FindScript(reader, tag, [StringDecoder2.GetString(1580478785), StringDecoder2.GetString(1580478810)]);
            case FeatureSet.Thai:
                return FindScript(reader, tag, [StringDecoder2.GetString(1580478831)]);
            case FeatureSet.Arabic:
                return FindScript(reader, tag, [StringDecoder2.GetString(1580478816)]);
            default:
                return FindScript(reader, tag, [StringDecoder2.GetString(1580480173)]);
        }
    }

    /// <summary>
    /// Only GSUB and GPOS are looked up. Any other tag, a missing table, or a null result from the
    /// gvcy() indexer gives false.
    /// </summary>
    private static bool HasScript(OpenTypeFont reader, FontTableKind tag, string scriptName)
    {
        ResourceTable scriptTable = null;
        if (tag == FontTableKind.GSUB)
        {
            if (reader.GetTables().edcm() != null)
            {
                scriptTable = reader.GetTables().edcm().gvcy()[scriptName];
            }
        }
        else if (tag == FontTableKind.GPOS && reader.GetTables().edck() != null)
        {
            scriptTable = reader.GetTables().edck().gvcy()[scriptName];
        }

        return scriptTable != null;
    }

    private static string FindScript(OpenTypeFont reader, FontTableKind tag, string[] scripts)
    {
        foreach (string script in scripts)
        {
            if (HasScript(reader, tag, script))
            {
                return script;
            }
        }

        return null;
    }

    public static FeatureSet FindMatchingCode(OpenTypeFont reader, string language)
    {
        // Without this table the method returns None at once and never tries DetectCode.
        if (reader.GetTables().eddv() == null)
        {
            return FeatureSet.None;
        }

        List<FeatureSet> processedLanguages = new List<FeatureSet>();
        // Bits 0 to 122 are spread over four words: bit i sits in word i/32 at position i%32. For
        // example, i=70 reads word 2, bit 6, and if it is set, (FeatureSet)70 is added.
        for (int i = 0; i < 123; i++)
        {
            int scriptRangeIdx;
            if (i < 32)
            {
                scriptRangeIdx = 0;
            }
            else if (i < 64)
            {
                scriptRangeIdx = 1;
            }
            else if (i < 96)
            {
                scriptRangeIdx = 2;
            }
            else
            {
                scriptRangeIdx = 3;
            }

            uint word = reader.GetTables().eddv().fjml()[scriptRangeIdx];
            if (ValueHelpers2.IsBitSet(word, (ushort)(i - scriptRangeIdx * 32)))
            {
                processedLanguages.Add((FeatureSet)(byte)i);
            }
        }

        FeatureSet languageTag = FeatureSet.None;
        if (processedLanguages.Count != 0)
        {
            // Candidates are tested in ascending bit order, and the first whose block covers the
            // text wins. Because of the Basic Latin rule, all-ASCII text matches the first
            // candidate.
            foreach (FeatureSet script in processedLanguages)
            {
                if (MatchesScript(language, script))
                {
                    languageTag = script;
                    break;
                }
            }
        }

        if (languageTag != FeatureSet.None)
        {
            return languageTag;
        }

        return DetectCode(language);
    }

    public static FeatureSet ParseCode(string text)
    {
        FeatureSet scriptCode = DetectCode(text);
        return scriptCode;
    }

    /// <summary>
    /// The SortedDictionary acts as a sorted set. The result lists each distinct script once in
    /// ascending FeatureSet order, characters outside every block add Unknown's script, and empty
    /// text gives an empty array.
    /// </summary>
    public static FeatureSet[] GetDistinctCodes(string text)
    {
        SortedDictionary<FeatureSet, int> scripts = new SortedDictionary<FeatureSet, int>();
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            UnicodeBlock rangeInfo = FindRange(ch);
            if (!scripts.ContainsKey(rangeInfo.script))
            {
                scripts.Add(rangeInfo.script, 0);
            }
        }

        FeatureSet[] result = new FeatureSet[scripts.Count];
        scripts.Keys.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// The reverse of SelectFeature, but only for the Devanagari, Telugu and BasicLatin tags. Any
    /// other string gives None.
    /// </summary>
    internal static FeatureSet ParseTag(string script)
    {
        if (script == StringDecoder2.GetString(1580478796) || script == StringDecoder2.GetString(1580480187))
        {
            return FeatureSet.Devanagari;
        }
        else if (script == StringDecoder2.GetString(1580478785) || script == StringDecoder2.GetString(1580478810))
        {
            return FeatureSet.Telugu;
        }
        else if (script == StringDecoder2.GetString(1580480166))
        {
            return FeatureSet.BasicLatin;
        }
        else
        {
            return FeatureSet.None;
        }
    }

    private static bool MatchesScript(string text, FeatureSet script)
    {
        if (text.Length == 0)
        {
            return false;
        }

        // Index 0 is checked here, which is why AllInRange starts at index 1.
        UnicodeBlock range = GetRange(script);
        if (!IsInRange(text[0], range))
        {
            return false;
        }

        return AllInRange(text, range);
    }

    /// <summary>
    /// Starts at 1, so the caller must have already checked text[0].
    /// </summary>
    private static bool AllInRange(string text, UnicodeBlock range)
    {
        for (int i = 1; i < text.Length; i++)
        {
            if (!IsInRange(text[i], range))
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsInRange(char ch, UnicodeBlock range)
    {
        if (range.Contains(ch))
        {
            return true;
        }

        return IsBasicLatin(ch);
    }

    /// <summary>
    /// Telugu, like any value not listed, maps to Unknown.
    /// </summary>
    private static UnicodeBlock GetRange(FeatureSet code)
    {
        switch (code)
        {
            case FeatureSet.BasicLatin:
                return UnicodeBlock.BasicLatin;
            case FeatureSet.Latin1Supplement:
                return UnicodeBlock.Latin1Supplement;
            case FeatureSet.LatinExtendedA:
                return UnicodeBlock.grdo;
            case FeatureSet.LatinExtendedB:
                return UnicodeBlock.LatinExtendedB;
            case FeatureSet.Devanagari:
                return UnicodeBlock.Devanagari;
            case FeatureSet.Thai:
                return UnicodeBlock.Thai;
            case FeatureSet.Arabic:
                return UnicodeBlock.Arabic;
            default:
                return UnicodeBlock.Unknown;
        }
    }

    /// <summary>
    /// The block is taken from text[0] alone. If a later character lies in a different block that
    /// is not Basic Latin, the result is None.
    /// </summary>
    private static FeatureSet DetectCode(string text)
    {
        if (text.Length == 0)
        {
            return FeatureSet.None;
        }

        UnicodeBlock range = FindRange(text[0]);
        if (!AllInRange(text, range))
        {
            return FeatureSet.None;
        }

        return range.script;
    }

    private static UnicodeBlock FindRange(char ch)
    {
        // The order of grdu decides which block wins when blocks overlap. Unknown is returned when
        // no block contains the character.
        foreach (UnicodeBlock range in UnicodeBlock.grdu)
        {
            if (range.Contains(ch))
            {
                return range;
            }
        }

        return UnicodeBlock.Unknown;
    }

    private static bool IsBasicLatin(char ch)
    {
        UnicodeBlock range = UnicodeBlock.BasicLatin;
        bool legacyCJK = range.Contains(ch);
        return legacyCJK;
    }
}
