/*
 * Reads a row of cell records from two buffers: a mask buffer of two-byte entries, one per cell
 * slot, and a value buffer of packed cell records. ApplyRowRuns skips slots whose entry is 0xFFFF
 * and multiplies each other entry by four to get that record's byte offset. It hands each record
 * to CreateRunCell, which reads an option-flags word and then each optional section the flags
 * select, using ReadCellValue for the value itself. CurrentStyle and LastXfIndex are state of the
 * base reader and are reset before each cell, so a value left from the previous cell is not
 * applied.
 */
using System;
using Aspose.Cells;

sealed class CellRecordReader3 : CellRecordReader4
{
    internal CellRecordReader3(SheetTableBuilder effect) : base(effect)
    { }

    /// <summary>
    /// Reads the cells of a row from the value buffer, skipping the mask entries that have no value.
    /// </summary>
    internal override void ApplyRowRuns(int index, int count, byte[] intsBuffer, byte[] maskBuffer)
    {
        if (intsBuffer == null || count <= 0)
        {
            return;
        }

        //Skip all the cells with no value
        int maskIndex, intsIndex = -1;
        // intsIndex counts mask entries from zero, so it ends as the slot number of the first
        // entry with a value. It stays -1 only when the mask buffer is empty. If every entry is
        // empty, the scan leaves maskIndex at the buffer length and the row loop below never runs.
        int intsLocation = 0;
        for (maskIndex = 0; maskIndex < maskBuffer.Length; maskIndex = maskIndex + 2)
        {
            intsIndex++;

            if (maskBuffer[maskIndex] == 255 && maskBuffer[maskIndex + 1] == 255)
            {
                continue;
            }
            else
            {
                intsLocation = BitConverter.ToUInt16(maskBuffer, maskIndex);

                // Entries count four-byte units, so an entry of 3 gives byte offset 12.
                intsLocation = intsLocation << 2;
                break;
            }
        }

        //No cells having value, return
        if (intsIndex == -1)
        {
            return;
        }

        Row _row = Cells.Rows[index];
        int tempIndex = intsIndex;
        // Worked case with count 2 and entries empty, 3, 5: the scan above gives slot 1 at offset
        // 12. The first pass finds slot 2 at offset 20, so that record spans 12 to 20. The second
        // pass runs from 20 to the end of intsBuffer.
        for (int i = 0; i < count && maskIndex < maskBuffer.Length; i++)
        {
            // The last cell's record runs to the end of the value buffer; every other record ends
            // where the next non-empty entry starts.
            int endLocation = intsBuffer.Length;

            if (i + 1 < count)
            {
                maskIndex = maskIndex + 2;

                //Skip all the cells with no value
                for (; maskIndex < maskBuffer.Length; maskIndex = maskIndex + 2)
                {
                    tempIndex++;

                    if (maskBuffer[maskIndex] == 255 && maskBuffer[maskIndex + 1] == 255)
                    {
                        continue;
                    }
                    else
                    {
                        endLocation = BitConverter.ToUInt16(maskBuffer, maskIndex);

                        endLocation = endLocation << 2;
                        break;
                    }
                }
            }

            // Cleared first so that only a style picked up while reading this cell is applied to
            // it.
            CurrentStyle = null;
            //Read the cell and save its value
            Cell cell = CreateRunCell(intsBuffer, intsLocation, endLocation - 1, _row, intsIndex);

            if (cell != null && CurrentStyle != null)
            {
                cell.cbjy(CurrentStyle);
            }

            // tempIndex already holds the slot found for the next cell, so the next pass reads
            // that slot starting at endLocation.
            intsIndex = tempIndex;
            intsLocation = endLocation;
        }
    }

