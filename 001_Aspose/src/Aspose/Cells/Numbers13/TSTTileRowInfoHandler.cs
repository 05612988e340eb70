/*
 * Turns one row of a table tile into worksheet cells. Read, or ReadV5 for version 5 buffers, walks
 * a table of 16-bit cell offsets to find each stored cell's column and byte range, then hands the
 * cell to the version-specific ProCell override. ProCell decodes a flag word and calls the Set*
 * helpers in flag order; each helper consumes its field and returns the next offset. The helpers
 * look up strings, styles, formats, formulas, comments and rich text in the shared
 * tableModelArchive. The style, NumberFormatId, CellsFormulaIDs and duration_value fields carry
 * state between these helper calls.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Format;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Numbers13;

namespace Aspose.Cells.Numbers13;

internal class TSTTileRowInfoHandler
{
    [CXXRawPointerMember]
    internal TSTTableModelArchive tableModelArchive;

    [CXXRawPointerMember]
    internal Cells cells;
    /// <summary>
    /// Pending style for the current cell. Read and ReadV5 set it to null before each cell, and
    /// helpers create it from the cell's style on the first change. It is applied with SetReadStyle
    /// once ProCell returns.
    /// </summary>
    [CXXRawPointerMember]
    internal Style style;

    /// <summary>
    /// Id of the last format seen by SetNumberFormat, or -1 for none; the ProCell overrides reset
    /// it at the start of each cell.
    /// </summary>
    internal int NumberFormatId;

    /// <summary>
    /// Set to true by the version 5 handler when flags 8 and 0x200 are both present; it is passed
    /// to SetValue so that a string is stored as a formula's cached result.
    /// </summary>
    internal bool formulaFlag;

    /// <summary>
    /// Maps a formula id to the first cell read with that id, so later cells can share its formula.
    /// </summary>
    internal Hashtable CellsFormulaIDs;

    /// <summary>
    /// Duration in seconds stored by SetValue for type 7 cells. It is -1 until a duration is read
    /// and is set to 0 once the duration has been rendered as text.
    /// </summary>
    internal double duration_value = -1.0;

    internal TSTTileRowInfoHandler(TSTTableModelArchive tableModelArchive)
    {
        this.tableModelArchive = tableModelArchive;
        cells = tableModelArchive.sheet.Cells;
        NumberFormatId = -1;
        formulaFlag = false;
        CellsFormulaIDs = new Hashtable();
    }

    /// <summary>
    /// When littleEndian is false, the four bytes are copied and reversed before BitConverter reads
    /// them.
    /// </summary>
    internal int UnpackInt32(byte[] cellStorageBuffer, int offset, bool littleEndian)
    {
        int result;

        if (littleEndian)
        {
            result = BitConverter.ToInt32(cellStorageBuffer, offset);
        }
        else
        {
            byte[] array = new byte[4];
            Array.Copy(cellStorageBuffer, offset, array, 0, 4);
            Array.Reverse(array);
            result = BitConverter.ToInt32(array, 0);
        }
        offset += 4;
        return result;
    }

    /// <summary>
    /// Walks the offsets exactly as Read does, but first requires the buffer's first byte to be 5;
    /// any other value throws CellsException with InvalidData.
    /// </summary>
    internal void ReadV5(int tileRowIndex, int cellCount, byte[] cellStorageBuffer, byte[] cellOffsets)
    {
        byte b = cellStorageBuffer[0];

        if (b != 5)
        {
            throw new CellsException(ExceptionType.InvalidData, "Cell storage version {version} is unsupported.");
        }

        int num = 12;
        int offset = UnpackInt32(cellStorageBuffer, 8, littleEndian: true);

        int num2 = -1;
        int i;
        int num3 = 0;
        for (i = 0; i < cellOffsets.Length; i += 2)
        {

            num2++;
            if (cellOffsets[i] != byte.MaxValue || cellOffsets[i + 1] != byte.MaxValue)
            {
                num3 = BitConverter.ToUInt16(cellOffsets, i);
                break;
            }
        }

        if (num2 == -1)
        {
            return;
        }

        Row rowInfo = cells.Rows[tileRowIndex];
        int num4 = num2;

        int num5 = 0;
        while (num5 < cellCount && i < cellOffsets.Length)
        {
            num5++;
            int num6 = cellStorageBuffer.Length;
            if (num5 < cellCount)
            {
                i += 2;
                for (; i < cellOffsets.Length; i += 2)
                {

                    num4++;
                    if (cellOffsets[i] != byte.MaxValue || cellOffsets[i + 1] != byte.MaxValue)
                    {
                        num6 = BitConverter.ToUInt16(cellOffsets, i);
                        break;
                    }
                }
            }

            style = null;
            Cell cell = ProCell(cellStorageBuffer, num3, num6 - 1, rowInfo, num2);
            if (cell != null && style != null)
            {
                cell.SetReadStyle(style);
            }

            num2 = num4;
            num3 = num6;
        }
    }

    /// <summary>
    /// Pairs each stored cell with its column and byte range. cellOffsets holds one 16-bit offset
    /// per column, with 0xFFFF marking an empty column. A cell's data runs up to the next stored
    /// cell's offset, or to the buffer end for the last cell. Example: offsets 0, 0xFFFF, 16 with
    /// cellCount 2 give ProCell(buffer, 0, 15, row, 0) and then ProCell(buffer, 16, length - 1,
    /// row, 2).
    /// </summary>
    internal virtual void Read(int tileRowIndex, int cellCount, byte[] cellStorageBuffer, byte[] cellOffsets)
    {
        if (cellStorageBuffer == null || cellCount <= 0)
        {
            return;
        }

        int num = -1;
        int i;
        int num2 = 0;
        // Finds the first stored column: num becomes its index and num2 its offset. If every slot
        // is 0xFFFF, i ends at the array length and the cell loop below never runs.
        for (i = 0; i < cellOffsets.Length; i += 2)
        {
            num++;
            if (cellOffsets[i] != byte.MaxValue || cellOffsets[i + 1] != byte.MaxValue)
            {
                num2 = BitConverter.ToUInt16(cellOffsets, i);
                break;
            }
        }

        // num stays -1 only when cellOffsets is empty.
        if (num == -1)
        {
            return;
        }

        Row rowInfo = cells.Rows[tileRowIndex];
        int num3 = num;

        int num4 = 0;
        // Stops after cellCount cells or when the offset table runs out, whichever comes first.
        while (num4 < cellCount && i < cellOffsets.Length)
        {
            num4++;
            // The last cell ends at the end of the buffer.
            int num5 = cellStorageBuffer.Length;
            if (num4 < cellCount)
            {
                // to next element
                i += 2;
                //  Jump empty elements
                for (; i < cellOffsets.Length; i += 2)
                {

                    num3++;
                    if (cellOffsets[i] != byte.MaxValue || cellOffsets[i + 1] != byte.MaxValue)
                    {
                        num5 = BitConverter.ToUInt16(cellOffsets, i);
                        break;
                    }
                }

            }

            // Clearing the pending style keeps one cell's style changes from carrying into the
            // next cell.
            style = null;
            // end is passed as the cell's last byte index, one less than the next cell's offset.
            Cell cell = ProCell(cellStorageBuffer, num2, num5 - 1, rowInfo, num);
            if (cell != null && style != null)
            {
                cell.SetReadStyle(style);
            }

            // The next cell starts at the column and offset found for it above.
            num = num3;
            num2 = num5;
        }
    }

    /// <summary>
    /// Decodes one cell; the version-specific subclasses override this. The base returns null, so
    /// Read applies no style.
    /// </summary>
    [JavaThrows(true)]
    internal virtual Cell ProCell(byte[] cellStorageBuffer, int start, int end, Row rowInfo, int col)
    {
	    return null;
    }

    /// <summary>
    /// Reads a 4-byte style reference, looks it up through GetStyle, and merges the result into the
    /// pending style with ImpNumberHelper.ApplyStyle, passing flag through (ProCell overrides pass
    /// 0 for one style field and 1 for the other). The offset advances by 4 even when no style is
    /// found.
    /// </summary>
    internal int SetCellStyle(byte[] cellStorageBuffer, int offset, Cell cell, int flag)
    {
	    int referenceId = BitConverter.ToInt32(cellStorageBuffer, offset);
	    Style style = this.tableModelArchive.GetStyle(referenceId, tableModelArchive.styleComponentInfo);
	    if (style != null)
	    {
		    if (this.style == null)
		    {
			    this.style = cell.GetStyle(false);
		    }

		    ImpNumberHelper.ApplyStyle(style, this.style, flag);
	    }

	    offset += 4;
	    return offset;
    }

    /// <summary>
    /// A larger unit has a smaller code (as in auto_units: 1 weeks, 2 days, 4 hours, 8 minutes, 16
    /// seconds), so a unit is in range when its code lies between largest and smallest inclusive.
    /// </summary>
    private bool unit_in_range(uint largest, uint smallest, DurationUnits unit_type)
    {
        return largest <= (uint)unit_type && smallest >= (uint)unit_type;
    }

    /// <summary>
    /// True when the unit is the only one shown, or when d has at least two digits.
    /// </summary>
    private bool pad_digits(double d, uint largest, uint smallest, DurationUnits unit_type)
    {
        return largest == (uint)unit_type && smallest == (uint)unit_type || d >= 10.0;
    }

    /// <summary>
    /// Picks the unit range for automatic durations. largest comes from the size of cell_value in
    /// seconds, and smallest from the finest unit still needed to show it exactly. The codes are 1
    /// weeks, 2 days, 4 hours, 8 minutes, 16 seconds and 32 fractions. Example: 3660 is at least an
    /// hour, so largest is 4; it is whole and divisible by 60 but not by 3600, so smallest is 8.
    /// </summary>
    private void auto_units(double cell_value, TSKFormatStructArchive format, ref uint unit_smallest, ref uint unit_largest)
    {
        double num = 3600.0;
        double num2 = num * 24.0;
        double num3 = num2 * 7.0;
        unit_largest = format.duration_unit_largest;
        unit_smallest = format.duration_unit_smallest;
        // Zero is shown in days only.
        if (cell_value == 0.0)
        {
            unit_largest = 2u;
            unit_smallest = 2u;
        }
        else if (cell_value >= num3)
        {
            unit_largest = 1u;
        }
        else if (cell_value >= num2)
        {
            unit_largest = 2u;
        }
        else if (cell_value >= num)
        {
            unit_largest = 4u;
        }
        else if (cell_value >= 60.0)
        {
            unit_largest = 8u;
        }
        else if (cell_value >= 1.0)
        {
            unit_largest = 16u;
        }
        else
        {
            unit_largest = 32u;
        }

        // A value that divides evenly into whole weeks keeps the format's own smallest unit.
        if (Math.Floor(cell_value) != cell_value)
        {
            unit_smallest = 32u;
        }
        else if (cell_value % 60.0 != 0.0)
        {
            unit_smallest = 16u;
        }
        else if (cell_value % num != 0.0)
        {
            unit_smallest = 8u;
        }
        else if (cell_value % num2 != 0.0)
        {
            unit_smallest = 4u;
        }
        else if (cell_value % num3 != 0.0)
        {
            unit_smallest = 2u;
        }

        // Keeps smallest from naming a larger unit than largest.
        if (unit_smallest < unit_largest)
        {
            unit_smallest = unit_largest;
        }
    }

    /// <summary>
    /// Renders duration_value (in seconds) as text, from weeks down to seconds. Each unit in range
    /// takes the truncated count of that unit from the remainder. The remainder shrinks only when a
    /// finer unit follows: for 3660 seconds shown in hours and minutes, hours take 1 and leave 60
    /// for minutes. Each part after the first is joined with ':'. Returns null when no unit is in
    /// range.
    /// </summary>
    internal string DurationProcess(TSKFormatStructArchive formatStructArchive)
    {
        double num = 3600.0;
        double num2 = num * 24.0;
        double num3 = num2 * 7.0;
        uint duration_style = formatStructArchive.duration_style;
        uint num4 = formatStructArchive.duration_unit_largest;
        uint num5 = formatStructArchive.duration_unit_smallest;
        if (formatStructArchive.use_automatic_duration_units)
        {
            auto_units(duration_value, formatStructArchive, ref num5, ref num4);
        }

        double num6 = duration_value;
        int num7 = (int)duration_value;
        string text = null;
        bool flag = false;
        bool flag2 = false;
        bool flag3 = false;
        bool flag4 = false;
        bool flag5 = false;
        bool flag6 = false;
        // Weeks are tested against code 1 directly; the later units use unit_in_range.
        if (num4 == 1)
        {
            num7 = (int)(num6 / num3);
            if (num5 != 1)
            {
                num6 -= num3 * (double)num7;
            }

            text = text + PalFormatter.IntToStr(num7) + UnitFormat("week", num7, duration_style, null);
            flag = true;
        }

        if (unit_in_range(num4, num5, DurationUnits.DAY))
        {
            num7 = (int)(num6 / num2);
            if (num5 > 2)
            {
                num6 -= num2 * (double)num7;
            }

            text = text + (flag ? ":" : "") + PalFormatter.IntToStr(num7) + UnitFormat("day", num7, duration_style, null);
            flag2 = true;
        }

        if (unit_in_range(num4, num5, DurationUnits.HOUR))
        {
            num7 = (int)(num6 / num);
            if (num5 > 4)
            {
                num6 -= num * (double)num7;
            }

            text = text + (flag2 ? ":" : "") + PalFormatter.IntToStr(num7) + UnitFormat("hour", num7, duration_style, null);
            flag3 = true;
        }

        if (unit_in_range(num4, num5, DurationUnits.MINUTE))
        {
            num7 = (int)(num6 / 60.0);
            if (num5 > 8)
            {
                num6 -= (double)(60 * num7);
            }

            if (duration_style == 0)
            {
                bool flag7 = pad_digits(num7, num5, num4, DurationUnits.MINUTE);
                text = text + (flag3 ? ":" : "") + PalFormatter.IntToStr(num7) + UnitFormat("minute", num7, duration_style, null);
            }
            else
            {
                text = text + (flag3 ? ":" : "") + PalFormatter.IntToStr(num7) + UnitFormat("minute", num7, duration_style, null);
            }

            flag4 = true;
        }

        // Seconds are the finest unit rendered; any fraction left in num6 is not shown.
        if (unit_in_range(num4, num5, DurationUnits.SECOND))
        {
            num7 = (int)num6;
            if (num5 > 16)
            {
                num6 -= (double)num7;
            }

            if (duration_style == 0)
            {
                bool flag8 = pad_digits(num7, num5, num4, DurationUnits.SECOND);
                text = text + (flag4 ? ":" : "") + PalFormatter.IntToStr(num7) + UnitFormat("second", num7, duration_style, null);
            }
            else
            {
                text = text + (flag4 ? ":" : "") + PalFormatter.IntToStr(num7) + UnitFormat("second", num7, duration_style, null);
            }

            flag5 = true;
        }

        return text;
    }

    /// <summary>
    /// Styles 0 and 1 return just the abbreviation, which defaults to the unit's first letter. Any
    /// other style returns a space, the unit name and an 's' unless value is 1. Example: ("day", 2,
    /// 2, null) gives " days", while ("day", 2, 0, null) gives "d".
    /// </summary>
    private string UnitFormat(string unit, int value, uint style, string abbrev)
    {
        string text = ((value == 1) ? "" : "s");
        if (abbrev == null)
        {
            abbrev = unit.Substring(0, 1);
        }

        switch (style)
        {
            case 0:
                return abbrev ?? "";
            case 1:
                return abbrev;
            default:
                return " " + unit + text;
        }
    }

    /// <summary>
    /// Reads a 4-byte format id and always advances 4 bytes; an id equal to NumberFormatId is not
    /// applied again. Duration formats (format_type 268) are rendered to text here only in the
    /// version 5 handler, using the duration_value that SetValue stored earlier. Any other format
    /// with an Excel pattern sets a custom number format on the pending style.
    /// </summary>
    internal int SetNumberFormat(byte[] cellStorageBuffer, int offset, Cell cell)
    {
        int num = BitConverter.ToInt32(cellStorageBuffer, offset);
        if (NumberFormatId == num)
        {
            return offset + 4;
        }

        // The id is remembered before the lookup, so an id without a format is not looked up again
        // for this cell.
        NumberFormatId = num;
        TSKFormatStructArchive numberFormat = tableModelArchive.GetNumberFormat(num);
        if (numberFormat == null)
        {
            return offset + 4;
        }

        string excelNumberFormat = numberFormat.ExcelNumberFormat;
        if (numberFormat.format_type == 268 && this is TSTTileRowInfoHandler5)
        {
            string text = DurationProcess(numberFormat);
            if (text != null)
            {
                cell.SetInternalValue(RawCellValueType.String, text);
                // Setting it to 0 marks the duration as consumed.
                duration_value = 0.0;
            }

            // Creating the pending style makes Read call SetReadStyle for this cell.
            if (!string.IsNullOrEmpty(text) && style == null)
            {
                style = cell.GetStyle(false);
            }
        }
        else if (!string.IsNullOrEmpty(excelNumberFormat))
        {
            if (style == null)
            {
                style = cell.GetStyle(false);
            }

            style.SetCustom(excelNumberFormat, true);
        }

        return offset + 4;
    }

    /// <summary>
    /// Keeps the first cell seen for a formula id; later adds for the same id are ignored.
    /// </summary>
    internal void AddItem(Hashtable CellsFormulaIDs, int formulaId, Cell cell)
    {
        if (!CellsFormulaIDs.ContainsKey(formulaId))
        {
            CellsFormulaIDs.Add(formulaId, cell);
        }
    }

    /// <summary>
    /// Reads a 4-byte formula id. The first cell with an id gets its formula from GetFormula for
    /// its own row and column and is recorded in CellsFormulaIDs. Later cells with the same id copy
    /// the formula from that first cell instead.
    /// </summary>
    internal int SetFormula(byte[] cellStorageBuffer, int offset, Cell cell)
    {
        int id = BitConverter.ToInt32(cellStorageBuffer, offset);
        if (CellsFormulaIDs.ContainsKey(id))
        {
            // The value read before this field is saved because copying formulas replaces
            // CellData. It is then restored as the formula's cached result, with a RefString
            // stored as its plain string.
            RawCellValueType rawType = cell.CellData.RawType;
            object value = cell.CellData.Value;
            Cell cell2 = (Cell)CellsFormulaIDs[id];
            // If the first cell got no formula, later cells sharing the id get none either.
            if (cell2 != null && cell2.IsFormula)
            {
                cell.Copy(cell2, PasteType.Formulas, null);
                FormulaCell cellData = (FormulaCell)cell.CellData.Value;
                cellData.RawType = rawType;
                cellData.Value = ((rawType == RawCellValueType.String && value is RefString) ? ((RefString)value).Value : value);
            }

            return offset + 4;
        }

        byte[] formula = tableModelArchive.GetFormula(id, cell.Row, cell.Column);
        if (formula != null)
        {
            cell.SetFormula(formula, cell.Value, false);
        }

        // The cell is recorded even when GetFormula returned null.
        AddItem(CellsFormulaIDs, id, cell);
        return offset + 4;
    }

    /// <summary>
    /// Set the import formula warning
    /// When user edits a spreadsheet from .csv or .tsv format, Apple Numbers will pop in pink boxes most formulas because the formulas don't compile correctly due to lack of ranges. 
    /// </summary>
    internal int SetImportWarning(byte[] cellStorageBuffer, int offset, Cell cell)
    {
        // Reads a 4-byte warning-set id. If that set holds an original formula, the formula is
        // parsed relative to this cell and set on it, with the current value passed along.
        int warningSetArchiveId = BitConverter.ToInt32(cellStorageBuffer, offset);
        try
        {
            TSTImportWarningSetArchive importWarningSetArchive = tableModelArchive.GetImportWarningSetArchive(warningSetArchiveId);
            if (importWarningSetArchive != null && !string.IsNullOrEmpty(importWarningSetArchive.original_formula))
            {
                string original_formula = importWarningSetArchive.original_formula;
                // The shared parser is pointed at this sheet and reset, with BaseRow and
                // BaseColumn set to this cell, before it parses.
                FormulaParseRelInfo formulaParseRelInfo = tableModelArchive.numbersData.InitFormulaParser();
                formulaParseRelInfo.ResetSheet(cells.sheet);
                formulaParseRelInfo.ResetForCell();
                formulaParseRelInfo.BaseRow = cell.Row;
                formulaParseRelInfo.BaseColumn = (short)cell.Column;
                byte[] parseSimpleFormula = formulaParseRelInfo.Parse(original_formula);
                if (parseSimpleFormula != null)
                {
                    cell.SetFormula(parseSimpleFormula, cell.Value, formulaParseRelInfo.Volatile);
                }
            }
        }
        catch
        {
            //ignore all exceptions                
        }

        // The offset advances by 4 whether or not parsing succeeded; any exception leaves the cell
        // as it was.
        return offset + 4;
    }

    /// <summary>
    /// Set the rich text, the format of the text can be set
    /// </summary>
    internal int SetRichText(byte[] cellStorageBuffer, int offset, Cell cell)
    {
        // Looks up the 4-byte payload id and lets the storage archive write its text into the
        // cell; an unknown id changes nothing.
        int paylodeReferenceID = BitConverter.ToInt32(cellStorageBuffer, offset);
        TSWPStorageArchive storageArchive = tableModelArchive.RichTextPayloadDataList.GetStorageArchive(paylodeReferenceID);
        if (storageArchive != null)
        {
            storageArchive.ToCell(cell);
        }

        return offset + 4;
    }

    internal int SetComment(byte[] cellStorageBuffer, int offset, Cell cell)
    {
        // Looks up the 4-byte comment-storage id and adds its comment at the cell's row and
        // column; an unknown id is skipped.
        int commentStorageReferenceID = BitConverter.ToInt32(cellStorageBuffer, offset);
        TSDCommentStorageArchive tSDCommentStorage = tableModelArchive.GetTSDCommentStorage(commentStorageReferenceID);
        if (tSDCommentStorage != null)
        {
            tSDCommentStorage.ToComment(cell.Row, cell.Column);
        }

        return offset + 4;
    }

    /// <summary>
    /// Decodes the value slot according to the cell type byte: 2 number, 3 string id, 5 date, 6
    /// boolean, 7 duration, 9 rich text id. Types 2, 5, 6 and 7 advance 8 bytes; all others advance
    /// 4.
    /// </summary>
    internal virtual int SetValue(byte[] cellStorageBuffer, int offset, Cell cell, byte type, bool formulaFlag)
    {
        switch (type)
        {
            case 2:
                {
                    double internalValue = BitConverter.ToDouble(cellStorageBuffer, offset);
                    cell.SetInternalValue(RawCellValueType.Double, internalValue);
                    offset += 8;
                    break;
                }
            case 3:
                {
                    int num = BitConverter.ToInt32(cellStorageBuffer, offset);
                    // An id missing from strMap leaves the cell's value unchanged but still skips
                    // 4 bytes.
                    if (tableModelArchive.strMap.ContainsKey(num))
                    {
                        RefString refString = (RefString)tableModelArchive.strMap[num];
                        // A plain cell shares the RefString and increments its Count. A formula
                        // cell, or one flagged through formulaFlag, gets the string itself as its
                        // cached result.
                        if (!(cell.IsFormula | formulaFlag))
                        {
                            cell.UpdateValue(RawCellValueType.String, refString, bCalcFormula: false);
                            refString.Count++;
                        }
                        else
                        {
                            cell.SetInternalValue(RawCellValueType.String, refString.Value);
                        }
                    }

                    offset += 4;
                    break;
                }
            case 5:
                {
                    double num2 = BitConverter.ToDouble(cellStorageBuffer, offset);
                    // The date is converted to a serial under the workbook's Date1904 setting; a
                    // negative serial is stored as text from GetDateTimeString instead.
                    DateTime dt = ImpNumberHelper.ToDateTime(num2);
                    double doubleFromDateTime = CellsHelper.GetDoubleFromDateTime(dt, cell.Worksheet.Workbook.Settings.Date1904);
                    if (doubleFromDateTime < 0.0)
                    {
                        cell.SetInternalValue(RawCellValueType.String, GetDateTimeString(dt));
                    }
                    else
                    {
                        cell.SetInternalValue(RawCellValueType.Double, doubleFromDateTime);
                    }

                    offset += 8;
                    break;
                }
            case 6:
                {
                    double num3 = BitConverter.ToDouble(cellStorageBuffer, offset);
                    cell.SetInternalValue(RawCellValueType.Bool, num3 != 0.0);
                    offset += 8;
                    break;
                }
            case 7:
                {
                    // The duration is only stored, rounded up to whole seconds (59.2 becomes 60),
                    // for SetNumberFormat or the version 4 handler to render; the cell value is
                    // not set here.
                    this.duration_value = Math.Ceiling(BitConverter.ToDouble(cellStorageBuffer, offset));
                    offset += 8;
                    break;
                }
            case 9:
                {
                    // SetRichText's returned offset is ignored, so the 4 bytes are skipped here.
                    this.SetRichText(cellStorageBuffer, offset, cell);
                    offset += 4;
                    break;
                }
            default:
                offset += 4;
                break;
        }

        return offset;
    }

    /// <summary>
    /// Formats dt with the pending style's formatter when that formatter is a date-time pattern,
    /// and otherwise with DateTime.ToString. The result depends on which style fields the ProCell
    /// override read before the value.
    /// </summary>
    internal string GetDateTimeString(DateTime dt)
    {
        if (style == null)
        {
            return dt.ToString();
        }

        FormatRelInfo formatRelInfo = tableModelArchive.numbersData._workbook.Settings.FormatRelInfo;
        ICellsFormatter formatter = formatRelInfo.GetFormatter(style);
        if (formatter.NumberPatternType == NumberPatternType.DateTime)
        {
            string stringValue = formatter.Format(formatRelInfo.DefaultFormatOptions, TypeCode.DateTime, dt).StringValue;
            return stringValue;
        }

        return dt.ToString();
    }
}
