using System.Collections.Generic;

internal sealed partial class FilterSource : IGlyphTables
{
    private ItemContainer3 primarySource;

    private ItemContainer3 secondarySource;

    private ConfigurationOptions primaryOptions;

    private ConfigurationOptions secondaryOptions;

    private ShapeNode2 formatter;

    private TextAttributes resolver;

    private ValuePair3 valuePair;

    private SettingsNode2 writer;

    private ImageStreamInfo imageStreamInfo;

    private ExportOptions exportOptions;

    private SettingsNode handler;

    private BooleanFlag2 firstFlag;

    private ExtraStyle provider;

    private BooleanFlag2 secondFlag;

    private BooleanFlag2 mapperThree;

    private ContentSourceProvider contentSourceProvider;

    private BooleanFlag2 thirdFlag;

    private BooleanFlag2 fourthFlag;

    private Notifier2 notifier;

    /// <summary>
    /// Starts as Standard, so the palette entry always has a name to report.
    /// </summary>
    private PaletteKind paletteKind = PaletteKind.Standard;

    internal ItemContainer3 GetPrimarySource()
    {
        return primarySource;
    }

    /// <summary>
    /// Stores the value as given, replacing the previous one; the other setters work the same way.
    /// </summary>
    internal void SetPrimarySource(ItemContainer3 value)
    {
        primarySource = value;
    }

    internal ItemContainer3 GetSecondarySource()
    {
        return secondarySource;
    }

    internal void SetSecondarySource(ItemContainer3 value)
    {
        secondarySource = value;
    }

    internal ShapeNode2 GetFormatter()
    {
        return formatter;
    }

    internal void SetFormatter(ShapeNode2 value)
    {
        formatter = value;
    }

    internal TextAttributes GetResolver()
    {
        return resolver;
    }

    internal void SetResolver(TextAttributes value)
    {
        resolver = value;
    }

    internal SettingsNode2 GetWriter()
    {
        return writer;
    }

    internal void SetWriter(SettingsNode2 value)
    {
        writer = value;
    }

    internal SettingsNode GetHandler()
    {
        return handler;
    }

    internal void SetHandler(SettingsNode value)
    {
        handler = value;
    }

    internal ExtraStyle GetProvider()
    {
        return provider;
    }

    internal void SetProvider(ExtraStyle value)
    {
        provider = value;
    }

    internal BooleanFlag2 GetMapperThree()
    {
        return mapperThree;
    }

    internal void SetMapperThree(BooleanFlag2 value)
    {
        mapperThree = value;
    }

    /// <summary>
    /// Always returns an empty array, a new one on every call, so callers can enumerate it without
    /// a null check.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] array = new PropertyEntry2[0];
        return array;
    }

    /// <summary>
    /// Builds a fresh array on every call that names every field, including those with no accessor
    /// here. A field added to the class appears here only if an entry is added too.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        // Callers see the entries in the order they are added below. Each field is passed as it
        // stands, so an unset one still gets an entry rather than being skipped.
        List<ConfigNode2> obj = new List<ConfigNode2>();
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674255), primarySource));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674241), secondarySource));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674267), primaryOptions));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674282), secondaryOptions));
        // The palette is reported by its name through PaletteNames, not as the enum value.
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580698809), PaletteNames.PaletteToString(paletteKind)));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674298), formatter));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674191), resolver));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674179), valuePair));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674192), writer));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674208), imageStreamInfo));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674224), exportOptions));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674880), handler));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674901), firstFlag));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674922), provider));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674937), secondFlag));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674825), mapperThree));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580672751), contentSourceProvider));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580718255), thirdFlag));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674847), fourthFlag));
        obj.Add(new ConfigNode2(StringDecoder2.GetString(1580674863), notifier));
        return obj.ToArray();
    }
}
