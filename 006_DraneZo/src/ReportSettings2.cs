/// <summary>
/// Dynamic-member object with three properties, Text, Version and Suffix, and two methods,
/// AppendEntry and BuildSummary. Each get, set and invoke arrives with an integer member key that
/// is matched against the constants below, and any key that matches none is passed to
/// DynamicMemberBase. AppendEntry builds up fragments in Text and numbers them with Version, and
/// BuildSummary wraps Suffix and Text in fixed decoded text.
/// </summary>
internal sealed class ReportSettings2 : DynamicMemberBase
{
    /// <summary>
    /// Member keys matched against pos in every override below.
    /// </summary>
    private const int VersionKey = 768952410;
    private const int TextKey = 533096692;
    private const int SuffixKey = 1246881189;
    private const int AppendEntryKey = 1971128510;
    private const int BuildSummaryKey = 4393399;

    public string Text;
    public int Version;
    public string Suffix;

    public ReportSettings2() : base()
    {
        Initialize(this);
    }

    /// <summary>
    /// Sets the defaults: empty Suffix and Text, and Version 1, so the first appended entry is
    /// numbered 1.
    /// </summary>
    protected static void Initialize(ReportSettings2 a)
    {
        a.Suffix = string.Empty;
        a.Version = 1;
        a.Text = string.Empty;
    }

    /// <summary>
    /// Uses the current Version twice in the fragment, then increments it: with Version 1 the entry
    /// carries 1 and 1, and Version becomes 2.
    /// </summary>
    public void AppendEntry(string Value)
    {
        Text = Text + (StringDecoder2.GetString(1579380214) + Value + StringDecoder2.GetString(1579380098) + StringOps.ToText(Version) + StringDecoder2.GetString(1579360054) + StringOps.ToText(Version) + StringDecoder2.GetString(1579440918));
        Version = Version + 1;
    }
    /// <summary>
    /// Reads Suffix and Text without changing any state, so it can be called repeatedly.
    /// </summary>
    public string BuildSummary()
    {
        string strStackPath = StringDecoder2.GetString(1579380140) + StringDecoder2.GetString(1579368258) + StringDecoder2.GetString(1579356667)
            + StringDecoder2.GetString(1580718074) + StringDecoder2.GetString(1579398156) + StringDecoder2.GetString(1579398169)
            + StringDecoder2.GetString(1579379839) + StringDecoder2.GetString(1579368194) + StringDecoder2.GetString(1579379732)
            + StringDecoder2.GetString(1579398169) + StringDecoder2.GetString(1579379898);
        strStackPath = strStackPath + Suffix + StringDecoder2.GetString(1579380579) + StringDecoder2.GetString(1579368409) + StringDecoder2.GetString(1579380489);
        strStackPath = strStackPath + (Text + StringDecoder2.GetString(1579380626)) + StringDecoder2.GetString(1579380642) + StringDecoder2.GetString(1579380352);
        return strStackPath;
    }

    public override double GetDoubleWithFlag(string key, int pos, double value, bool bThrowException)
    {
        // The double is cast to int, which truncates toward zero: 2.9 sets Version 2 and -1.5 sets
        // -1, while the original double is returned.
        if (pos == VersionKey)
        {
            Version = (int)value;
            return value;
        }
        return base.GetDoubleWithFlag(key, pos, value, bThrowException);
    }

    public override object SetValueWithFlag(string key, int pos, object val, bool bThrowException)
    {
        // Each handled key converts the value through StringOps and returns the input unchanged.
        switch (pos)
        {
            case VersionKey:
                Version = StringOps.ToInt32(val);
                return val;
            case TextKey:
                Text = StringOps.ToText(val);
                return val;
            case SuffixKey:
                Suffix = StringOps.ToText(val);
                return val;
            default:
                return base.SetValueWithFlag(key, pos, val, bThrowException);
        }
    }

    public override object GetFlags(string key, int pos, bool first, bool second, bool third)
    {
        // Property keys return current values; method keys return a TargetMethodBinding carrying
        // this object and the key.
        switch (pos)
        {
            case SuffixKey:
                return Suffix;
            case AppendEntryKey:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579406668), AppendEntryKey);
            case VersionKey:
                return Version;
            case BuildSummaryKey:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1581156906), BuildSummaryKey);
            case TextKey:
                return Text;
            default:
                return base.GetFlags(key, pos, first, second, third);
        }
    }

    public override double GetNumberWithFlags(string key, int pos, bool first, bool second)
    {
        if (pos == VersionKey)
        {
            return Version;
        }
        return base.GetNumberWithFlags(key, pos, first, second);
    }

    public override object Invoke(string storageKey, int pos, object[] parameters)
    {
        if (pos == BuildSummaryKey)
        {
            return BuildSummary();
        }
        // parameters must hold at least one element, and the call returns null.
        if (pos == AppendEntryKey)
        {
            AppendEntry(StringOps.ToText(parameters[0]));
            return null;
        }
        return base.Invoke(storageKey, pos, parameters);
    }
    public override void SetHandler(DynamicArray<string> schema)
    {
        // The three names are added before the base class adds its own.
        schema.Add(StringDecoder2.GetString(1580455488));
        schema.Add(StringDecoder2.GetString(1579380370));
        schema.Add(StringDecoder2.GetString(1579406538));
        base.SetHandler(schema);
    }
}