    internal override Cell CreateRunCell(byte[] bytes, int index, int count, Row _row, int maskByte)
    {
        //Initialise the variable to -1
        LastXfIndex = -1;

        int position = index;

        // The type byte sits at offset 1 and the flags word at offset 8, followed by optional
        // sections in flag order. Each helper returns the position after its section, so these
        // checks must stay in this order.
        Cell cell = _row.chnx(maskByte);

        //Get the type of the data store
        byte type = bytes[position + 1];
        //Move to data store
        position += 8;

        //Read the Options flag
        int optionFlags = BitConverter.ToInt32(bytes, position);
        position += 4;

        SheetHelpers.CountSetBits(optionFlags & 65535);

        //Get the data value
        if ((optionFlags & 31) != 0)
        {
            position = ReadCellValue(bytes, position, cell, type, false);
        }

        if ((optionFlags & 32) != 0)
        {
            position = ApplyStyleIndex(bytes, position, cell, 0);
        }

        // Flag bits 128 and 256 mark eight bytes that are skipped without being read; this happens
        // before the style section for bit 64.
        if ((optionFlags & 384) != 0)
        {
            position += 8;
        }

        if ((optionFlags & 64) != 0)
        {
            position = ApplyStyleIndex(bytes, position, cell, 1);
        }

        if ((optionFlags & 512) != 0)
        {
            position = ReadSharedFormula(bytes, position, cell);
        }

        // 45056 is 32768 | 8192 | 4096. Four bytes are skipped when 4096 and 8192 are both set,
        // and four more when 32768 is set, before the custom format is read.
        if ((optionFlags & 45056) != 0)
        {
            if ((optionFlags & 12288) == 12288)
            {
                position += 4;
            }

            if ((optionFlags & 32768) != 0)
            {
                position += 4;
            }

            position = ReadCustomFormat(bytes, position, cell);
        }

        if ((optionFlags & 524288) != 0)
        {
            position = ReadCellRangeLink(bytes, position, cell);
        }
        return cell;
    }

    /// <summary>
    /// Used to set cell types and value. Either string, numeric, DateTime or Boolean type
    /// </summary>
    internal override int ReadCellValue(byte[] bytes, int position, Cell cell, byte type, bool fromCommonValues)
    {
        DateTime dt;
        double dval;

        switch (type)
        {
            case 2:
                double val = ValueConverter.ReadDecimal(bytes, position);
                cell.cbka(ValueKind5.Numeric, val);
                position = position + 16;
                break;
            case 3:
                // The four bytes index Context.StyleCache. The text is stored only when umr
                // returns an entry: formula cells take the plain string through cbka, and other
                // cells take the CellText through sne. The position advances by four either way.
                int s_index = BitConverter.ToInt32(bytes, position);

                CellText cellText = (CellText)Context.StyleCache[s_index];
                if (cell.Worksheet.Workbook.Worksheets.cjbz.umr(cellText) != null)
                {
                    if (cell.IsFormula)
                    {
                        cell.cbka(ValueKind5.String, cellText.Text);
                    }
                    else
                    {
                        cell.sne(ValueKind5.String, cellText, false);
                    }
                }
                position = position + 4;
                break;
            case 5:
                dt = WorkbookUtils.FromSerialDate(BitConverter.ToDouble(bytes, position));
                dval = CellsHelper.GetDoubleFromDateTime(dt, cell.Worksheet.Workbook.Settings.Date1904);
                // A negative serial number is not stored as a number; the cell gets
                // FormatDateValue's text instead.
                if (dval < 0)
                {
                    cell.cbka(ValueKind5.String, FormatDateValue(dt));
                }
                else
                {
                    cell.cbka(ValueKind5.Numeric, dval);
                }
                position = position + 8;
                break;
            case 6:
                double bval = BitConverter.ToDouble(bytes, position);
                // Any nonzero eight-byte double counts as true.
                cell.cbka(ValueKind5.Bool, bval != 0);
                position = position + 8;
                break;
            case 9:
                ReadDataValidation(bytes, position, cell);
                position = position + 4;
                break;
            case 0:
            // Type 0 and unknown types skip a four-byte field without setting a value.
            default:
                position = position + 4;
                break;
        }
        return position;
    }
}
