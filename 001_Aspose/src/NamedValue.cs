/*
 * Holds one name and compares it with strings or StringValue2 keys, ignoring case unless
 * constructed with matchCase. Where and Filter build new instances that carry the same case
 * setting.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

internal sealed class NamedValue : IQueryBuilder, IComparableName
{
    private readonly bool caseSensitive;
    private readonly string name;

    internal NamedValue(string key)
    {
        name = key;
        caseSensitive = false;
    }
    internal NamedValue(StringValue2 key)
    {
        name = key.bzic();
        caseSensitive = false;
    }
    internal NamedValue(string key, bool matchCase)
    {
        name = key;
        caseSensitive = matchCase;
    }
    public IQueryBuilder Where(string key)
    {
        return new NamedValue(key, caseSensitive);
    }
    public IQueryBuilder Filter(StringValue2 key)
    {
        return new NamedValue(key.bzic(), caseSensitive);
    }
    public bool IsActive()
    {
        return false;
    }
    public string Label()
    {
        return name;
    }

    public bool IsCaseSensitive()
    {
        return caseSensitive;
    }

    /// <summary>
    /// Case-sensitive matching uses ordinal string equality; otherwise StringHelper.bfha decides.
    /// </summary>
    public bool Matches(StringValue2 other)
    {
        if (caseSensitive)
        {
            return name.Equals(other.bzic());
        }
        return StringHelper.bfha(name, other.bzic());
    }

    public bool MatchesText(string key)
    {
        if (caseSensitive)
        {
            return name.Equals(key);
        }
        return StringHelper.bfha(name, key);
    }
    /// <summary>
    /// Despite its name, this returns string.Compare's ordering under the invariant culture:
    /// negative, zero or positive, ignoring case unless case-sensitive.
    /// </summary>
    public int IndexOfName(string key)
    {
        return string.Compare(name, key, !caseSensitive, System.Globalization.CultureInfo.InvariantCulture);
    }

    public int CountMatches(StringValue2 key)
    {
        return string.Compare(name, key.bzic(), !caseSensitive, System.Globalization.CultureInfo.InvariantCulture);
    }
}
