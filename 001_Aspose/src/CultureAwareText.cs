/*
 * Holds a text value with globalization settings and a flag, and compares it with strings or
 * StringValue2 values through settings.Compare, always passing the flag negated as the third
 * argument. When the other value has a non-null bzid(), the two bzid() values are compared
 * instead; if text has none yet, text.bzic(settings, ...) is called first. Where and Filter create
 * new instances with the same settings.
 */
using Aspose.Cells;

internal sealed class CultureAwareText : IQueryBuilder, IComparableName
{
    private readonly bool caseSensitive;

    private readonly StringValue2 text;
    private readonly GlobalizationSettings settings;

    internal CultureAwareText(string value, GlobalizationSettings globalization)
    {
        text = new StringValue2(value);
        caseSensitive = false;
        settings = globalization;
    }

    internal CultureAwareText(StringValue2 value, GlobalizationSettings globalization)
    {
        text = value;
        caseSensitive = false;
        settings = globalization;
    }

    internal CultureAwareText(string value, bool isCaseSensitive, GlobalizationSettings globalization)
    {
        text = new StringValue2(value);
        caseSensitive = isCaseSensitive;
        settings = globalization;
    }

    public IQueryBuilder Where(string value)
    {
        return new CultureAwareText(value, caseSensitive, settings);
    }

    public IQueryBuilder Filter(StringValue2 value)
    {
        if (caseSensitive)
        {
            // With the flag set, Filter builds a new StringValue2 from the value's string instead
            // of reusing the given object.
            return new CultureAwareText(value.bzic(), caseSensitive, settings);
        }

        return new CultureAwareText(value, settings);
    }

    public bool IsActive()
    {
        return false;
    }

    public string Label()
    {
        return text.bzic();
    }

    public bool GetIgnoreCase()
    {
        return caseSensitive;
    }

    public bool Matches(StringValue2 value)
    {
        if (value.bzid() != null)
        {
            if (text.bzid() == null)
            {
                text.bzic(settings, !caseSensitive);
            }

            return text.bzid().CompareTo(value.bzid()) == 0;
        }

        return settings.Compare(text.bzic(), value.bzic(), !caseSensitive) == 0;
    }

    public bool EqualsText(string value)
    {
        return settings.Compare(text.bzic(), value, !caseSensitive) == 0;
    }

    /// <summary>
    /// Returns the raw Compare result, so 0 means equal text.
    /// </summary>
    public int IndexOfName(string value)
    {
        return settings.Compare(text.bzic(), value, !caseSensitive);
    }

    /// <summary>
    /// Returns the ordering value itself (negative, zero or positive), whereas Matches only tests
    /// it against zero.
    /// </summary>
    public int CountMatches(StringValue2 value)
    {
        if (value.bzid() != null)
        {
            if (text.bzid() == null)
            {
                text.bzic(settings, !caseSensitive);
            }

            return text.bzid().CompareTo(value.bzid());
        }

        return settings.Compare(text.bzic(), value.bzic(), !caseSensitive);
    }
}
