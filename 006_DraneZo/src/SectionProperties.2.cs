/*
 * Holds a section's settings, fills them from the sprm list of a PageRecord and exposes them as
 * named child rules. ParseSectionProperties offers each sprm to eight property groups in a fixed
 * order. It handles a few flag and break-type codes itself, then sets any group left with no
 * properties to null. GetRules lists the fields under looked-up names in a fixed order, and
 * GetSheets is always empty.
 */
using System.ComponentModel;

internal sealed class SectionProperties : IStyleCatalog
{
    /// <summary>
    /// Each member carries a Description text alongside its name.
    /// </summary>
    internal enum WsectionMarkValue
    {
        [Description("nextPage")]
        Next_page,
        [Description("nextColumn")]
        Next_column,
        [Description("continuous")]
        Continuous,
        [Description("evenPage")]
        Even_page,
        [Description("oddPage")]
        Odd_page,
        [Description("null value")]
        NullValue
    }

    private WiType defaultHeader;

    private WiType defaultFooter;

    private NumberingProperties2 numbering;

    private NumberingProperties2 secondaryNumbering;

    /// <summary>
    /// Stays NullValue unless an sprmSBkc sprm with operand 0 to 4 is parsed.
    /// </summary>
    private WsectionMarkValue sectionMark = WsectionMarkValue.NullValue;

    private WmbValue pageBorders;

    private WdsndValue columns;

    private WcmnspValue extraProperties;

    private PageBorderProperties pageNumbering;

    private LineNumberSettings lineNumbers;

    private PageNumbering pageNumberFormat;

    private WrsidcltValue docGrid;

    private BoolSetting firstFlag;

    private VerticalJustification verticalJustification;

    private BoolSetting secondFlag;

    private BoolSetting titlePage;

    private TextDirectionStyle textDirection;

    private BoolSetting bidi;

    private BoolSetting rtlGutter;

    private WnrlValue lineSettings;

    public WiType GetDefaultHeader()
    {
        return defaultHeader;
    }

    public void SetDefaultHeader(WiType value)
    {
        defaultHeader = value;
    }

    public WiType GetDefaultFooter()
    {
        return defaultFooter;
    }

    public void SetDefaultFooter(WiType value)
    {
        defaultFooter = value;
    }

    public WmbValue GetPageBorders()
    {
        return pageBorders;
    }

    public void SetPageBorders(WmbValue value)
    {
        pageBorders = value;
    }

    public WdsndValue GetColumns()
    {
        return columns;
    }

    public void SetColumns(WdsndValue value)
    {
        columns = value;
    }

    public PageBorderProperties GetPageNumbering()
    {
        return pageNumbering;
    }

    public void SetPageNumbering(PageBorderProperties value)
    {
        pageNumbering = value;
    }

    public WrsidcltValue GetDocGrid()
    {
        return docGrid;
    }

    public void SetDocGrid(WrsidcltValue value)
    {
        docGrid = value;
    }

    public VerticalJustification GetVerticalJustification()
    {
        return verticalJustification;
    }

    public void SetVerticalJustification(VerticalJustification value)
    {
        verticalJustification = value;
    }

    public BoolSetting GetRtlGutter()
    {
        return titlePage;
    }

    public void SetRtlGutter(BoolSetting value)
    {
        titlePage = value;
    }

