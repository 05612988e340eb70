/*
 * Collects a section's page margins, header and footer distances and gutter from sprm entries and
 * turns them into output entries. TryParseSprm fills one field per entry, BuildEntries lists all
 * seven values in a fixed order, and ApplyBorders writes distance entries into a container for one
 * of three modes, taking page border width and spacing into account when the section has a border
 * set. A field whose sprm never arrived stays null.
 */
using System;
using System.Collections.Generic;

internal sealed class PageMarginProperties : IResources
{
    /// <summary>
    /// Top and bottom are AbsolutePosition values read as signed; the other five are ScoreValue
    /// values read as unsigned, matching TryParseSprm.
    /// </summary>
    private AbsolutePosition topMargin;
    private ScoreValue rightMargin;
    private AbsolutePosition bottomMargin;
    private ScoreValue leftMargin;
    private ScoreValue headerDistance;
    private ScoreValue footerDistance;
    private ScoreValue gutter;

    /// <summary>
    /// Maps one sprm entry onto a field and reports whether its code is one of the seven handled;
    /// any other code returns false and leaves every field unchanged. A repeated code overwrites
    /// the earlier value.
    /// </summary>
    internal bool TryParseSprm(SprmEntry entry)
    {
        SprmOperation operation = (SprmOperation)entry.GetSprm().GetCode();
        switch (operation)
        {
            case SprmOperation.sprmSDyaTop:
                // Top and bottom read the first two bytes as signed: on a little-endian host 0x18
                // 0xFC gives -1000, while the same bytes in a ScoreValue case below give 64536.
                topMargin = new AbsolutePosition((int)BitConverter.ToInt16(entry.ToBytes(), 0));
                return true;
            case SprmOperation.sprmSDyaBottom:
                bottomMargin = new AbsolutePosition((int)BitConverter.ToInt16(entry.ToBytes(), 0));
                return true;
            case SprmOperation.sprmSDxaRight:
                rightMargin = new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 0));
                return true;
            case SprmOperation.sprmSDxaLeft:
                leftMargin = new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 0));
                return true;
            case SprmOperation.sprmSDyaHdrTop:
                headerDistance = new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 0));
                return true;
            case SprmOperation.sprmSDyaHdrBottom:
                footerDistance = new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 0));
                return true;
            case SprmOperation.sprmSDzaGutter:
                gutter = new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 0));
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns seven descriptors in the order top, right, bottom, left, header, footer, gutter; an
    /// unparsed field is passed in as null rather than skipped.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> entries = new List<ItemDescriptor2>();
        entries.Add(new ItemDescriptor2(StringDecoder2.DecodeString(1580697898), (IIdentified2)topMargin));
        entries.Add(new ItemDescriptor2(StringDecoder2.DecodeString(1580719903), (IIdentified2)rightMargin));
        entries.Add(new ItemDescriptor2(StringDecoder2.DecodeString(1580719880), (IIdentified2)bottomMargin));
        entries.Add(new ItemDescriptor2(StringDecoder2.DecodeString(1580725851), (IIdentified2)leftMargin));
        entries.Add(new ItemDescriptor2(StringDecoder2.DecodeString(1580671331), (IIdentified2)headerDistance));
        entries.Add(new ItemDescriptor2(StringDecoder2.DecodeString(1580671350), (IIdentified2)footerDistance));
        entries.Add(new ItemDescriptor2(StringDecoder2.DecodeString(1580671237), (IIdentified2)gutter));
        return entries.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Always empty; these properties add no link entries.
        return new ItemDescriptor4[0];
    }

    /// <summary>
    /// Writes distance entries into container according to mode, using the border set returned by
    /// section.GetTabStops. A mode matching none of the three branches, or the third mode with no
    /// border set, adds nothing.
    /// </summary>
    internal void ApplyBorders(RtfContainer container, StyleCatalog2 styles, string mode, SectionProperties section)
    {
        PageBorderProperties borders = section.GetTabStops();
        // A null or empty mode takes the same string the second branch tests, so it follows the
        // default path.
        if (mode == null || mode.Length == 0)
        {
            mode = StringDecoder2.DecodeString(1580716094);
        }
        // First mode: header and footer distances as stored, then right and left margins adjusted
        // for a border on that side. Here each value is written only when its field was parsed.
        if (mode == StringDecoder2.DecodeString(1580716076))
        {
            if (headerDistance != null)
            {
                container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725995), NumberText.FormatFloatTagged(headerDistance.GetScaledValue())));
            }
            if (footerDistance != null)
            {
                container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725792), NumberText.FormatFloatTagged(footerDistance.GetScaledValue())));
            }
            if (rightMargin != null)
            {
                // With a right border and Offset 0 the entry is the border spacing alone;
                // otherwise width divided by 8 and spacing come off the margin, e.g. margin 72,
                // width 12, spacing 4 gives 72 - 1.5 - 4 = 66.5.
                if (borders != null && borders.RightBorder() != null)
                {
                    if ((int)borders.Offset() == 0)
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725982), NumberText.FormatFloatTagged((float)borders.RightBorder().GetSpacing().ToPoints())));
                    }
                    else
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725982), NumberText.FormatFloatTagged(rightMargin.GetScaledValue() - (float)borders.RightBorder().GetWidth() / 8f - (float)borders.RightBorder().GetSpacing().ToPoints())));
                    }
                }
                else
                {
                    container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725982), NumberText.FormatFloatTagged(rightMargin.GetScaledValue())));
                }
            }
            if (leftMargin != null)
            {
                // Same rule as the right side, using the left border and margin.
                if (borders != null && borders.LeftBorder() != null)
                {
                    if ((int)borders.Offset() == 0)
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725964), NumberText.FormatFloatTagged((float)borders.LeftBorder().GetSpacing().ToPoints())));
                    }
                    else
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725964), NumberText.FormatFloatTagged(leftMargin.GetScaledValue() - (float)borders.LeftBorder().GetWidth() / 8f - (float)borders.LeftBorder().GetSpacing().ToPoints())));
                    }
                }
                else
                {
                    container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725964), NumberText.FormatFloatTagged(leftMargin.GetScaledValue())));
                }
            }
        }
        else if (mode == StringDecoder2.DecodeString(1580716094))
        {
            // Default mode. When a border set exists, only sides that have a border produce
            // entries; margins on borderless sides are not written at all.
            if (borders != null)
            {
                if (borders.TopBorder() != null)
                {
                    // Offset 0: the header entry is top border spacing minus header distance
                    // (spacing 4, header 36 gives -32), and the second entry gets the top margin
                    // less spacing and width/8. Otherwise the header entry takes the top margin
                    // less header distance, spacing and width/8, and the second entry is the
                    // spacing alone.
                    if ((int)borders.Offset() == 0)
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725995), NumberText.FormatFloatTagged((float)borders.TopBorder().GetSpacing().ToPoints() - headerDistance.GetScaledValue())));
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724495), NumberText.FormatFloatTagged(topMargin.GetPoints() - (float)borders.TopBorder().GetSpacing().ToPoints() - (float)borders.TopBorder().GetWidth() / 8f)));
                    }
                    else
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725995), NumberText.FormatFloatTagged(topMargin.GetPoints() - headerDistance.GetScaledValue() - (float)borders.TopBorder().GetSpacing().ToPoints() - (float)borders.TopBorder().GetWidth() / 8f)));
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724495), NumberText.FormatFloatTagged((float)borders.TopBorder().GetSpacing().ToPoints())));
                    }
                }
                if (borders.BottomBorder() != null)
                {
                    // Mirrors the top border logic for the bottom, using footer distance and the
                    // bottom margin.
                    if ((int)borders.Offset() == 0)
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725792), NumberText.FormatFloatTagged((float)borders.BottomBorder().GetSpacing().ToPoints() - footerDistance.GetScaledValue())));
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724555), NumberText.FormatFloatTagged(bottomMargin.GetPoints() - (float)borders.BottomBorder().GetSpacing().ToPoints() - (float)borders.BottomBorder().GetWidth() / 8f)));
                    }
                    else
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725792), NumberText.FormatFloatTagged(bottomMargin.GetPoints() - footerDistance.GetScaledValue() - (float)borders.BottomBorder().GetSpacing().ToPoints() - (float)borders.BottomBorder().GetWidth() / 8f)));
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724555), NumberText.FormatFloatTagged((float)borders.BottomBorder().GetSpacing().ToPoints())));
                    }
                }
                if (borders.LeftBorder() != null)
                {
                    // For left and right here, Offset 0 gives margin minus width/8 and spacing,
                    // and any other offset gives spacing alone, the reverse of the first mode's
                    // margin entries.
                    if ((int)borders.Offset() == 0)
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724566), NumberText.FormatFloatTagged(leftMargin.GetScaledValue() - (float)borders.LeftBorder().GetWidth() / 8f - (float)borders.LeftBorder().GetSpacing().ToPoints())));
                    }
                    else
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724566), NumberText.FormatFloatTagged((float)borders.LeftBorder().GetSpacing().ToPoints())));
                    }
                }
                if (borders.RightBorder() != null)
                {
                    if ((int)borders.Offset() == 0)
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724579), NumberText.FormatFloatTagged(rightMargin.GetScaledValue() - (float)borders.RightBorder().GetWidth() / 8f - (float)borders.RightBorder().GetSpacing().ToPoints())));
                    }
                    else
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724579), NumberText.FormatFloatTagged((float)borders.RightBorder().GetSpacing().ToPoints())));
                    }
                }
            }
            else
            {
                // No border set: top and bottom entries come from the raw GetTwips and GetValue
                // numbers, divided by 20.
                if (topMargin != null)
                {
                    if (headerDistance != null)
                    {
                        // More than two columns in the primary frame adds half the difference
                        // instead: top 1440 and header 720 give (1440 + 360) / 20 = 90.
                        if (section.GetPrimaryFrame() != null && section.GetPrimaryFrame().GetColumns().Count > 2)
                        {
                            if (topMargin.GetTwips() > (long)headerDistance.GetValue())
                            {
                                container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725995), NumberText.FormatFloatTagged((topMargin.GetTwips() + (topMargin.GetTwips() - (long)headerDistance.GetValue()) / 2f) / 20f)));
                            }
                            // When header exceeds top the roles swap: header 1440, top 720 also
                            // gives 90. Equal values write no header entry.
                            if ((long)headerDistance.GetValue() > topMargin.GetTwips())
                            {
                                container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725995), NumberText.FormatFloatTagged(((float)headerDistance.GetValue() + ((long)headerDistance.GetValue() - topMargin.GetTwips()) / 2f) / 20f)));
                            }
                        }
                        else
                        {
                            // Two or fewer columns, or no primary frame, uses the plain
                            // difference: top 1440 and header 720 give 36.
                            container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725995), NumberText.FormatFloatTagged((topMargin.GetTwips() - (long)headerDistance.GetValue()) / 20f)));
                        }
                    }
                    else
                    {
                        // Without a header distance, the top margin's GetPoints value is written
                        // alone.
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725995), NumberText.FormatFloatTagged(topMargin.GetPoints())));
                    }
                }
                if (bottomMargin != null)
                {
                    if (footerDistance != null)
                    {
                        // Plain difference as for the top: bottom 1440 and footer 720 give 36.
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725792), NumberText.FormatFloatTagged((bottomMargin.GetTwips() - (long)footerDistance.GetValue()) / 20f)));
                    }
                    else
                    {
                        container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580725792), NumberText.FormatFloatTagged(bottomMargin.GetPoints())));
                    }
                }
            }
        }
        else if (mode == StringDecoder2.DecodeString(1580716182) && borders != null)
        {
            // Third mode, entered only with a border set: left and right border entries exactly as
            // in the default mode; top and bottom are not written.
            if (borders.LeftBorder() != null)
            {
                if ((int)borders.Offset() == 0)
                {
                    container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724566), NumberText.FormatFloatTagged(leftMargin.GetScaledValue() - (float)borders.LeftBorder().GetWidth() / 8f - (float)borders.LeftBorder().GetSpacing().ToPoints())));
                }
                else
                {
                    container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724566), NumberText.FormatFloatTagged((float)borders.LeftBorder().GetSpacing().ToPoints())));
                }
            }
            if (borders.RightBorder() != null)
            {
                if ((int)borders.Offset() == 0)
                {
                    container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724579), NumberText.FormatFloatTagged(rightMargin.GetScaledValue() - (float)borders.RightBorder().GetWidth() / 8f - (float)borders.RightBorder().GetSpacing().ToPoints())));
                }
                else
                {
                    container.AddItem(new TextDefaults(StringDecoder2.DecodeString(1580724579), NumberText.FormatFloatTagged((float)borders.RightBorder().GetSpacing().ToPoints())));
                }
            }
        }
    }
}
