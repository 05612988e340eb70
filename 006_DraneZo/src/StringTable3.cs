/*
 * Holds the settings of one labelled item: owner, level (default 1), decoded text entries, title,
 * subtitle, a float range and index-label pairs. The float range starts unbounded, and a selector
 * picks a lookup from a CounterCollection. Strings given to AddEntries and AddPairs go through
 * DecodeEscapes first. SetResolver has to come before ResolveTarget, which reads the resolver.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed class StringTable3 : IPageInfo
{
    private string label;
    private ILayoutOwner owner;
    private int level;
    private List<string> entries;
    private string title;
    private string subtitle;
    private float minValue;
    private float maxValue;
    private List<StringTable3.LabelEntry> pairs;
    private string selector;
    private CounterCollection resolver;

    public StringTable3(string a)
    {
        this.label = a;
        this.level = 1;
        this.entries = new List<string>();
        // Infinite bounds mean no limit until SetMinValue or SetMaxValue narrows the range.
        this.minValue = float.NegativeInfinity;
        this.maxValue = float.PositiveInfinity;
        this.pairs = new List<StringTable3.LabelEntry>();
    }

    /// <summary>
    /// Compiled once and shared by every instance.
    /// </summary>
    private static Regex EscapePattern = new Regex(StringTable5.Lookup(-844985285), RegexOptions.Compiled);

    internal void SetResolver(CounterCollection a)
    {
        this.resolver = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetLabel()
    {
        return this.label;
    }

    internal CounterCollection GetResolver()
    {
        return this.resolver;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ILayoutOwner GetOwner()
    {
        return this.owner;
    }

    internal void SetOwner(ILayoutOwner a)
    {
        this.owner = a;
    }

    internal int GetLevel()
    {
        return this.level;
    }

    internal void SetLevel(int a)
    {
        this.level = a;
    }

    internal void AddEntries(string[] a)
    {
        foreach (string text in a)
        {
            this.entries.Add(this.DecodeEscapes(text));
        }
    }

    /// <summary>
    /// Builds the result only from the matches. Each match loses its first character, and the rest
    /// is parsed as hex into one char. Text between matches is discarded, and input with no match
    /// yields an empty string.
    /// </summary>
    private string DecodeEscapes(string a)
    {
        Match match = null;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        foreach (object obj in StringTable3.EscapePattern.Matches(a))
        {
            match = (Match)obj;
            stringBuilder.Append((char)int.Parse(match.Value.Substring(1), System.Globalization.NumberStyles.HexNumber));
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns the stored list itself, so changes a caller makes to it show up in this object.
    /// </summary>
    internal List<string> GetEntries()
    {
        return this.entries;
    }

    internal string GetTitle()
    {
        return this.title;
    }

    internal void SetTitle(string a)
    {
        this.title = a;
    }

    internal string GetSubtitle()
    {
        return this.subtitle;
    }

    internal void SetSubtitle(string a)
    {
        this.subtitle = a;
    }

    internal float GetMinValue()
    {
        return this.minValue;
    }

    internal void SetMinValue(float a)
    {
        this.minValue = a;
    }

    internal float GetMaxValue()
    {
        return this.maxValue;
    }

    internal void SetMaxValue(float a)
    {
        this.maxValue = a;
    }

    /// <summary>
    /// Reads the array as alternating int index and string label, so {1, s1, 2, s2} gives two
    /// pairs; a value that is not an int in an index position fails the cast.
    /// </summary>
    internal void AddPairs(object[] a)
    {
        IEnumerator enumerator = a.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int num = (int)enumerator.Current;
            enumerator.MoveNext();
            string text = this.DecodeEscapes((string)enumerator.Current);
            this.pairs.Add(new StringTable3.LabelEntry(num, text));
        }
    }

    internal List<StringTable3.LabelEntry> GetPairs()
    {
        return this.pairs;
    }

    internal string GetSelector()
    {
        return this.selector;
    }

    internal void SetSelector(string a)
    {
        this.selector = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IStringLookup GetLookup()
    {
        // The lookup comes from FormatterBase2.eyuf applied to this object, not from the resolver.
        return FormatterBase2.eyuf(this);
    }

    /// <summary>
    /// A null or empty selector falls back to one fixed key, and the resolver's indexer supplies
    /// the entry whose lookup is returned.
    /// </summary>
    internal IStringLookup ResolveTarget()
    {
        if (string.IsNullOrEmpty(this.selector))
        {
            return this.resolver[StringTable5.Lookup(-845016507)].GetLookup();
        }
        return this.resolver[this.selector].GetLookup();
    }

    internal sealed class LabelEntry
    {
        private int index;
        private string label;

        public LabelEntry(int a, string b)
        {
            this.index = a;
            this.label = b;
        }

        public int GetIndex()
        {
            return this.index;
        }

        public string GetLabel()
        {
            return this.label;
        }
    }
}