    internal void ParseSectionProperties(Document8 document, PageRecord record)
    {
        // The eight groups are rebuilt on every call, so a second parse discards their earlier
        // contents. The flag fields set in the switch below are not reset and keep earlier values
        // unless overwritten.
        pageNumbering = new PageBorderProperties();
        docGrid = new WrsidcltValue();
        columns = new WdsndValue();
        pageBorders = new WmbValue();
        lineSettings = new WnrlValue();
        numbering = new NumberingProperties2();
        extraProperties = new WcmnspValue();
        pageNumberFormat = new PageNumbering();
        // Sprms are handled in list order, so when two set the same flag, the later one wins.
        foreach (BlockItem item in record.GetSprms())
        {
            // The || chain short-circuits: an sprm goes to a later group only if every earlier
            // group rejected it. The switch below sees only sprms that no group accepted.
            if (columns.ApplyColumnSprm(item) || docGrid.ApplyDocGridSprm(item) || pageNumbering.ApplyBorderSprm(item) || lineSettings.ApplyLineSprm(item) || pageNumberFormat.ApplyPageNumberSprm(item) || numbering.TryApply(item) || pageBorders.ApplyPageBorderSprm(item) || extraProperties.ApplySprm(item))
            {
                continue;
            }
            // Every case except sprmSBkc continues the loop; only sprmSBkc breaks out to the
            // operand switch below.
            switch ((SprmCode)item.GetCode().GetValue())
            {
            case SprmCode.sprmOldLineWidth:
                continue;
            case SprmCode.sprmSFTitlePage:
                // Only the first operand byte is read, passed to BoolSetting as an int.
                titlePage = new BoolSetting((int)item.GetOperand()[0]);
                continue;
            case SprmCode.sprmSFBiDi:
                bidi = new BoolSetting((int)item.GetOperand()[0]);
                continue;
            case SprmCode.sprmSVjc:
                // The first operand byte is cast straight to the enum, with no range check here.
                verticalJustification = new VerticalJustification((VerticalJustification.WverticalJustificationValue)item.GetOperand()[0]);
                continue;
            case SprmCode.sprmSFRTLGutter:
                rtlGutter = new BoolSetting((int)item.GetOperand()[0]);
                continue;
            case SprmCode.sprmSBkc:
                break;
            default:
                continue;
            }
            // The operand codes do not follow the enum's declaration order, so the enum's numeric
            // value cannot stand in for the operand. Values above 4 leave sectionMark unchanged.
            switch (item.GetOperand()[0])
            {
            case 0:
                sectionMark = WsectionMarkValue.Continuous;
                break;
            case 1:
                sectionMark = WsectionMarkValue.Next_column;
                break;
            case 2:
                sectionMark = WsectionMarkValue.Next_page;
                break;
            case 3:
                sectionMark = WsectionMarkValue.Even_page;
                break;
            case 4:
                sectionMark = WsectionMarkValue.Odd_page;
                break;
            }
        }
        // A group that no sprm filled is set to null, so its rule in GetRules carries null.
        // CountProperties decides what counts as filled.
        if (ChildNode2.CountProperties(pageNumbering) == 0)
        {
            pageNumbering = null;
        }
        if (ChildNode2.CountProperties(docGrid) == 0)
        {
            docGrid = null;
        }
        if (ChildNode2.CountProperties(columns) == 0)
        {
            columns = null;
        }
        if (ChildNode2.CountProperties(pageBorders) == 0)
        {
            pageBorders = null;
        }
        if (ChildNode2.CountProperties(lineSettings) == 0)
        {
            lineSettings = null;
        }
        if (ChildNode2.CountProperties(numbering) == 0)
        {
            numbering = null;
        }
        if (ChildNode2.CountProperties(extraProperties) == 0)
        {
            extraProperties = null;
        }
        if (ChildNode2.CountProperties(pageNumberFormat) == 0)
        {
            pageNumberFormat = null;
        }
    }

    /// <summary>
    /// This type has no sheet entries.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    /// <summary>
    /// Returns twenty rules in a fixed order, and null fields are still listed. secondaryNumbering,
    /// lineNumbers, firstFlag, secondFlag and textDirection are not assigned anywhere in this
    /// class, so they keep their default values.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        System.Collections.Generic.List<ChildNode2> obj = new System.Collections.Generic.List<ChildNode2>();
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722898), defaultHeader));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722892), defaultFooter));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722886), numbering));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722743), secondaryNumbering));
        // sectionMark is an enum, so it is converted through NameValuePair2.FromEnum rather than
        // passed directly.
        obj.Add(new ChildNode2(StringTable5.Lookup(-844747364), NameValuePair2.FromEnum(sectionMark)));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722727), pageBorders));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722706), columns));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722702), extraProperties));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722813), pageNumbering));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722797), lineNumbers));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722781), pageNumberFormat));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722765), docGrid));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722760), firstFlag));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722615), verticalJustification));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722596), secondFlag));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722580), titlePage));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844724274), textDirection));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844727922), bidi));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722562), rtlGutter));
        obj.Add(new ChildNode2(StringTable5.Lookup(-844722674), lineSettings));
        return obj.ToArray();
    }
}

/// <summary>
/// Wraps one value of type T that is set at construction and can afterwards only be read through
/// GetValue.
/// </summary>
internal class ValueHolder2<T>
{
    private T value;

    public ValueHolder2(T value)
    {
        this.value = value;
    }

    internal T GetValue()
    {
        return value;
    }
}
