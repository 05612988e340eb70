/*
 * Holds table-level properties read from binary sprm entries, on top of those the TableProperties
 * base class reads. ApplyProperties first lets the base class read the entry list, then offers
 * each entry to a fresh TableFrameLayout, and keeps bidi, band counts and overlap from the entries
 * that the frame layout does not take. BuildLinkEntries lists the stored values as labelled
 * entries for display. WriteTableProperties writes the frame, indent width, borders and shading
 * into a container, but only when no style name is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

internal sealed class BindingInfo : TableProperties, IResources
{
    /// <summary>
    /// When true, BuildLinkEntries leaves out the layout-type entry; it is set only through the
    /// second constructor.
    /// </summary>
    private bool omitLayout;
    private NamedStringValue2 shading;
    private TableFrameLayout frameLayout;
    private BoolFlagValue extraFlag;
    private BoolFlagValue biDi;
    private CounterValue2 horizontalBands;
    private CounterValue2 verticalBands;
    /// <summary>
    /// Starts as NullValue and becomes Never only when ApplyProperties meets sprmTFNoAllowOverlap
    /// whose first operand byte is 1; any other byte leaves it unchanged.
    /// </summary>
    private BindingInfo.WtableOverlapType overlap = BindingInfo.WtableOverlapType.NullValue;

    internal BindingInfo()
    {
    }

    internal BindingInfo(bool omitLayout)
    {
        this.omitLayout = omitLayout;
    }

    public NamedStringValue2 GetShading2()
    {
        return shading;
    }

    public void SetShading(NamedStringValue2 value)
    {
        shading = value;
    }

    internal void ApplyProperties(DocumentSession session, List<SprmEntry> entries)
    {
        // The base class reads the same list first. A new frame layout is made on every call, so a
        // repeated call replaces it, while biDi, the band counts and overlap keep their earlier
        // values unless the new list sets them.
        base.ApplyTableSprms(session, entries);
        frameLayout = new TableFrameLayout();
        foreach (SprmEntry entry in entries)
        {
            // Entries the frame layout accepts are not looked at by the switch below.
            if (!frameLayout.ApplyTableProperty(entry))
            {
                switch ((SprmOperation)entry.GetSprm().GetCode())
                {
                    case SprmOperation.sprmTFBiDi:
                    case SprmOperation.sprmTFBiDi90:
                        // Reads the first two operand bytes as a UInt16 in the machine's byte
                        // order.
                        biDi = new BoolFlagValue(BitConverter.ToUInt16(entry.ToBytes(), 0));
                        break;
                    case SprmOperation.sprmTCHorzBands:
                        // Only the first operand byte is used as the band count.
                        horizontalBands = new CounterValue2(entry.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmTCVertBands:
                        verticalBands = new CounterValue2(entry.ToBytes()[0]);
                        break;
                    case SprmOperation.sprmTFNoAllowOverlap:
                        if (entry.ToBytes()[0] == 1)
                        {
                            overlap = BindingInfo.WtableOverlapType.Never;
                        }
                        break;
                }
            }
        }
        // A frame layout that produced no named entries is dropped, so WriteTableProperties skips
        // it and BuildLinkEntries gets null for it.
        if (ItemDescriptor4.CountNamedEntries(frameLayout) == 0)
        {
            frameLayout = null;
        }
    }

    public ItemDescriptor2[] BuildEntries()
    {
        // Returns no plain entries; every property is reported through BuildLinkEntries.
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Entries are added in a fixed order, and each pairs a decoded label with a field or a
        // base-class value, which may be null.
        List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662818), shading));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662835), frameLayout));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662982), ItemDescriptor2.GetDescriptionText<BindingInfo.WtableOverlapType>(overlap)));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662993), extraFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663012), biDi));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663031), horizontalBands));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662937), verticalBands));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662947), GetTableWidth()));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672304), GetTableBorders()));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662964), GetTableWidthAfter()));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663619), GetWidthIndent()));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663638), GetShading()));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672978), GetShadingInfo()));
        if (!omitLayout)
        {
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663649), ItemDescriptor2.GetDescriptionText<TableProperties.WtableLayoutTypeType>(GetLayoutType())));
        }
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663665), GetColumns()));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663552), GetLook()));
        return entries.ToArray();
    }

    /// <summary>
    /// Dxa and Nil widths are divided by 20, so 1440 becomes 72 before FormatFloatTagged. Pct
    /// widths are divided by 50 and get a decoded suffix, so 2500 gives "50" followed by that
    /// suffix. Any other type yields a fixed decoded text.
    /// </summary>
    internal static string FormatWidth(TableWidthProperty.WtableWidthPropertyType type, int width)
    {
        switch (type)
        {
            case TableWidthProperty.WtableWidthPropertyType.Nil:
            case TableWidthProperty.WtableWidthPropertyType.Dxa:
                return NumberText.FormatFloatTagged(width / 20f);
            case TableWidthProperty.WtableWidthPropertyType.Pct:
                return (width / 50f).ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580711229);
            default:
                return StringDecoder2.GetString(1580722351);
        }
    }

    internal void WriteTableProperties(RtfContainer container, StyleCatalog2 catalog, string styleName)
    {
        // Nothing at all is written when a non-empty style name is given.
        if (styleName != null && styleName.Length > 0)
        {
            return;
        }
        if (frameLayout != null)
        {
            frameLayout.ProcessStyle(container, catalog);
        }
        if (GetWidthIndent() != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718191), FormatWidth(GetWidthIndent().GetWidthType(), GetWidthIndent().GetWidth().GetValue())));
        }
        if (GetTableBorders() != null)
        {
            GetTableBorders().WriteTo(container);
        }
        if (GetShadingInfo() != null)
        {
            GetShadingInfo().WriteTo(container);
        }
    }

    /// <summary>
    /// Description texts label the overlap setting when it is listed; NullValue is the default
    /// until an overlap sprm sets Never.
    /// </summary>
    internal enum WtableOverlapType
    {
        [Description("never")]
        Never = 0,
        [Description("null value")]
        NullValue = 1,
    }
}
