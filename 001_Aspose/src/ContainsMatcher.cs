/*
 * Tests whether text contains a fixed pattern. When case-sensitive it uses a plain substring
 * search. When case-insensitive it first lowercases both pattern and text, using the invariant
 * culture or the settings culture. When a substring search fails and settings exist, it falls back
 * to an equality comparison under those settings. Matches can compare against a cached collation
 * key instead. IndexOfName and CountMatches return 0 on a match and 1 otherwise. Where and Filter
 * create new matchers that keep the same case and settings options.
 */
using System;
using System.Globalization;
using Aspose.Cells;

internal sealed class ContainsMatcher : IQueryBuilder, IComparableName
{
    // Fields
    private readonly string pattern;

    private readonly string lowerPattern;

    private readonly bool caseSensitive;

    private readonly GlobalizationSettings settings;

    private IComparable collationKey;

    // Constructors
    public ContainsMatcher(string text, bool matchCase, GlobalizationSettings globalization)
    {
        this.pattern = text;
        this.caseSensitive = matchCase;
        this.settings = globalization;
        // The lowered pattern is computed once, so each test only lowercases the candidate. It
        // stays null when matching is case-sensitive.
        if (matchCase)
        {
            this.lowerPattern = null;
            return;
        }

        if (globalization == null)
        {
            this.lowerPattern = text.ToLower(CultureInfo.InvariantCulture);
            return;
        }

        this.lowerPattern = text.ToLower(globalization.cfkr());
    }

    // Methods
    public IQueryBuilder Where(string text)
    {
        return new ContainsMatcher(text, caseSensitive, settings);
    }

    public IQueryBuilder Filter(StringValue2 value)
    {
        return new ContainsMatcher(value.bzic(), caseSensitive, settings);
    }

    public bool ContainsText(string text)
    {
        if (caseSensitive)
        {
            if (text.Contains(pattern))
            {
                return true;
            }

            if (settings != null)
            {
                // This fallback tests equality of the whole string under the settings' comparison,
                // not containment.
                return 0 == settings.Compare(pattern, text, false);
            }

            return false;
        }

        if (settings == null)
        {
            return text.ToLower(CultureInfo.InvariantCulture).Contains(lowerPattern);
        }

        if (text.ToLower(settings.cfkr()).Contains(lowerPattern))
        {
            return true;
        }

        return 0 == settings.Compare(pattern, text, ignoreCase: true);
    }

    public bool IsActive()
    {
        return true;
    }

    public string Label()
    {
        return pattern;
    }

    public bool Matches(StringValue2 value)
    {
        if (caseSensitive)
        {
            if (value.bzic().Contains(pattern))
            {
                return true;
            }

            if (settings == null)
            {
                return false;
            }
        }
        else
        {
            if (settings == null)
            {
                return value.bzic().ToLower(CultureInfo.InvariantCulture).Contains(lowerPattern);
            }

            if (value.bzic().ToLower(settings.cfkr()).Contains(lowerPattern))
            {
                return true;
            }
        }

        // This point is only reached when settings is non-null, because both null-settings paths
        // have already returned.
        if (value.bzid() != null)
        {
            // Built on first use and then reused. This is valid because pattern and caseSensitive
            // are readonly, and ignore-case is passed as !caseSensitive.
            if (collationKey == null)
            {
                collationKey = settings.GetCollationKey(pattern, !caseSensitive);
            }

            return 0 == collationKey.CompareTo(value.bzid());
        }

        return 0 == settings.Compare(pattern, value.bzic(), !caseSensitive);
    }

    public int IndexOfName(string text)
    {
        // Inverted result: 0 means the text contains the pattern and 1 means it does not.
        return (!ContainsText(text) ? 1 : 0);
    }

    public int CountMatches(StringValue2 value)
    {
        return (!Matches(value) ? 1 : 0);
    }
}
