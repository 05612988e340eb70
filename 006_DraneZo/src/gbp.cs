/*
 * ElementAppender.CreateChild ignores its arguments, merges a new ResourceScopeEntry for its
 * source and target nodes with no scope or filter, and returns itself. LocaleChecks sends
 * two-character codes to CharClass pair checks and compares tags against fixed decoded strings
 * with case-sensitive ordinal Equals. ContainsIgnoreCase does an ordinal case-insensitive search.
 */
using System;
using System.Collections.Generic;

internal sealed class ElementAppender : CallNodeBase
{
    internal override CallNodeBase CreateChild(List<string> arguments = null)
    {
        this.MergeInto(new ResourceScopeEntry(this.SourceNode, this.TargetNode, (ResourceScope4)null, (ScopeFilter)null));
        return this;
    }
}

internal static class LocaleChecks
{
    public static bool IsShortRegionCode(string code)
    {
        // Any length other than 2 returns false without calling CharClass.
        if (code.Length == 2)
        {
            return CharClass.IsRegionPair(code[0], code[1]);
        }
        return false;
    }

    public static bool IsShortScriptCode(string code)
    {
        if (code.Length == 2)
        {
            return CharClass.IsScriptPair(code[0], code[1]);
        }
        return false;
    }

    public static bool IsNoLinguisticTag(string tag)
    {
        if (!tag.Equals(StringDecoder2.GetString(1580704052)) && !tag.Equals(StringDecoder2.GetString(1580338498)) && !tag.Equals(StringDecoder2.GetString(1580338516)))
        {
            return false;
        }
        return true;
    }

    public static bool IsLegacyLocaleTag(string tag)
    {
        if (!tag.Equals(StringDecoder2.GetString(1580709539)) && !tag.Equals(StringDecoder2.GetString(1580338542)) && !tag.Equals(StringDecoder2.GetString(1580338531)) && !tag.Equals(StringDecoder2.GetString(1580338548)) && !tag.Equals(StringDecoder2.GetString(1580338441)) && !tag.Equals(StringDecoder2.GetString(1580338434)) && !tag.Equals(StringDecoder2.GetString(1580338449)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns at the first match; an empty candidate array gives false.
    /// </summary>
    public static bool ContainsIgnoreCase(string value, string[] candidates)
    {
        foreach (string candidate in candidates)
        {
            if (value.Equals(candidate, StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }
}
