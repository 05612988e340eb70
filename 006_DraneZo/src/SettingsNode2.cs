internal sealed partial class SettingsNode2 : IGlyphTables
{
    /// <summary>
    /// These four references have plain getters and setters with no validation. GetTablesB passes
    /// each one to ConfigNode2 as it stands, including null.
    /// </summary>
    private ExternalReference source;
    private ExternalReference target;
    private ExternalReference fallback;
    private ExternalReference cache;
    /// <summary>
    /// All three modes start at Default. displayMode is the only one of them with a getter and a
    /// setter here.
    /// </summary>
    private SortMode2 sortMode = SortMode2.Default;
    private FilterMode2 filterMode = FilterMode2.Default;
    private DisplayMode displayMode = DisplayMode.Default;

    internal ExternalReference GetSource()
    {
        return this.source;
    }
    internal void SetSource(ExternalReference value)
    {
        source = value;
    }
    internal ExternalReference GetTarget()
    {
        return this.target;
    }
    internal void SetTarget(ExternalReference value)
    {
        target = value;
    }
    internal ExternalReference GetFallback()
    {
        return this.fallback;
    }
    internal void SetFallback(ExternalReference value)
    {
        fallback = value;
    }
    internal ExternalReference GetCache()
    {
        return this.cache;
    }
    internal void SetCache(ExternalReference value)
    {
        cache = value;
    }
    internal DisplayMode GetDisplayMode()
    {
        return this.displayMode;
    }
    internal void SetDisplayMode(DisplayMode value)
    {
        displayMode = value;
    }

    /// <summary>
    /// Builds three keyed text entries in the fixed order sort, filter, display. Each mode goes
    /// through its own converter, and every call returns a new array reflecting the current values.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        System.Collections.Generic.List<PropertyEntry2> entries = new System.Collections.Generic.List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580671309), ModeConverter4.ModeToText(sortMode)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580726235), ModeConverter8.ToText(filterMode)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580671296), KindNames5.KindToText(displayMode)));
        return entries.ToArray();
    }
    /// <summary>
    /// Builds four keyed entries in the fixed order source, target, fallback, cache from the
    /// current references. Every call returns a new array.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        System.Collections.Generic.List<ConfigNode2> entries = new System.Collections.Generic.List<ConfigNode2>();
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580697898), source));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580725851), target));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580719880), fallback));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580719903), cache));
        return entries.ToArray();
    }
}
