/*
 * Carries a set of references and settings, each with a plain getter and setter, and lays them out
 * as two tables through IGlyphTables. GetTablesA lists three targets as PropertyEntry2 items.
 * GetTablesB lists thirteen ConfigNode2 items; it converts the alignment through EnumConverter and
 * casts every other field to IGlyphTables. Both tables read the fields at call time, so they
 * reflect whatever the setters last stored.
 */
using System.Collections.Generic;

internal sealed partial class ReferenceSet : IGlyphTables
{
    // Fields
    private CounterHolder headerCell;
    /// <summary>
    /// headerCell, footerCell, captionCell, sectionTarget and endTarget share the CounterHolder
    /// type. GetTablesB casts all of them to IGlyphTables, and GetTablesA also casts endTarget to
    /// INameProvider.
    /// </summary>
    private CounterHolder footerCell;
    private CounterHolder captionCell;
    private NamedTextValue layoutInfo;
    private BooleanFlag2 anchorTarget;
    private TextStyleNode rowContext;
    private CounterHolder sectionTarget;
    private ResourceListProvider styleInfo;
    private ColorSpaceInfo metadataInfo;
    private ChildContainer4 captionInfo;
    private DocumentStyle sourceRange;
    private CounterHolder endTarget;
    private ObjectReference2 startTarget;
    private BooleanFlag2 stopTarget;
    /// <summary>
    /// Defaults to Alignment.Auto, so GetTablesB reports Auto until SetAlignment is called.
    /// </summary>
    private Alignment alignment = Alignment.Auto;

    // Methods
    internal CounterHolder GetEndTarget()
    {
        return this.endTarget;
    }

    internal void SetEndTarget(CounterHolder value)
    {
        // The setters store the reference as given, with no null check. Null fields still produce
        // table entries with a null second argument.
        this.endTarget = value;
    }

    internal ObjectReference2 GetStartTarget()
    {
        return this.startTarget;
    }

    internal void SetStartTarget(ObjectReference2 value)
    {
        this.startTarget = value;
    }

    internal BooleanFlag2 GetStopTarget()
    {
        return this.stopTarget;
    }

    internal void SetStopTarget(BooleanFlag2 value)
    {
        this.stopTarget = value;
    }

    internal CounterHolder GetHeaderCell()
    {
        return this.headerCell;
    }

    internal void SetHeaderCell(CounterHolder value)
    {
        this.headerCell = value;
    }

    internal CounterHolder GetFooterCell()
    {
        return this.footerCell;
    }

    internal void SetFooterCell(CounterHolder value)
    {
        this.footerCell = value;
    }

    internal CounterHolder GetCaptionCell()
    {
        return this.captionCell;
    }

    internal void SetCaptionCell(CounterHolder value)
    {
        this.captionCell = value;
    }

    internal NamedTextValue GetLayoutInfo()
    {
        return this.layoutInfo;
    }

    internal void SetLayoutInfo(NamedTextValue value)
    {
        this.layoutInfo = value;
    }

    internal BooleanFlag2 GetAnchorTarget()
    {
        return this.anchorTarget;
    }

    internal void SetAnchorTarget(BooleanFlag2 value)
    {
        this.anchorTarget = value;
    }

    internal Alignment GetAlignment()
    {
        return this.alignment;
    }

    internal void SetAlignment(Alignment value)
    {
        this.alignment = value;
    }

    internal TextStyleNode GetRowContext()
    {
        return this.rowContext;
    }

    internal void SetRowContext(TextStyleNode value)
    {
        this.rowContext = value;
    }

    internal CounterHolder GetSectionTarget()
    {
        return this.sectionTarget;
    }

    internal void SetSectionTarget(CounterHolder value)
    {
        this.sectionTarget = value;
    }

    internal ResourceListProvider GetStyleInfo()
    {
        return this.styleInfo;
    }

    internal void SetStyleInfo(ResourceListProvider value)
    {
        this.styleInfo = value;
    }

    internal ColorSpaceInfo GetMetadataInfo()
    {
        return this.metadataInfo;
    }

    internal void SetMetadataInfo(ColorSpaceInfo value)
    {
        this.metadataInfo = value;
    }

    internal ChildContainer4 GetCaptionInfo()
    {
        return this.captionInfo;
    }

    internal void SetCaptionInfo(ChildContainer4 value)
    {
        this.captionInfo = value;
    }

    internal DocumentStyle GetSourceRange()
    {
        return this.sourceRange;
    }

    internal void SetSourceRange(DocumentStyle value)
    {
        this.sourceRange = value;
    }

    /// <summary>
    /// Replaces each control character from U+0000 to U+0008 with its own decoded string. The
    /// Replace calls run in sequence, so each later pass also scans text inserted by an earlier
    /// one. A null text throws NullReferenceException on the first call.
    /// </summary>
    private static string ReplaceControlCharacters(string text)
    {
        return text.Replace(new string('\0', 1), StringDecoder2.GetString(1580718818))
        .Replace(new string('\u0001', 1), StringDecoder2.GetString(1580718837))
        .Replace(new string('\u0002', 1), StringDecoder2.GetString(1580718732))
        .Replace(new string('\u0003', 1), StringDecoder2.GetString(1580718727))
        .Replace(new string('\u0004', 1), StringDecoder2.GetString(1580718750))
        .Replace(new string('\u0005', 1), StringDecoder2.GetString(1580718737))
        .Replace(new string('\u0006', 1), StringDecoder2.GetString(1580718760))
        .Replace(new string('\u0007', 1), StringDecoder2.GetString(1580718755))
        .Replace(new string('\b', 1), StringDecoder2.GetString(1580718778));
    }

    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> list = new List<PropertyEntry2>();
        // Entries are built in a fixed order. A non-null field whose type does not implement
        // INameProvider makes the cast throw InvalidCastException.
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719097), (INameProvider)this.endTarget));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580672333), (INameProvider)this.startTarget));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580672326), (INameProvider)this.stopTarget));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> list = new List<ConfigNode2>();
        // The same cast rule applies here with IGlyphTables, for every entry except the alignment.
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580718625), (IGlyphTables)this.headerCell));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672342), (IGlyphTables)this.footerCell));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672360), (IGlyphTables)this.captionCell));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672379), (IGlyphTables)this.layoutInfo));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672270), (IGlyphTables)this.anchorTarget));
        // Alignment is the only entry that is not cast: EnumConverter.gxqd turns the enum value
        // into the entry's second argument.
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672258), EnumConverter.gxqd(this.alignment)));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672279), (IGlyphTables)this.rowContext));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672293), (IGlyphTables)this.sectionTarget));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580718956), (IGlyphTables)this.styleInfo));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672304), (IGlyphTables)this.metadataInfo));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672459), (IGlyphTables)this.captionInfo));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672477), (IGlyphTables)this.sourceRange));
        // endTarget appears in both tables and comes last here, under the same decoded name used
        // in GetTablesA. startTarget and stopTarget appear only in GetTablesA.
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719097), (IGlyphTables)this.endTarget));
        return list.ToArray();
    }
}
