internal sealed partial class ComponentDescriptor : IGlyphTables {
    private CounterHolder counter;
    private Coordinate2 primaryHandle;
    private Coordinate2 secondaryHandle;
    private Coordinate2 accessCoordinate;
    private Coordinate2 producerCoordinate;
    private IntegerValue7 headerValue;
    private IntegerValue7 footerValue;
    private BooleanFlag2 contentFlag;
    /// <summary>
    /// Each enum-valued setting starts as Unspecified, so a descriptor that is never configured
    /// still yields a defined value for each converter call in GetTablesA.
    /// </summary>
    private ComponentDescriptor.LayoutMode layoutMode = ComponentDescriptor.LayoutMode.Unspecified;
    private ComponentDescriptor.RenderQuality renderQuality = ComponentDescriptor.RenderQuality.Unspecified;
    private Alignment6 alignmentA = Alignment6.Unspecified;
    private Alignment6 alignmentB = Alignment6.Unspecified;
    private LevelFlag level = LevelFlag.Unspecified;
    private RangeFlag range = RangeFlag.Unspecified;
    private FormatInfo format = FormatInfo.Unspecified;
    private FormatInfo secondaryFormat = FormatInfo.Unspecified;
    /// <summary>
    /// Leaves every field at its initializer; the handle, value, counter and flag fields keep their
    /// type defaults until another part of this partial class assigns them.
    /// </summary>
    public ComponentDescriptor() {
    }
    /// <summary>
    /// These accessors return the stored fields directly, without conversion, unlike GetTablesA,
    /// which turns them into named entries.
    /// </summary>
    internal Coordinate2 GetSecondaryHandle() {
        return secondaryHandle;
    }
    internal Coordinate2 GetPrimaryHandle() {
        return primaryHandle;
    }
    internal IntegerValue7 GetHeaderValue() {
        return headerValue;
    }
    internal IntegerValue7 GetFooterValue() {
        return footerValue;
    }
    /// <summary>
    /// Builds exactly fifteen entries, each keyed by a string from StringDecoder2. Object fields
    /// are passed as INameProvider, while each enum field is first turned into a name or symbol by
    /// its own converter. The entries come back as a fresh array in the order they are added.
    /// </summary>
    public PropertyEntry2[] GetTablesA() {
        System.Collections.Generic.List<PropertyEntry2> a = new System.Collections.Generic.List<PropertyEntry2>();

        // The sequence of these Add calls fixes each entry's position in the returned array, so
        // inserting or moving one shifts the index of every later entry.
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719622), KeywordConverter2.ToKeyword(layoutMode)));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580697409), (INameProvider)counter));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719115), (INameProvider)primaryHandle));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719636), (INameProvider)secondaryHandle));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719660), (INameProvider)accessCoordinate));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719651), (INameProvider)producerCoordinate));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719670), WritingModeConverter.ToXmlValue(renderQuality)));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719819), KindConverter3.ToKindName(alignmentA)));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719833), KindConverter3.ToKindName(alignmentB)));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719855), (INameProvider)headerValue));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719847), KindNames3.ToName(level)));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719866), (INameProvider)footerValue));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719858), KindConverter11.ToKindString(range)));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719745), SymbolConverter.ToSymbol(format)));
        a.Add(new PropertyEntry2(StringDecoder2.GetString(1580719765), (INameProvider)contentFlag));
        return a.ToArray();
    }
    /// <summary>
    /// Returns a new zero-length array on each call, so callers get an empty result rather than
    /// null.
    /// </summary>
    public ConfigNode2[] GetTablesB() {
        return new ConfigNode2[0];
    }
}
