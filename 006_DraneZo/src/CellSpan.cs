/*
 * Holds one table cell's formatting, fills it from the property modifiers of a row and passes it
 * on for output. ReadSprms must run first: it walks the modifiers in order, applies the ranged
 * ones only when their range covers the cell, and afterwards derives the width and the number of
 * grid columns spanned, and drops an empty margin set. GetRules exposes every property under a
 * fixed name. WriteProperties writes the properties that are set to a ContentWriter and, for a
 * horizontally merged cell, counts the following merged cells through CountSpan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

/// <summary>
/// Represents single table cell formatting properties.
/// </summary>
internal sealed class CellSpan : IStyleCatalog
{
    #region Enumerations
    /// <summary>
    /// NullValue is the starting value of both merge fields; WriteProperties counts a horizontal
    /// span only when hMerge holds another value.
    /// </summary>
    internal enum WMergeType
    {
        [Description("continue")]
        Continue = 0,
        [Description("restart")]
        Restart = 1,
        [Description("null value")]
        NullValue = 2,
    }
    #endregion


    #region Identifiers
    /// <summary>
    /// Built at the end of ReadSprms from the last width kind and width seen; it is Dxa and 0 when
    /// no modifier gives one.
    /// </summary>
    private WWidth width;
    private ExtensionList gridSpan;
    /// <summary>
    /// Stays null until a sprmTSetBrc modifier covers this cell, and is then kept and extended by
    /// later ones.
    /// </summary>
    private TableCellBorders borderProperty;
    /// <summary>
    /// Set by the last shading modifier in the run; null if there is none.
    /// </summary>
    private ShadingPattern shd;
    private BoolSetting noWrap;
    /// <summary>
    /// Recreated at the start of each ReadSprms and set back to null when no side ended up with a
    /// margin.
    /// </summary>
    private CellMargins tcMar;
    private TextDirectionStyle textDirection;
    private BoolSetting tcFitText;
    private VerticalJustification vertAlign;
    /// <summary>
    /// ReadSprms never changes this field; only SetHorizontalMerge does, while vMerge comes from
    /// the table definition's merge kind.
    /// </summary>
    private WMergeType hMerge = WMergeType.NullValue;
    private WMergeType vMerge = WMergeType.NullValue;
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public CellSpan()
    {
    }

    #endregion

    #region Properties
    /// <summary>
    /// Gets the number of grid columns spanned by the cell.
    /// </summary>
    public ExtensionList GridSpan()
    {
        return this.gridSpan;
    }

    public void SetGridSpan(ExtensionList value)
    {
        this.gridSpan = value;
    }

    /// <summary>
    /// Gets the horizontal merge state.
    /// </summary>
    public WMergeType HorizontalMerge()
    {
        return this.hMerge;
    }

    public void SetHorizontalMerge(WMergeType value)
    {
        this.hMerge = value;
    }

    /// <summary>
    /// Gets the vertical merge state.
    /// </summary>
    public WMergeType VerticalMerge()
    {
        return this.vMerge;
    }

    public void SetVerticalMerge(WMergeType value)
    {
        this.vMerge = value;
    }

    /// <summary>
    /// Gets the text direction of the cell.
    /// </summary>
    public TextDirectionStyle TextDirection()
    {
        return this.textDirection;
    }

    public void SetTextDirection(TextDirectionStyle value)
    {
        this.textDirection = value;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Reads the cell properties from the table property modifiers of a row.
    /// </summary>
    internal void ReadSprms(Document8 document, PropertyRuns runs, int cellIndex, int columnIndex, short[] columnWidths)
    {
        ParagraphBorders.CellWidthKind widthKind = ParagraphBorders.CellWidthKind.Dxa;
        short cellWidth = 0;
        // A fresh margin set per call keeps margins from an earlier read from carrying over.
        this.tcMar = new CellMargins();
        // Modifiers are applied in order, so a later one overwrites what an earlier one set for
        // the same property; for example, a sprmTCellWidth after the table definition replaces its
        // width.
        foreach (BlockItem item in runs.GetSprms())
        {
            byte[] operand = item.GetOperand();
            switch ((SprmCode)item.GetSprm().GetCode())
            {
                case SprmCode.sprmTDefTable:
                    IndexedRecordBlock table = new IndexedRecordBlock();
                    BinaryReader reader = new BinaryReader(new MemoryStream(operand));
                    table.Read(reader);
                    // Needs cellIndex + 1 to be a valid position in the index values, because the
                    // width is the gap between this cell's boundary and the next.
                    StateRecord cell = table.GetEntries()[cellIndex];
                    // Example: boundaries 0, 1440 and 4320 give cell 1 a width of 4320 - 1440 =
                    // 2880; a gap above 32767 wraps when cast to short.
                    cellWidth = (short)(table.GetIndexValues()[cellIndex + 1] - table.GetIndexValues()[cellIndex]);
                    widthKind = cell.GetHeader().GetWidthType();
                    // Alignments other than the three handled leave any earlier vertical alignment
                    // in place.
                    switch (cell.GetHeader().GetAlignment())
                    {
                        case ParagraphBorders.CellVerticalAlignment.Bottom:
                            this.vertAlign = new VerticalJustification(VerticalJustification.WverticalJustificationValue.Bottom);
                            break;
                        case ParagraphBorders.CellVerticalAlignment.Center:
                            this.vertAlign = new VerticalJustification(VerticalJustification.WverticalJustificationValue.Center);
                            break;
                        case ParagraphBorders.CellVerticalAlignment.Top:
                            this.vertAlign = new VerticalJustification(VerticalJustification.WverticalJustificationValue.Top);
                            break;
                    }
                    switch (cell.GetHeader().GetDirection())
                    {
                        case ParagraphBorders.CellTextFlow.BottomToTopLeftToRight:
                            this.textDirection = new TextDirectionStyle(TextDirectionStyle.WtextDirectionValue.BottomToTopLeftToRight);
                            break;
                        case ParagraphBorders.CellTextFlow.LeftToRightTopToBottom:
                            this.textDirection = new TextDirectionStyle(TextDirectionStyle.WtextDirectionValue.LeftToRightTopToBottom);
                            break;
                        case ParagraphBorders.CellTextFlow.LeftToRightTopToBottomVertical:
                            this.textDirection = new TextDirectionStyle(TextDirectionStyle.WtextDirectionValue.LeftToRightTopToBottomVertical);
                            break;
                        case ParagraphBorders.CellTextFlow.TopToBottomRightToLeft:
                            this.textDirection = new TextDirectionStyle(TextDirectionStyle.WtextDirectionValue.TopToBottomRightToLeft);
                            break;
                        case ParagraphBorders.CellTextFlow.TopToBottomRightToLeftVertical:
                            this.textDirection = new TextDirectionStyle(TextDirectionStyle.WtextDirectionValue.TopToBottomRightToLeftVertical);
                            break;
                    }
                    // Only Merged and MergeRestart change vMerge; any other kind keeps the
                    // previous value, which is NullValue on a fresh instance.
                    switch (cell.GetHeader().GetMergeKind())
                    {
                        case ParagraphBorders.CellMergeKind.Merged:
                            this.vMerge = WMergeType.Continue;
                            break;
                        case ParagraphBorders.CellMergeKind.MergeRestart:
                            this.vMerge = WMergeType.Restart;
                            break;
                    }
                    // tcFitText takes the header bit read by GetHasTopBorder and noWrap the one
                    // read by GetHasBottomBorder, bits 12 and 13 of the packed word in
                    // ParagraphBorders.
                    this.tcFitText = new BoolSetting(cell.GetHeader().GetHasTopBorder());
                    this.noWrap = new BoolSetting(cell.GetHeader().GetHasBottomBorder());
                    break;
                case SprmCode.sprmTDefTableShd:
                    // The shading operand holds one 4-byte entry per cell, picked by index in
                    // ReadShading.
                    ReadShading(operand, cellIndex);
                    break;
                case SprmCode.sprmTDefTableShd2nd:
                    // The entry index is shifted down by 21, so cellIndex 25 reads entry 4 (bytes
                    // 16 to 19); a negative result falls back to entry 0.
                    ReadShading(operand, cellIndex - 21);
                    break;
                case SprmCode.sprmTDefTableShd3rd:
                    ReadShading(operand, cellIndex - 43);
                    break;
                case SprmCode.sprmTCellWidth:
                    // A ranged modifier applies to cells from operand[1] up to but not including
                    // operand[2]; for 2 and 5 it covers cells 2, 3 and 4.
                    if (cellIndex < operand[1] || cellIndex >= operand[2])
                    {
                        break;
                    }
                    widthKind = (ParagraphBorders.CellWidthKind)operand[3];
                    // The width is read from bytes 4 and 5 in the machine's byte order, as
                    // BitConverter does.
                    cellWidth = BitConverter.ToInt16(operand, 4);
                    break;
                case SprmCode.sprmTVertAlign:
                    if (cellIndex < operand[1] || cellIndex >= operand[2])
                    {
                        break;
                    }
                    // Codes 0, 1 and 2 map to top, center and bottom; any other code leaves the
                    // alignment unchanged.
                    switch (operand[3])
                    {
                        case 0:
                            this.vertAlign = new VerticalJustification(VerticalJustification.WverticalJustificationValue.Top);
                            break;
                        case 1:
                            this.vertAlign = new VerticalJustification(VerticalJustification.WverticalJustificationValue.Center);
                            break;
                        case 2:
                            this.vertAlign = new VerticalJustification(VerticalJustification.WverticalJustificationValue.Bottom);
                            break;
                    }
                    break;
                case SprmCode.sprmTFitText:
                    // This modifier keeps its range in bytes 0 and 1 and its value in byte 2, one
                    // byte earlier than the other ranged modifiers.
                    if (cellIndex < operand[0] || cellIndex >= operand[1])
                    {
                        break;
                    }
                    this.tcFitText = new BoolSetting((int)operand[2]);
                    break;
                case SprmCode.sprmTCellPadding:
                    // Read before the range check, so the operand must have at least 7 bytes even
                    // for a cell it does not cover, or BitConverter throws.
                    short padding = BitConverter.ToInt16(operand, 5);
                    if (cellIndex < operand[1] || cellIndex >= operand[2])
                    {
                        break;
                    }
                    // Side bits are 1 top, 2 left, 4 bottom and 8 right, each given the same
                    // padding in Dxa; 15 sets all four, 5 only top and bottom.
                    byte sides = operand[3];
                    if ((sides & 1) == 1)
                    {
                        this.tcMar.SetTopMargin(new WWidth(WWidth.WtableWidthPropertyType.Dxa, padding));
                    }
                    if ((sides & 2) == 2)
                    {
                        this.tcMar.SetLeftMargin(new WWidth(WWidth.WtableWidthPropertyType.Dxa, padding));
                    }
                    if ((sides & 4) == 4)
                    {
                        this.tcMar.SetBottomMargin(new WWidth(WWidth.WtableWidthPropertyType.Dxa, padding));
                    }
                    if ((sides & 8) == 8)
                    {
                        this.tcMar.SetRightMargin(new WWidth(WWidth.WtableWidthPropertyType.Dxa, padding));
                    }
                    break;
                case SprmCode.sprmTSetBrc:
                    if (cellIndex < operand[1] || cellIndex >= operand[2])
                    {
                        break;
                    }
                    // The border set is created by the first in-range modifier and shared by later
                    // ones, so sides set by an earlier modifier are kept.
                    byte[] border = new byte[8];
                    if (this.borderProperty == null)
                    {
                        this.borderProperty = new TableCellBorders();
                    }
                    // The operand must hold at least 12 bytes for this copy; bits 16 and 32 below
                    // add the two diagonals.
                    Array.Copy(operand, 4, border, 0, 8);
                    // The selector is a bitmask, so a combined value such as 3 sets several sides.
                    if ((operand[3] & 1) == 1)
                    {
                        this.borderProperty.SetTopBorder(new BorderProperty(border));
                    }
                    if ((operand[3] & 2) == 2)
                    {
                        this.borderProperty.SetLeftBorder(new BorderProperty(border));
                    }
                    if ((operand[3] & 4) == 4)
                    {
                        this.borderProperty.SetBottomBorder(new BorderProperty(border));
                    }
                    if ((operand[3] & 8) == 8)
                    {
                        this.borderProperty.SetRightBorder(new BorderProperty(border));
                    }
                    if ((operand[3] & 16) == 16)
                    {
                        this.borderProperty.SetDiagonalDownBorder(new BorderProperty(border));
                    }
                    if ((operand[3] & 32) == 32)
                    {
                        this.borderProperty.SetDiagonalUpBorder(new BorderProperty(border));
                    }
                    break;
            }
        }

        // DxaSys maps to Dxa, and a kind with no case also keeps the Dxa default.
        WWidth.WtableWidthPropertyType widthType = WWidth.WtableWidthPropertyType.Dxa;
        switch (widthKind)
        {
            case ParagraphBorders.CellWidthKind.Auto:
                widthType = WWidth.WtableWidthPropertyType.Auto;
                break;
            case ParagraphBorders.CellWidthKind.Dxa:
                widthType = WWidth.WtableWidthPropertyType.Dxa;
                break;
            case ParagraphBorders.CellWidthKind.DxaSys:
                widthType = WWidth.WtableWidthPropertyType.Dxa;
                break;
            case ParagraphBorders.CellWidthKind.Nil:
                widthType = WWidth.WtableWidthPropertyType.Nil;
                break;
            case ParagraphBorders.CellWidthKind.Percent:
                widthType = WWidth.WtableWidthPropertyType.Pct;
                break;
        }
        this.width = new WWidth(widthType, cellWidth);

        // Counts grid columns until their widths reach the cell width. Example: with columns 1000,
        // 1500 and 2000, columnIndex 0 and width 2400, the total is 1000, then 2500 at span 2,
        // which stops the loop. A width no wider than its column, or a columnIndex outside the
        // array, keeps span 1; a width beyond all remaining columns spans to the last column.
        int span = 1;
        if (columnIndex < columnWidths.Length && cellWidth > columnWidths[columnIndex])
        {
            int total = columnWidths[columnIndex];
            for (int i = columnIndex + 1; i < columnWidths.Length; i++)
            {
                span++;
                total += columnWidths[i];
                if (total >= cellWidth)
                {
                    break;
                }
            }
        }
        this.gridSpan = new ExtensionList(span);

        // Dropping an empty margin set lets WriteProperties skip margins and GetRules report null.
        if (ChildNode2.CountProperties(this.tcMar) == 0)
        {
            this.tcMar = null;
        }
    }

    /// <summary>
    /// Copies the 4-byte entry at index from data into a new ShadingPattern. An index below 0 or
    /// past the end falls back to entry 0, so index 3 needs at least 16 bytes, and data shorter
    /// than 4 bytes makes Array.Copy throw.
    /// </summary>
    private void ReadShading(byte[] data, int index)
    {
        byte[] buffer = new byte[4];
        if (index < 0 || (index + 1) * buffer.Length > data.Length)
        {
            index = 0;
        }
        Array.Copy(data, index * buffer.Length, buffer, 0, buffer.Length);
        this.shd = new ShadingPattern(buffer);
    }

    /// <summary>
    /// Create an array of copies of specific characteristics
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        // A cell has no sheets, so this always returns an empty array.
        return new NameValuePair2[0] { };
    }

    /// <summary>
    /// Records the properties of the object
    /// </summary>
    public ChildNode2[] GetRules()
    {
        // Lists every property in this fixed order, under a name from the string table; unset
        // properties go in as null, and the merge states are converted through
        // NameValuePair2.FromEnum.
        List<ChildNode2> retObjArr = new List<ChildNode2> { };
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717311), this.width));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717289), this.gridSpan));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717288), NameValuePair2.FromEnum<WMergeType>(this.hMerge)));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717269), NameValuePair2.FromEnum<WMergeType>(this.vMerge)));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717250), this.borderProperty));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844724543), this.shd));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717106), this.noWrap));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717103), this.tcMar));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844724274), this.textDirection));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844717083), this.tcFitText));
        retObjArr.Add(new ChildNode2(StringTable5.Lookup(-844722615), this.vertAlign));
        return retObjArr.ToArray();
    }


    /// <summary>
    /// Counts the cells that continue the merge and writes the resulting span.
    /// </summary>
    /// <param name="fo">Writer to write the span into</param>
    /// <param name="opMax">Number of cells counted so far</param>
    /// <param name="wop">Next cell of the row</param>
    /// <param name="havePrevArea">Whether the horizontal merge is followed</param>
    /// <param name="oi">Row range</param>
    /// <param name="fr">Row holding the cells</param>
    /// <param name="lyCount"></param>
    private void CountSpan(ContentWriter fo, int opMax, CellRun wop, bool havePrevArea, RowRange oi, TableRow2 fr, int lyCount)
    {
        // Walks right along the row, adding one per cell whose horizontal merge is set and not
        // Restart, and writes the count only when the walk runs past the last cell. Reaching a
        // cell without a merge type, or with Restart, returns without writing. Example: a merged
        // cell followed by two continuing cells that end the row goes 1, 2, 3 and writes 3.
        if (wop != null)
        {
            if (havePrevArea)
            {
                if (wop.GetMergeType() != null && wop.GetMergeType().HorizontalMerge() != WMergeType.Restart)
                {
                    int indOfwop = fr.GetCells().IndexOf(wop);
                    // Passes null as the next cell when wop is the last in the row, which ends the
                    // walk.
                    CountSpan(fo, opMax + 1, indOfwop < (fr.GetCells().Count - 1) ? (CellRun)fr.GetCells()[indOfwop + 1] : null, true, oi, fr, lyCount);
                    return;
                }
            }
            else
            {
                if (wop.GetMergeType() != null && wop.GetMergeType().VerticalMerge() != WMergeType.Restart) return;
            }
        }
        else
        {
            if (havePrevArea)
            {
                // Uses the same name key as the grid span attribute in WriteProperties.
                fo.AddAttribute(
                new XmlAttribute2(StringTable5.Lookup(-844717067), opMax.ToString())
                );
                return;
            }
            else
            {
                // Without a followed horizontal merge, the count goes under a different key, and a
                // non-null cell is never followed further.
                fo.AddAttribute(
                new XmlAttribute2(StringTable5.Lookup(-844717176), opMax.ToString())
                );
            }
        }
    }


    /// <summary>
    /// Writes the set properties in a fixed order: vertical alignment, borders, shading, grid span,
    /// margins, then the horizontal merge count; null ones are skipped. A horizontally merged cell
    /// whose walk reaches the row end adds a second attribute under the grid span key.
    /// </summary>
    internal void WriteProperties(ContentWriter fo, DocumentContext3 iw, RowRange oi, TableRow2 fr, CellRun wop)
    {
        if (vertAlign != null)
        {
            vertAlign.ApplyVerticalJustification(fo, iw);
        }

        if (borderProperty != null)
        {
            borderProperty.WriteBorders(fo, iw, oi, fr, wop);
        }

        if (shd != null)
        {
            shd.WriteShading(fo);
        }

        if (gridSpan != null)
        {
            fo.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844717067), gridSpan.GetValue().ToString()));
        }

        if (tcMar != null)
        {
            tcMar.WriteMargins(fo);
        }

        if (hMerge != WMergeType.NullValue)
        {
            // The count starts at 1 for this cell and continues with the next one, or with null if
            // wop is last.
            int ind = fr.GetCells().IndexOf(wop);
            CountSpan(fo, 1, ind < (fr.GetCells().Count - 1) ? (CellRun)fr.GetCells()[ind + 1] : null, true, oi, fr, 0);
        }
    }

    #endregion
}
