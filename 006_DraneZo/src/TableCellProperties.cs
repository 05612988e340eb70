/*
 * Holds the properties of one table cell, which ReadTableProperties fills from a list of sprm
 * records and which are then output either as descriptor entries or as RTF items. Reading walks
 * the records in list order and overwrites fields as it goes, so a later record for the same
 * property wins. After that loop it derives the preferred width and the column span from the grid
 * widths. Writing emits each property only when its field is set, and a horizontal merge triggers
 * a walk over the following paragraphs to count the merged cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

internal sealed class TableCellProperties : IResources
{
    private TableWidthProperty preferredWidth;
    private CounterValue2 columnSpan;
    private ChildSlots borders;
    private PatternFill shading;
    private BoolFlagValue lockedFlag;
    private TableCellFormatter margins;
    private TextDirectionHolder textDirection;
    private BoolFlagValue fitText;
    private VerticalJustificationProperty verticalAlignment;
    /// <summary>
    /// NullValue marks a cell with no merge, and WriteTableProperties skips the merge output for
    /// it.
    /// </summary>
    private WMergeType horizontalMerge = WMergeType.NullValue;
    private WMergeType verticalMerge = WMergeType.NullValue;

    public TableCellProperties()
    {
    }

    public CounterValue2 GetColumnSpan()
    {
        return columnSpan;
    }

    public void SetColumnSpan(CounterValue2 value)
    {
        columnSpan = value;
    }

    public WMergeType GetHorizontalMerge()
    {
        return horizontalMerge;
    }

    public void SetHorizontalMerge(WMergeType value)
    {
        horizontalMerge = value;
    }

    public WMergeType GetVerticalMerge()
    {
        return verticalMerge;
    }

    public void SetVerticalMerge(WMergeType value)
    {
        verticalMerge = value;
    }

    public TextDirectionHolder GetTextDirection()
    {
        return textDirection;
    }

    public void SetTextDirection(TextDirectionHolder value)
    {
        textDirection = value;
    }

    internal void ReadTableProperties(DocumentSession session, EntryList2 sprms, int cellIndex, int gridIndex, short[] gridWidths)
    {
        // A width of 0 in Dxa units is used when no record supplies a width.
        short width = 0;
        PackedOptions.RecordCategory widthKind = PackedOptions.RecordCategory.Dxa;
        // Margins start fresh on every read and are set back to null at the end if no record set
        // any of them.
        margins = new TableCellFormatter();

        foreach (SprmEntry entry in sprms.GetItems())
        {
            SprmOperation operation = (SprmOperation)entry.GetSprm().GetOpcode();
            switch (operation)
            {
                case SprmOperation.sprmTDefTable:
                {
                    RowCounter definition = new RowCounter();
                    BinaryReader reader = new BinaryReader(new MemoryStream(entry.ToBytes()));
                    // The definition is parsed from the entry's raw bytes; cellIndex must be valid
                    // for its cells, and cellIndex + 1 for its boundaries.
                    definition.ReadFrom(reader);
                    PageRecord cell = definition.GetCells()[cellIndex];
                    // The width is the distance between the cell's two boundaries: boundaries 0,
                    // 1440 and 3600 give cell 1 a width of 2160. The difference is cast to short.
                    width = (short)(definition.GetBoundaries()[cellIndex + 1] - definition.GetBoundaries()[cellIndex]);
                    widthKind = cell.GetHeader().GetCategory();

                    // Phase values other than the three listed leave any earlier alignment
                    // unchanged; the same holds for the direction and level switches below.
                    switch (cell.GetHeader().GetPhase())
                    {
                        case PackedOptions.RecordPhase.Bottom:
                            verticalAlignment = new VerticalJustificationProperty(VerticalJustificationProperty.WverticalJustificationValue.Bottom);
                            break;
                        case PackedOptions.RecordPhase.Center:
                            verticalAlignment = new VerticalJustificationProperty(VerticalJustificationProperty.WverticalJustificationValue.Center);
                            break;
                        case PackedOptions.RecordPhase.Top:
                            verticalAlignment = new VerticalJustificationProperty(VerticalJustificationProperty.WverticalJustificationValue.Top);
                            break;
                    }

                    switch (cell.GetHeader().GetKind())
                    {
                        case PackedOptions.RecordKind.BottomToTopLeftToRight:
                            textDirection = new TextDirectionHolder(TextDirectionHolder.WtextDirectionValue.BottomToTopLeftToRight);
                            break;
                        case PackedOptions.RecordKind.LeftToRightTopToBottom:
                            textDirection = new TextDirectionHolder(TextDirectionHolder.WtextDirectionValue.LeftToRightTopToBottom);
                            break;
                        case PackedOptions.RecordKind.LeftToRightTopToBottomVertical:
                            textDirection = new TextDirectionHolder(TextDirectionHolder.WtextDirectionValue.LeftToRightTopToBottomVertical);
                            break;
                        case PackedOptions.RecordKind.TopToBottomRightToLeft:
                            textDirection = new TextDirectionHolder(TextDirectionHolder.WtextDirectionValue.TopToBottomRightToLeft);
                            break;
                        case PackedOptions.RecordKind.TopToBottomRightToLeftVertical:
                            textDirection = new TextDirectionHolder(TextDirectionHolder.WtextDirectionValue.TopToBottomRightToLeftVertical);
                            break;
                    }

                    switch (cell.GetHeader().GetLevel())
                    {
                        case PackedOptions.RecordLevel.Continue:
                            verticalMerge = WMergeType.Continue;
                            break;
                        case PackedOptions.RecordLevel.Restart:
                            verticalMerge = WMergeType.Restart;
                            break;
                    }

                    // The header's hidden flag becomes the fit-text value and its locked flag
                    // becomes the locked value; a later sprmTFitText record can still replace fit
                    // text.
                    fitText = new BoolFlagValue(cell.GetHeader().GetIsHidden());
                    lockedFlag = new BoolFlagValue(cell.GetHeader().GetIsLocked());
                    break;
                }
                case SprmOperation.sprmTDefTableShd:
                    // Each shading record holds a run of 4-byte patterns. The first record is
                    // indexed by cellIndex and the second and third by cellIndex minus 21 and
                    // minus 43, and SetShading falls back to the first pattern when the index is
                    // out of range.
                    SetShading(entry.ToBytes(), cellIndex);
                    break;
                case SprmOperation.sprmTDefTableShd2nd:
                    SetShading(entry.ToBytes(), cellIndex - 21);
                    break;
                case SprmOperation.sprmTDefTableShd3rd:
                    SetShading(entry.ToBytes(), cellIndex - 43);
                    break;
                case SprmOperation.sprmTCellWidth:
                {
                    // Bytes 1 and 2 give a half-open cell range: with 2 and 5 the record applies
                    // only to cells 2, 3 and 4. The same check guards the alignment, padding and
                    // border records.
                    if (cellIndex < entry.ToBytes()[1] || cellIndex >= entry.ToBytes()[2])
                    {
                        break;
                    }
                    // Byte 3 holds the width kind and bytes 4-5 the width, read by BitConverter in
                    // platform byte order; this replaces a width from a sprmTDefTable record that
                    // came earlier in the list.
                    widthKind = (PackedOptions.RecordCategory)entry.ToBytes()[3];
                    width = BitConverter.ToInt16(entry.ToBytes(), 4);
                    break;
                }
                case SprmOperation.sprmTVertAlign:
                {
                    if (cellIndex < entry.ToBytes()[1] || cellIndex >= entry.ToBytes()[2])
                    {
                        break;
                    }
                    byte alignment = entry.ToBytes()[3];
                    // Codes 0, 1 and 2 map to top, center and bottom; any other code keeps the
                    // previous alignment.
                    switch (alignment)
                    {
                        case 0:
                            verticalAlignment = new VerticalJustificationProperty(VerticalJustificationProperty.WverticalJustificationValue.Top);
                            break;
                        case 1:
                            verticalAlignment = new VerticalJustificationProperty(VerticalJustificationProperty.WverticalJustificationValue.Center);
                            break;
                        case 2:
                            verticalAlignment = new VerticalJustificationProperty(VerticalJustificationProperty.WverticalJustificationValue.Bottom);
                            break;
                    }
                    break;
                }
                case SprmOperation.sprmTFitText:
                {
                    // This record keeps its range in bytes 0 and 1 and its flag in byte 2, one
                    // byte earlier than the other range records.
                    if (cellIndex < entry.ToBytes()[0] || cellIndex >= entry.ToBytes()[1])
                    {
                        break;
                    }
                    fitText = new BoolFlagValue((int)entry.ToBytes()[2]);
                    break;
                }
                case SprmOperation.sprmTCellPadding:
                {
                    // The padding is read from offset 5 before the range check, so the entry needs
                    // at least 7 bytes even when this cell lies outside the range.
                    short padding = BitConverter.ToInt16(entry.ToBytes(), 5);
                    if (cellIndex < entry.ToBytes()[1] || cellIndex >= entry.ToBytes()[2])
                    {
                        break;
                    }
                    // Byte 3 is a side bitmask, and each set bit stores the same Dxa padding on
                    // one margin; a value of 6 sets both the left and the right cell margin.
                    byte sides = entry.ToBytes()[3];
                    if ((sides & 1) == 1)
                    {
                        margins.SetPreferredWidth(new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Dxa, padding));
                    }
                    if ((sides & 2) == 2)
                    {
                        margins.SetLeftCellMargin(new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Dxa, padding));
                    }
                    if ((sides & 4) == 4)
                    {
                        margins.SetRightCellMargin(new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Dxa, padding));
                    }
                    if ((sides & 8) == 8)
                    {
                        margins.SetBottomCellMargin(new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Dxa, padding));
                    }
                    break;
                }
                case SprmOperation.sprmTSetBrc:
                {
                    _ = entry.ToBytes()[3];
                    if (cellIndex < entry.ToBytes()[1] || cellIndex >= entry.ToBytes()[2])
                    {
                        break;
                    }
                    // Eight border bytes are copied from offset 4, so the entry must be at least
                    // 12 bytes long.
                    byte[] border = new byte[8];
                    // The slot set is created on the first matching border record and shared by
                    // later ones, so each matching side is kept.
                    if (borders == null)
                    {
                        borders = new ChildSlots();
                    }
                    Array.Copy(entry.ToBytes(), 4, border, 0, 8);
                    byte side = entry.ToBytes()[3];
                    // The side byte is a bitmask, so one record may set several sides.
                    if ((side & 1) == 1)
                    {
                        // Bits 1 through 32 map in turn to the header, footer, sidebar, toolbar,
                        // banner and widget slots, and each set bit gets its own BorderProperties
                        // built from the same bytes.
                        borders.SetHeader(new BorderProperties(border));
                    }
                    if ((side & 2) == 2)
                    {
                        borders.SetFooter(new BorderProperties(border));
                    }
                    if ((side & 4) == 4)
                    {
                        borders.SetSidebar(new BorderProperties(border));
                    }
                    if ((side & 8) == 8)
                    {
                        borders.SetToolbar(new BorderProperties(border));
                    }
                    if ((side & 16) == 16)
                    {
                        borders.SetBanner(new BorderProperties(border));
                    }
                    if ((side & 32) == 32)
                    {
                        borders.SetWidget(new BorderProperties(border));
                    }
                    break;
                }
            }
        }

        TableWidthProperty.WtableWidthPropertyType widthType = TableWidthProperty.WtableWidthPropertyType.Dxa;
        // DxaSys is written as Dxa, and any category not listed keeps the Dxa default.
        switch (widthKind)
        {
            case PackedOptions.RecordCategory.Auto:
                widthType = TableWidthProperty.WtableWidthPropertyType.Auto;
                break;
            case PackedOptions.RecordCategory.Dxa:
                widthType = TableWidthProperty.WtableWidthPropertyType.Dxa;
                break;
            case PackedOptions.RecordCategory.DxaSys:
                widthType = TableWidthProperty.WtableWidthPropertyType.Dxa;
                break;
            case PackedOptions.RecordCategory.Nil:
                widthType = TableWidthProperty.WtableWidthPropertyType.Nil;
                break;
            case PackedOptions.RecordCategory.Percent:
                widthType = TableWidthProperty.WtableWidthPropertyType.Pct;
                break;
        }
        preferredWidth = new TableWidthProperty(widthType, width);

        // The span counts how many grid columns, starting at gridIndex, it takes to reach the cell
        // width. With grid widths 1000, 1000, 1000, gridIndex 0 and width 2500, the sum grows
        // 1000, 2000, 3000 and the span ends at 3. A width no wider than its own column, or a
        // gridIndex past the grid, gives 1; if the grid runs out first, the span stops at the
        // number of remaining columns.
        int span = 1;
        if (gridIndex < gridWidths.Length && width > gridWidths[gridIndex])
        {
            int covered = gridWidths[gridIndex];
            for (int column = gridIndex + 1; column < gridWidths.Length; column++)
            {
                span++;
                covered += gridWidths[column];
                if (covered >= width)
                {
                    break;
                }
            }
        }
        columnSpan = new CounterValue2(span);

        // A margins object with no named entries is dropped, so neither output path writes an
        // empty margin block.
        if (ItemDescriptor4.CountNamedEntries(margins) == 0)
        {
            margins = null;
        }
    }

    private void SetShading(byte[] data, int index)
    {
        byte[] pattern = new byte[4];
        // A negative index, or one whose 4-byte slot would run past the data, falls back to the
        // first pattern: with 12 bytes, index 2 reads bytes 8-11 while index 3 reads bytes 0-3.
        if (index < 0 || (index + 1) * pattern.Length > data.Length)
        {
            index = 0;
        }
        Array.Copy(data, index * pattern.Length, pattern, 0, pattern.Length);
        shading = new PatternFill(pattern);
    }

    public ItemDescriptor2[] BuildEntries()
    {
        // This class contributes no plain entries; all of its data goes out through
        // BuildLinkEntries.
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Always eleven entries in a fixed order, null fields included; the two merge values are
        // passed through GetDescriptionText instead of as objects.
        List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663314), preferredWidth));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663332), columnSpan));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663349), ItemDescriptor2.GetDescriptionText<WMergeType>(horizontalMerge)));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663496), ItemDescriptor2.GetDescriptionText<WMergeType>(verticalMerge)));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663519), borders));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672978), shading));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663535), lockedFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663522), margins));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672751), textDirection));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663542), fitText));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674922), verticalAlignment));
        return entries.ToArray();
    }

    private void WriteMerge(RtfContainer container, int count, MergeNodeBuilder node, bool horizontal, BreakElement breakElement, ParagraphCollection paragraphs, int depth)
    {
        if (node != null)
        {
            // Walks the following paragraphs, adding one to count for each node that does not
            // restart a horizontal merge. The count is written once the end of the list or a node
            // that does not continue the merge is reached.
            if (horizontal && node.GetMergeInfo() != null && node.GetMergeInfo().GetHorizontalMerge() != WMergeType.Restart)
            {
                // The node's position is used to step to the next paragraph, passing null at the
                // end of the list; the next paragraph must be a MergeNodeBuilder or the cast
                // throws.
                int index = paragraphs.GetParagraphs().IndexOf(node);
                WriteMerge(container, count + 1, index < paragraphs.GetParagraphs().Count - 1 ? (MergeNodeBuilder)paragraphs.GetParagraphs()[index + 1] : null, true, breakElement, paragraphs, depth);
                return;
            }
            if (horizontal)
            {
                // A node that restarts the merge, or that has no merge info, ends the run. With
                // one continuing cell and then a restart after the current cell, count goes from 1
                // to 2 and 2 is written.
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580663430), count.ToString()));
                return;
            }
            if (!horizontal && node.GetMergeInfo() != null)
            {
                node.GetMergeInfo().GetVerticalMerge();
                return;
            }
        }
        else
        {
            if (horizontal)
            {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580663430), count.ToString()));
                return;
            }
            // When the walk reaches the end of the list while not horizontal, the count is written
            // under a different decoded key from the horizontal one.
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580663461), count.ToString()));
        }
    }

    internal void WriteTableProperties(RtfContainer container, StyleCatalog2 styles, BreakElement breakElement, ParagraphCollection paragraphs, MergeNodeBuilder node)
    {
        // Each property is written only when it is set, in this order: alignment, borders,
        // shading, span, margins, then merge.
        if (verticalAlignment != null)
        {
            verticalAlignment.Render(container, styles);
        }
        if (borders != null)
        {
            borders.RenderSlots(container, styles, breakElement, paragraphs, node);
        }
        if (shading != null)
        {
            shading.WriteAttributes(container);
        }
        if (columnSpan != null)
        {
            // This uses the same decoded key as the count that WriteMerge writes, so a cell with
            // both a span and a horizontal merge gets two items under that key.
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580663430), columnSpan.GetValue().ToString()));
        }
        if (margins != null)
        {
            margins.WriteCellProperties(container);
        }
        if (horizontalMerge != WMergeType.NullValue)
        {
            int index = paragraphs.GetParagraphs().IndexOf(node);
            // The horizontal walk starts at count 1 for this cell and moves to the paragraph after
            // node. If node is not in the list, IndexOf returns -1 and the walk starts from the
            // first paragraph.
            WriteMerge(container, 1, index < paragraphs.GetParagraphs().Count - 1 ? (MergeNodeBuilder)paragraphs.GetParagraphs()[index + 1] : null, true, breakElement, paragraphs, 0);
        }
        if (verticalMerge != WMergeType.NullValue)
        {
            paragraphs.GetParagraphs().IndexOf((IResources)paragraphs);
        }
    }

    internal enum WMergeType : int
    {
        /// <summary>
        /// Continue = 0 is the enum's default value, so only the field initializers make NullValue
        /// the starting state.
        /// </summary>
        [Description("continue")]
        Continue = 0,
        [Description("restart")]
        Restart = 1,
        [Description("null value")]
        NullValue = 2,
    }
}
