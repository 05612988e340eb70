/*
 * Parses a worksheet's cell, column, row, hyperlink, merge, scenario, view and protection records
 * into the sheet model. Most readers fill the shared RecordData buffer through ReadRecordData,
 * decode little-endian fields at fixed offsets, and pass the results on through uup, cawo, cawr
 * and similar calls. Cell readers first position with SeekRow and test the column with cawp, so
 * they store nothing for a cell those calls reject. Several methods peek at the next record id and
 * either consume that follower record or call SeekRelative(-2), so the outer reader sees that id
 * again. Every cell reader replaces a style index above LastSheetIndex with 15.
 */
using System;

internal partial class SheetRecordLoader2 : BaseRecordReader
{
    /// <summary>
    /// Reads one formula cell together with the records that directly follow it, then stores either
    /// only its cached result or a formula object, depending on the cawa and cawc flags.
    /// </summary>
    internal void ReadCellValue(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 6);
        FormulaCell formula;
        byte[] formulaData;
        AnchoredArea anchoredArea;
        ValueKind5 valueKind;
        object value;
        int styleIndex;
        bool hasValue, skipFormula;
        // Record layout used below: row as UInt16 at byte 0, column as a single byte at 2, style
        // index at 4, an eight-byte cached result at 6, flags at 14, and formula tokens from 16 +
        // DataOffset to the end.
        int row = System.BitConverter.ToUInt16(RecordData, 0);
        // An unreachable row drops the record only when cawa is clear; with cawa set, parsing goes
        // on so the follower records are still consumed.
        if (!SeekRow(row) && !cawa)
        {
            return;
        }
        int column = RecordData[2];
        // skipFormula starts as cawc. A column that cawp rejects either ends the method (cawa
        // clear) or sets skipFormula, so the trailing records are still read past without being
        // stored.
        skipFormula = cawc;
        if (!cawc && !cawp(column))
        {
            if (!cawa)
            {
                return;
            }
            skipFormula = true;
        }
        formulaData = null;
        byte[] arrayData;
        byte[] sharedData;
        bool calcFlag = false;
        styleIndex = -1;
        hasValue = false;
        valueKind = ValueKind5.None;
        value = null;
        // Token bytes exist only when RecordLength exceeds 16 + DataOffset; for example DataOffset
        // 0 and RecordLength 24 leave 8 token bytes, while a length of 16 skips this whole block,
        // so styleIndex stays -1 and no cached result is read.
        if (!skipFormula && RecordLength - (16 + DataOffset) > 0)
        {
            if (cawa)
            {
                formulaData = new byte[RecordLength - (16 + DataOffset)];
                System.Array.Copy(RecordData, 16 + DataOffset, formulaData, 0, formulaData.Length);
                // If the second token byte is above 128, the method returns before the loop, so
                // any follower records are left for the caller.
                formulaData = ReadRawBytes(formulaData);
                if (formulaData[1] > 128)
                {
                    return;
                }
                // Bit 0 of the flags byte becomes calcFlag, which is later passed to avdm on
                // whichever formula object is stored.
                calcFlag = (RecordData[14] & 1) != 0;
            }
            styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
            // Out-of-range style indexes fall back to 15 rather than being rejected.
            if (styleIndex > LastSheetIndex)
            {
                styleIndex = 15;
            }
            // When bytes 12 and 13 are both 255, the eight bytes are not a double: byte 6 selects
            // the kind and byte 8 holds the boolean or error code. For example, bytes 6..13 =
            // 1,0,1,0,0,0,255,255 give Boolean true.
            if (RecordData[12] == 255 && RecordData[13] == 255)
            {
                switch (RecordData[6])
                {
                    case 0:
                    case 3:
                        // Selectors 0 and 3 only mark that a value exists; the value stays null
                        // unless a following 519 record supplies a string.
                        hasValue = cavv || cawa;
                        break;
                    case 1:
                        if (cavx || cawa)
                        {
                            hasValue = true;
                            valueKind = ValueKind5.Boolean;
                            value = (RecordData[8] == 0 ? WorkbookConstants.BoxedFalse : WorkbookConstants.BoxedTrue);
                        }
                        break;
                    case 2:
                        if (cavy || cawa)
                        {
                            hasValue = true;
                            valueKind = ValueKind5.Error;
                            value = ValueConverter.ByteToObject(RecordData[8]);
                        }
                        break;
                    // Any other selector still decodes all eight bytes as a double, the same as
                    // the non-marked path below.
                    default:
                        if (cavw || cawa)
                        {
                            hasValue = true;
                            valueKind = ValueKind5.Numeric;
                            value = System.BitConverter.ToDouble(RecordData, 6);
                        }
                        break;
                }
            }
            else if (cavw || cawa)
            {
                hasValue = true;
                valueKind = ValueKind5.Numeric;
                value = System.BitConverter.ToDouble(RecordData, 6);
            }
        }
        // formula stays null unless one of the follower records below builds an array or shared
        // formula object.
        formula = null;
        // Consumes every follower record with id 519, 566, 545 or 1212, in any order and any
        // number of them; the first other id ends the loop.
        while (true)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            if (CurrentRecordId == 519)
            {
                // A 519 record carries a string result read with ReadLongString; when it is not
                // wanted, only its continuation records are skipped.
                if (cavv || cawa)
                {
                    hasValue = true;
                    valueKind = ValueKind5.String;
                    value = ReadLongString(reader);
                }
                else
                {
                    SkipContinueRecords(reader);
                }
                continue;
            }
            else if (CurrentRecordId == 566)
            {
                if (cawa)
                {
                    this.ReadRecordData(reader, 12);
                    // The area comes from the UInt16 rows at bytes 0 and 2 and the single-byte
                    // columns at 4 and 5, the same layout used by the 545 and 1212 branches.
                    Aspose.Cells.CellArea sharedArea = Aspose.Cells.CellArea.CreateCellArea((int)System.BitConverter.ToUInt16(RecordData, 0), (int)RecordData[4], (int)System.BitConverter.ToUInt16(RecordData, 2), (int)RecordData[5]);
                    // With cawc set, an area where cbln() is true is ignored; otherwise, when
                    // skipFormula is set, an area where cblm() is true is ignored. The record data
                    // has already been read in both cases.
                    if (cawc)
                    {
                        if (sharedArea.cbln())
                        {
                            continue;
                        }
                    }
                    else if (skipFormula && sharedArea.cblm())
                    {
                        continue;
                    }
                    anchoredArea = new AnchoredArea(row, column, sharedArea);
                    anchoredArea.SetFlags(RecordData[6]);
                    // The flags byte at 6 decides which UInt16 pairs from byte 8 on are kept:
                    // top-anchored areas take four values, end-anchored areas take the last row
                    // and column, and all others take the first row and column.
                    if (anchoredArea.IsTopAnchored())
                    {
                        anchoredArea.FirstRow = System.BitConverter.ToUInt16(RecordData, 8);
                        anchoredArea.FirstColumn = System.BitConverter.ToUInt16(RecordData, 10);
                        anchoredArea.LastRow = System.BitConverter.ToUInt16(RecordData, 12);
                        anchoredArea.LastColumn = System.BitConverter.ToUInt16(RecordData, 14);
                    }
                    else if (anchoredArea.IsEndAnchored())
                    {
                        anchoredArea.LastRow = System.BitConverter.ToUInt16(RecordData, 8);
                        anchoredArea.LastColumn = System.BitConverter.ToUInt16(RecordData, 10);
                    }
                    else
                    {
                        anchoredArea.FirstRow = System.BitConverter.ToUInt16(RecordData, 8);
                        anchoredArea.FirstColumn = System.BitConverter.ToUInt16(RecordData, 10);
                    }
                    // The area is registered through bfwg only when cavm is set and cblm() is
                    // false; otherwise it is only kept as the pending formula.
                    if (cavm && !sharedArea.cblm())
                    {
                        bfwg(cawo((ArrayFormulaTarget)anchoredArea));
                    }
                    // Keeping the area as formula lets the final step attach this cell's tokens
                    // and cached result to it.
                    formula = anchoredArea;
                }
                else
                {
                    SkipRecord(reader);
                }
                continue;
            }
            else if (CurrentRecordId == 545)
            {
                if (cawa)
                {
                    this.ReadRecordData(reader, 6);
                    Aspose.Cells.CellArea arrayArea = Aspose.Cells.CellArea.CreateCellArea((int)System.BitConverter.ToUInt16(RecordData, 0), (int)RecordData[4], (int)System.BitConverter.ToUInt16(RecordData, 2), (int)RecordData[5]);
                    if (cawc)
                    {
                        if (arrayArea.cbln())
                        {
                            continue;
                        }
                    }
                    else if (skipFormula && arrayArea.cblm())
                    {
                        continue;
                    }
                    // For this record the token bytes start at 8 + DataOffset; for example
                    // RecordLength 20 with DataOffset 0 copies 12 bytes.
                    arrayData = new byte[RecordLength - (8 + DataOffset)];
                    System.Array.Copy(RecordData, 8 + DataOffset, arrayData, 0, arrayData.Length);
                    arrayData = ReadRawBytes(arrayData);
                    formula = new ArrayFormula(row, column, arrayArea, arrayData);
                    // avdk(true) is set only on formulas built from 545 records.
                    formula.avdk(true);
                    // An area where cblm() is true still becomes this cell's formula but is not
                    // registered with bfwg.
                    if (arrayArea.cblm())
                    {
                        continue;
                    }
                    // When cavm is set, the array formula is passed through cawo before
                    // registration; otherwise it is registered as it is.
                    bfwg(cavm ? cawo((ArrayFormulaTarget)(ArrayFormula)formula) : formula);
                }
                else
                {
                    SkipRecord(reader);
                }
                continue;
            }
            else if (CurrentRecordId == 1212)
            {
                if (cawa)
                {
                    this.ReadRecordData(reader, 6);
                    Aspose.Cells.CellArea tableArea = Aspose.Cells.CellArea.CreateCellArea((int)System.BitConverter.ToUInt16(RecordData, 0), (int)RecordData[4], (int)System.BitConverter.ToUInt16(RecordData, 2), (int)RecordData[5]);
                    if (cawc)
                    {
                        if (tableArea.cbln())
                        {
                            continue;
                        }
                    }
                    else if (skipFormula && tableArea.cblm())
                    {
                        continue;
                    }
                    // Unlike the 545 branch, the copied bytes start at a fixed offset 8 without
                    // DataOffset.
                    sharedData = new byte[RecordLength - 8];
                    System.Array.Copy(RecordData, 8, sharedData, 0, sharedData.Length);
                    sharedData = ReadRawBytes(sharedData);
                    formula = new ArrayFormula(row, column, tableArea, sharedData);
                    if (cavm && !tableArea.cblm())
                    {
                        bfwg(cawo((ArrayFormulaTarget)(ArrayFormula)formula));
                    }
                }
                else
                {
                    SkipRecord(reader);
                }
                continue;
            }
            break;
        }
        // Rewinds the two id bytes read by the last loop pass, so the record that ended the loop
        // is read again by the caller.
        reader.SeekRelative(-2);
        // The follower records have been consumed by now, but nothing is stored when skipFormula
        // or cawc is set, or when cawa is set and there were no token bytes.
        if (skipFormula || cawc || (cawa && formulaData == null))
        {
            return;
        }
        // Without cawa only the cached result is stored, as a plain value; strings use the string
        // overload of uup, and when hasValue is false nothing is stored.
        if (!cawa)
        {
            if (hasValue)
            {
                if (valueKind == ValueKind5.String)
                {
                    uup(styleIndex, (string)value);
                    return;
                }
                uup(styleIndex, valueKind, value);
            }
            return;
        }
        // A formula built from a follower record takes this cell's tokens, calc flag and cached
        // result, and is stored instead of a new FormulaCell.
        if (formula != null)
        {
            formula.avdm(calcFlag);
            formula.avcy = formulaData;
            formula.avcz = valueKind;
            formula.avda = value;
            cawo(styleIndex, formula);
            return;
        }
        formula = new FormulaCell(row, column);
        formula.avdm(calcFlag);
        formula.avcy = formulaData;
        formula.avcz = valueKind;
        formula.avda = value;
        // Tokens beginning 5, 0 with a third byte of 1, or of 2 when cavm is set, are offered to
        // bfwh first; when it returns true the cell is not stored through cawo.
        if (formulaData[0] == 5 && formulaData[1] == 0)
        {
            if (formulaData[2] == 1 || cavm && formulaData[2] == 2)
            {
                if (bfwh(styleIndex, formula))
                {
                    return;
                }
            }
        }
        cawo(styleIndex, formula);
    }

    /// <summary>
    /// Reads a cell holding a boolean or an error code: byte 6 is the value and byte 7 selects
    /// which of the two it is.
    /// </summary>
    private void ReadColumnStyle(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 7);
        if (!SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)))
        {
            return;
        }
        if (!cawp((int)RecordData[2]))
        {
            return;
        }
        int styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
        // A zero selector means boolean, stored only when cavx is set; any non-zero selector means
        // an error code, stored only when cavy is set.
        if (RecordData[7] == 0)
        {
            if (!cavx)
            {
                return;
            }
            uup(styleIndex > LastSheetIndex ? 15 : styleIndex, ValueKind5.Boolean, (RecordData[6] != 0 ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse));
            return;
        }
        if (!cavy)
        {
            return;
        }
        uup(styleIndex > LastSheetIndex ? 15 : styleIndex, ValueKind5.Error, ValueConverter.ByteToObject(RecordData[6]));
    }

    /// <summary>
    /// Reads a cell that has a style but no value; cawr receives the clamped style index and caws
    /// is called only after it.
    /// </summary>
    private void ReadColumnVisibility(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 6);
        if (SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)) && cawp((int)RecordData[2]))
        {
            int styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
            cawr(styleIndex > LastSheetIndex ? 15 : styleIndex);
            caws();
        }
    }

    /// <summary>
    /// Reads a run of value-less cells starting at the column in byte 2, with one UInt16 style per
    /// column from byte 4. The loop stops two bytes before the end, so RecordData.Length 10 gives
    /// offsets 4 and 6, which is two columns.
    /// </summary>
    private void ReadColumnFlags(BinaryStreamReader reader, ushort[] columnStyles)
    {
        this.ReadRecordData(reader, 2);
        if (!SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)))
        {
            return;
        }
        int column = RecordData[2];
        // When cawd.yyn() is true, every column is compared against the single style cawd.yyi;
        // otherwise each column is compared against its own entry in columnStyles.
        int fixedStyle = cawd.yyn() ? cawd.yyi : -1;
        for (int offset = 4; offset < RecordData.Length - 2; offset += 2)
        {
            // Rejected columns and columns at 256 or above consume no style but still advance the
            // column counter. The offset advances as well, so later styles stay aligned with their
            // columns.
            if (!cawp(column) || column >= 256)
            {
                column++;
            }
            else
            {
                int styleIndex = System.BitConverter.ToUInt16(RecordData, offset);
                if (styleIndex > LastSheetIndex)
                {
                    styleIndex = 15;
                }
                bool isDefault;
                if (fixedStyle < 0)
                {
                    isDefault = styleIndex == columnStyles[column];
                }
                else
                {
                    isDefault = fixedStyle == styleIndex;
                }
                cawr(styleIndex);
                // With cavm set, cawt() runs for every column; otherwise cawu() marks only the
                // cells whose style matches the default, and one cawt call after the loop passes
                // the last column reached.
                if (cavm)
                {
                    cawt();
                }
                else if (isDefault)
                {
                    cawu();
                }
                column++;
            }
        }
        if (!cavm)
        {
            cawt(column - 1);
        }
    }

    /// <summary>
    /// Reads a plain text cell; the string starts at byte 6 and a null result is stored as an empty
    /// string.
    /// </summary>
    private void ReadStringCell(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 6);
        if (SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)) && cawp((int)RecordData[2]))
        {
            int styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
            ReadOffsets[0] = 6;
            string text = ReadString(RecordData, ReadOffsets);
            if (text == null)
            {
                text = string.Empty;
            }
            uup(styleIndex > LastSheetIndex ? 15 : styleIndex, text);
        }
    }

    /// <summary>
    /// Reads a text cell followed by formatting runs. After the string, one byte gives the run
    /// count and each run takes two bytes.
    /// </summary>
    private void ReadStringArrayCell(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 6);
        if (SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)) && cawp((int)RecordData[2]))
        {
            int offset, target;
            int styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
            ReadOffsets[0] = 6;
            string text = ReadString(RecordData, ReadOffsets);
            if (text == null)
            {
                text = string.Empty;
            }
            offset = ReadOffsets[0];
            byte[] runs;
            int runCount = RecordData[offset];
            offset++;
            // Runs are used only when the count is non-zero and count * 2 bytes fit before bwxq();
            // otherwise the cell is stored as plain text.
            if (runCount != 0 && runCount * 2 + offset <= bwxq())
            {
                // Each two-byte run is widened into a four-byte slot, with the bytes at positions
                // 0 and 2 and zeros at 1 and 3. For example, a run count of 2 gives an 8-byte
                // array.
                runs = new byte[runCount * 4];
                for (target = 0; offset < bwxq() && target < runs.Length; offset += 2, target += 4)
                {
                    runs[target] = RecordData[offset];
                    runs[target + 2] = RecordData[offset + 1];
                }
                CellData2 cellData = new CellData2(text, runs);
                cawo(styleIndex > LastSheetIndex ? 15 : styleIndex, (CellText)cellData);
            }
            else
            {
                uup(styleIndex > LastSheetIndex ? 15 : styleIndex, text);
            }
        }
    }

    /// <summary>
    /// Reads a numeric cell whose value is a double at bytes 6 through 13.
    /// </summary>
    private void ReadDoubleCell(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 14);
        if (SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)) && cawp((int)RecordData[2]))
        {
            int styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
            uup(styleIndex > LastSheetIndex ? 15 : styleIndex, ValueKind5.Numeric, System.BitConverter.ToDouble(RecordData, 6));
        }
    }

    /// <summary>
    /// The base version skips the record and reports it as not handled; subclasses can override it
    /// to read records this class does not handle.
    /// </summary>
    internal virtual bool TryReadRecord(BinaryStreamReader reader)
    {
        SkipRecord(reader);
        return false;
    }

    /// <summary>
    /// Reads a single integer cell whose value is an Int32 at byte 6.
    /// </summary>
    private void ReadIntegerCell(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 10);
        if (SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)) && cawp((int)RecordData[2]))
        {
            int styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
            uup(styleIndex > LastSheetIndex ? 15 : styleIndex, ValueKind5.Integer, System.BitConverter.ToInt32(RecordData, 6));
        }
    }

    /// <summary>
    /// Reads several integer cells in one record. Each entry is six bytes, a UInt16 style followed
    /// by an Int32, and the first entry's style is at byte 4.
    /// </summary>
    private void ReadIntegerCells(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 4);
        if (!SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)))
        {
            return;
        }
        // The first column is read as a signed Int16 and rises by one for each entry.
        int column = System.BitConverter.ToInt16(RecordData, 2);
        for (int offset = 6; offset < RecordLength; offset += 6)
        {
            if (!cawp(column))
            {
                column++;
            }
            else
            {
                // Stops when fewer than six bytes remain from offset, so a partial entry at the
                // end is ignored.
                if (offset + 6 > RecordLength)
                {
                    break;
                }
                int styleIndex = System.BitConverter.ToUInt16(RecordData, offset - 2);
                uup(styleIndex > LastSheetIndex ? 15 : styleIndex, ValueKind5.Integer, System.BitConverter.ToInt32(RecordData, offset));
                column++;
            }
        }
    }

    /// <summary>
    /// Reads a cell value passed to cawo as a UInt16 when the record is shorter than 10 bytes and
    /// as an Int32 otherwise.
    /// </summary>
    private void ReadNumberCell(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 8);
        if (SeekRow((int)System.BitConverter.ToUInt16(RecordData, 0)) && cawp((int)RecordData[2]))
        {
            int styleIndex = System.BitConverter.ToUInt16(RecordData, 4);
            cawo(styleIndex > LastSheetIndex ? 15 : styleIndex, (RecordLength < 10 ? System.BitConverter.ToUInt16(RecordData, 6) : System.BitConverter.ToInt32(RecordData, 6)));
        }
    }

    /// <summary>
    /// Reads row flags and height and applies them only when the next record id is not 128; that id
    /// is only peeked and always rewound.
    /// </summary>
    internal virtual void ReadRowHeight(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 4);
        byte flags = RecordData[0];
        ushort height = System.BitConverter.ToUInt16(RecordData, 2);
        if (reader.ReadUInt16(ReadBuffer) != 128)
        {
            cavt.cbmz(flags);
            // The height is skipped only when the flags show a matched, non-hidden default row and
            // the first font's name equals a fixed table string with size 12; every other case
            // passes height to cbnb.
            if (cavt.IsDefaultRowHeightMatched && !cavt.IsDefaultRowHidden)
            {
                if (Worksheets.cjgf().Name == StringTable.xjd(-301415431))
                {
                    if (Worksheets.cjgf().Size != 12)
                    {
                        cavt.cbnb((int)height);
                    }
                }
                else
                {
                    cavt.cbnb((int)height);
                }
            }
            else
            {
                cavt.cbnb((int)height);
            }
        }
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Converts a stored width unit into a column width, unless the stored value is 8, and then
    /// consumes an immediately following 512 record.
    /// </summary>
    private void ReadColumnWidth(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 2);
        ushort width = System.BitConverter.ToUInt16(RecordData, 0);
        if (width != 8)
        {
            double columnWidth = 0d;
            // With width 12 and a first font matching the table string, the width is 12 plus (cjdv
            // - cjdu) / cjdv.
            if (width == 12 && Worksheets.cjgf().Name == StringTable.xjd(-301415431))
            {
                columnWidth = width + (double)(Worksheets.cjdv - Worksheets.cjdu) / (double)Worksheets.cjdv;
            }
            else
            {
                // Otherwise the width is taken as eight pixels per unit. For example, 10 units
                // give 80 pixels and (80 - 5) / 7 ≈ 10.71, while 1 unit gives 8 pixels, below 12,
                // so 8 / 12 ≈ 0.67.
                int pixels = width * 8;
                if (pixels >= 12)
                {
                    columnWidth = (pixels - 5) / 7.0;
                }
                else
                {
                    columnWidth = pixels / 12.0;
                }
            }
            cavt.Columns.ccvv = columnWidth;
            cavt.Columns.ccvw = columnWidth;
        }
        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
        // A following 512 record is read into RecordData and not used further here; any other id
        // is rewound for the caller.
        if (CurrentRecordId == 512)
        {
            this.ReadRecordData(reader, 0);
        }
        else
        {
            reader.SeekRelative(-2);
        }
    }

    /// <summary>
    /// Appends one column-info entry to ColumnInfos. Pending state is flushed first when drawing
    /// mode is on or when the array is full, which also frees the array for reuse.
    /// </summary>
    private void ReadColumnInfo(BinaryStreamReader reader)
    {
        if (IsDrawingMode)
        {
            IsDrawingMode = false;
            // The flush order matters: cawr, then SeekRowForward to int.MaxValue, then
            // ResetRowIndex.
            cawr();
            SeekRowForward(int.MaxValue);
            ResetRowIndex();
        }
        else if (ColumnInfoCount >= ColumnInfos.Length)
        {
            cawr();
            SeekRowForward(int.MaxValue);
            ResetRowIndex();
        }
        this.ReadRecordData(reader, 16);
        int firstColumn = System.BitConverter.ToUInt16(RecordData, 0);
        BorderStyles info = new BorderStyles();
        info.yyf = firstColumn;
        // ColumnInfoCount is incremented as the entry is stored, so the next call sees the array
        // as full once the count reaches its length.
        ColumnInfos[ColumnInfoCount++] = info;
        // The Int16 at byte 6 is capped at 8190. When bit 128 of byte 7 is set, the top bit is
        // first masked off; for example a raw value of 0x9000 becomes 4096.
        if ((RecordData[7] & 128) == 0)
        {
            info.yyj = System.Math.Min(System.BitConverter.ToInt16(RecordData, 6), (short)8190);
        }
        else
        {
            info.yyj = (short)System.Math.Min(System.BitConverter.ToInt16(RecordData, 6) & 32767, 8190);
        }
        info.yyg = RecordData[12];
        info.yyh = RecordData[15];
        // The style index joins byte 14 with the low four bits of byte 15 as bits 8 to 11; for
        // example bytes 14 = 0x20 and 15 = 0x31 give 0x120 = 288.
        info.yyi = RecordData[14] | ((info.yyh & 15) << 8);
        // Values below 15 or above LastSheetIndex fall back to 15.
        if (info.yyi < 15 || info.yyi > LastSheetIndex)
        {
            info.yyi = 15;
        }
        // After its low nibble has gone into the style, yyh keeps only the upper four bits of byte
        // 15.
        info.yyh = (byte)(info.yyh & 240);
        byte outlineLevel = info.yyo();
        // The sheet-level value from cbnt() only grows: it is raised to this entry's outline level
        // when that level is larger.
        if (outlineLevel > cavt.cbnt())
        {
            cavt.cbna(outlineLevel);
        }
    }

    /// <summary>
    /// Applies a column-range record to columns firstColumn through lastColumn and records each
    /// column's resulting style in columnStyles. Nothing is done unless KeepRecords is set.
    /// </summary>
    private void ReadColumnWidths(BinaryStreamReader reader, ushort[] columnStyles)
    {
        if (!KeepRecords)
        {
            SkipRecord(reader);
            return;
        }
        this.ReadRecordData(reader, 4);
        int index, remaining;
        Aspose.Cells.Column column;
        ushort firstColumn = System.BitConverter.ToUInt16(RecordData, 0);
        ushort lastColumn = System.BitConverter.ToUInt16(RecordData, 2);
        // A last column of 256 or more sends the whole record to the column from ccvz() and fills
        // columnStyles from firstColumn to 255 with that column's style.
        if (lastColumn >= 256)
        {
            cavt.Columns.ccvz().ccvl(RecordData);
            cavt.Columns.ccvz().ccvl((int)firstColumn);
            for (remaining = firstColumn; remaining <= 255; remaining++)
            {
                columnStyles[remaining] = (ushort)cavt.Columns.ccvz().ccvm();
            }
            return;
        }
        // Otherwise each column up to 255 takes the record data. When a column's ccvn() exceeds
        // cbns(), cbnb raises the sheet value to it.
        for (index = firstColumn; index <= lastColumn; index++)
        {
            if (index > 255)
            {
                break;
            }
            column = cavt.Columns[index];
            column.ccvl(RecordData);
            if (column.ccvn() > cavt.cbns())
            {
                cavt.cbnb(column.ccvn());
            }
            columnStyles[index] = (ushort)column.ccvm();
        }
    }

    /// <summary>
    /// Parses one hyperlink record into hyperlinks: the cell range, optional display text, and an
    /// address built from one of several encodings selected by flag bits.
    /// </summary>
    internal static void ReadHyperlinks(Aspose.Cells.HyperlinkCollection hyperlinks, byte[] data)
    {
        int offset, length, byteCount;
        string address;
        byte[] flags;
        int firstRow = System.BitConverter.ToUInt16(data, 0);
        int firstColumn;
        int lastRow = System.BitConverter.ToUInt16(data, 2);
        firstColumn = data[4];
        int lastColumn = data[6];
        // Swapping keeps first ≤ last, so reversed ranges still give positive row and column
        // counts in the cfqb call.
        if (lastColumn < firstColumn)
        {
            int swapColumn = lastColumn;
            lastColumn = firstColumn;
            firstColumn = swapColumn;
        }
        if (lastRow < firstRow)
        {
            int swapRow = lastRow;
            lastRow = firstRow;
            firstRow = swapRow;
        }
        string displayText = null;
        // The 4-byte flag block always sits at byte 28 and the fields after it are optional.
        offset = 28;
        flags = new byte[4];
        System.Array.Copy(data, offset, flags, 0, 4);
        offset += 4;
        // Bit 16 adds display text whose length counts characters including a terminator. Length 5
        // reads 8 bytes (4 characters) and advances offset by 10, past the terminator.
        if ((flags[0] & 16) != 0)
        {
            length = System.BitConverter.ToInt32(data, offset);
            offset += 4;
            byteCount = length + length - 2;
            displayText = System.Text.Encoding.Unicode.GetString(data, offset, byteCount);
            offset += byteCount + 2;
        }
        // Bit 128 marks a block of length two-byte characters that is skipped unread.
        if ((flags[0] & 128) != 0)
        {
            length = System.BitConverter.ToInt32(data, offset);
            offset += 4 + length + length;
        }
        address = string.Empty;
        bool isUncPath, isParsed;
        int nullIndex, locationLength;
        string location;
        // Bit 1 means an address follows. Bit 1 of flags[1] selects the isUncPath layout;
        // otherwise either bytes 3, 3 start a block parsed by ReadRichText or a 16-byte block is
        // skipped.
        if ((flags[0] & 1) != 0)
        {
            isUncPath = (flags[1] & 1) != 0;
            isParsed = false;
            if (!isUncPath)
            {
                if (data[offset] == 3 && data[offset + 1] == 3)
                {
                    address = ReadRichText(data, ref offset);
                    isParsed = true;
                }
                else
                {
                    offset += 16;
                }
            }
            if (!isParsed)
            {
                length = System.BitConverter.ToInt32(data, offset);
                offset += 4;
                if (length > 0)
                {
                    // Here length is a byte count that includes a two-byte terminator. With
                    // isUncPath it is treated as a character count instead, so length 6 reads 4
                    // bytes normally and 10 bytes when isUncPath is set.
                    byteCount = length - 2;
                    if (isUncPath)
                    {
                        byteCount += length;
                    }
                    // The read is clipped to the end of data, and the text is cut at the first
                    // null character.
                    if (byteCount + offset > data.Length)
                    {
                        byteCount = data.Length - offset;
                    }
                    address = System.Text.Encoding.Unicode.GetString(data, offset, byteCount);
                    nullIndex = address.IndexOf('\0');
                    if (nullIndex != -1)
                    {
                        address = address.Substring(0, nullIndex);
                    }
                    offset += byteCount + 2;
                }
            }
            // Bit 8 appends a location, joined by a table string. It is read only when the
            // character count fits within data, and its terminator is dropped.
            if ((flags[0] & 8) != 0)
            {
                locationLength = System.BitConverter.ToInt32(data, offset);
                if (4 + locationLength * 2 + offset <= data.Length)
                {
                    offset += 4;
                    location = System.Text.Encoding.Unicode.GetString(data, offset, (locationLength - 1) * 2);
                    address = address + StringTable.xjd(-301351107) + location;
                }
            }
        }
        else if (offset < data.Length)
        {
            length = System.BitConverter.ToInt32(data, offset);
            offset += 4;
            if (length > 0)
            {
                byteCount = length + length - 2;
                if (byteCount + offset > data.Length)
                {
                    return;
                }
                address = System.Text.Encoding.Unicode.GetString(data, offset, byteCount);
            }
        }
        // The range is passed as a start cell plus row and column counts; for example rows 2..4
        // and columns 1..1 give 3 rows and 1 column.
        int index = hyperlinks.cfqb(firstRow, firstColumn, lastRow - firstRow + 1, lastColumn - firstColumn + 1, address, false, CellFormatInfo.None);
        if (!string.IsNullOrEmpty(displayText))
        {
            hyperlinks[index].cfpx(displayText);
        }
    }

    /// <summary>
    /// Reads a path block for ReadHyperlinks and advances offset past all of it. The layout is 16
    /// skipped bytes, an Int16 count, an Int32 length, a byte string and a 24-byte gap.
    /// </summary>
    private static string ReadRichText(byte[] data, ref int offset)
    {
        offset = offset + 16;
        int length;
        string path;
        int index;
        int upLevelCount = System.BitConverter.ToInt16(data, offset);
        offset = offset + 2;
        length = System.BitConverter.ToInt32(data, offset);
        offset = offset + 4;
        path = null;
        if (length > 1)
        {
            // The byte string uses the platform default encoding, and its last byte is dropped as
            // a terminator; a length of 1 or less leaves path null.
            path = System.Text.Encoding.Default.GetString(data, offset, length - 1);
        }
        System.Text.StringBuilder builder;
        // The count prepends that many copies of a table string; for example 2 gives two copies
        // before the path.
        if (upLevelCount > 0)
        {
            builder = new System.Text.StringBuilder();
            for (index = 0; index < upLevelCount; index++)
            {
                builder.Append(StringTable.xjd(-301179842));
            }
            path = builder.ToString() + path;
        }
        offset = offset + (length + 24);
        int extraSize = System.BitConverter.ToInt32(data, offset);
        // A non-zero Int32 after the gap means a Unicode string follows. Its byte length is at +4
        // and its text starts at +10, and it replaces the path read earlier.
        if (extraSize != 0)
        {
            length = System.BitConverter.ToInt32(data, offset + 4);
            path = System.Text.Encoding.Unicode.GetString(data, offset + 10, length);
        }
        offset = offset + (4 + extraSize);
        return path;
    }

    /// <summary>
    /// Reads a hyperlink record into the current sheet, then consumes an immediately following 2048
    /// record as the screen tip of the last hyperlink added.
    /// </summary>
    private void ReadHyperlinkRecord(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 0);
        if (RecordData == null)
        {
            return;
        }
        ReadHyperlinks(CurrentSheet.ciyd, RecordData);
        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
        if (CurrentRecordId == 2048)
        {
            this.ReadRecordData(reader, 0);
            if (CurrentSheet.ciyd.Count != 0)
            {
                // The tip is Unicode text from byte 10, with the final two bytes left off.
                CurrentSheet.ciyd[CurrentSheet.ciyd.Count - 1].ScreenTip = System.Text.Encoding.Unicode.GetString(RecordData, 10, RecordData.Length - 12);
            }
        }
        else
        {
            reader.SeekRelative(-2);
        }
    }

    /// <summary>
    /// Reads header or footer text and passes it, with a three-slot array created on first use, to
    /// PageSetup.cgeg. Records of two bytes or less and empty text are ignored.
    /// </summary>
    internal void ReadHeaderFooter(BinaryStreamReader reader, Aspose.Cells.PageSetup pageSetup, bool isFooter)
    {
        this.ReadRecordData(reader, 0);
        if (RecordLength <= 2)
        {
            return;
        }
        ReadOffsets[0] = 0;
        string text = ReadCurrentString();
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        string[] sections = null;
        if (isFooter)
        {
            if (pageSetup.cgcw == null)
            {
                pageSetup.cgcw = new string[3];
            }
            sections = pageSetup.cgcw;
        }
        else
        {
            if (pageSetup.cgcv == null)
            {
                pageSetup.cgcv = new string[3];
            }
            sections = pageSetup.cgcv;
        }
        Aspose.Cells.PageSetup.cgeg(text, sections);
    }

    /// <summary>
    /// Reads merged cell areas as eight-byte entries (start row, end row, start column, end column)
    /// and marks every cell in each area with cbjy(true). A list longer than one record continues
    /// in following 60 records.
    /// </summary>
    private void ReadMergedAreas(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 6);
        int offset = 4;
        Aspose.Cells.CellArea area;
        byte[] buffer;
        int partLength, row, column, mergedRow, mergedColumn, index;
        int count = System.BitConverter.ToUInt16(RecordData, offset);
        offset += 2;
        area = default(Aspose.Cells.CellArea);
        if (count != 0)
        {
            for (index = 0; index < count; index++)
            {
                // If the current record runs out, the next record must have id 60, or the id is
                // rewound and the method stops early.
                if (offset + 8 > RecordLength)
                {
                    if (offset == RecordLength)
                    {
                        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                        if (CurrentRecordId != 60)
                        {
                            reader.SeekRelative(-2);
                            return;
                        }
                        this.ReadRecordData(reader, 0);
                        offset = 0;
                    }
                    else
                    {
                        // An entry split across records is assembled in an eight-byte buffer. For
                        // example, RecordLength 14 with offset 10 takes 4 bytes here and 4 from
                        // the next record, and reading resumes there at offset 4.
                        buffer = new byte[8];
                        partLength = RecordLength - offset;
                        System.Array.Copy(RecordData, offset, buffer, 0, partLength);
                        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                        if (CurrentRecordId != 60)
                        {
                            reader.SeekRelative(-2);
                            return;
                        }
                        this.ReadRecordData(reader, 0);
                        System.Array.Copy(RecordData, 0, buffer, partLength, 8 - partLength);
                        offset = 8 - partLength;
                        area.StartRow = System.BitConverter.ToUInt16(buffer, 0);
                        area.EndRow = System.BitConverter.ToUInt16(buffer, 2);
                        area.StartColumn = System.BitConverter.ToInt16(buffer, 4);
                        area.EndColumn = System.BitConverter.ToInt16(buffer, 6);
                        for (row = area.StartRow; row <= area.EndRow; row++)
                        {
                            for (column = area.StartColumn; column <= area.EndColumn; column++)
                            {
                                cavt[row, column].cbjy(true);
                            }
                        }
                        continue;
                    }
                }
                area.StartRow = System.BitConverter.ToUInt16(RecordData, offset);
                area.EndRow = System.BitConverter.ToUInt16(RecordData, offset + 2);
                area.StartColumn = System.BitConverter.ToInt16(RecordData, offset + 4);
                area.EndColumn = System.BitConverter.ToInt16(RecordData, offset + 6);
                for (mergedRow = area.StartRow; mergedRow <= area.EndRow; mergedRow++)
                {
                    for (mergedColumn = area.StartColumn; mergedColumn <= area.EndColumn; mergedColumn++)
                    {
                        cavt[mergedRow, mergedColumn].cbjy(true);
                    }
                }
                offset += 8;
            }
        }
    }

    /// <summary>
    /// Skips the current record and checks for a following 93 record. Only when the first byte read
    /// from that record's body is 5 does it go on to skip a nested section.
    /// </summary>
    private void ReadScenarioBlock(BinaryStreamReader reader)
    {
        RecordLength = reader.ReadUInt16(ReadBuffer);
        reader.SeekRelative(RecordLength);
        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
        if (CurrentRecordId != 93)
        {
            reader.SeekRelative(-2);
            return;
        }
        RecordLength = reader.ReadUInt16(ReadBuffer);
        // The 4-byte skip, the ReadBuffer read and the RecordLength - 6 skip together cover the
        // record body when ReadBuffer holds two bytes.
        reader.SeekRelative(4);
        reader.ReadBytes(ReadBuffer);
        reader.SeekRelative(RecordLength - 6);
        if (ReadBuffer[0] != 5)
        {
            return;
        }
        ReadScenarioSection(reader);
    }

    /// <summary>
    /// Skips a nested section that must begin with record 2057. Records are skipped up to the first
    /// id 10, and the two bytes after that id are passed over too. Any other first id is skipped as
    /// a single record.
    /// </summary>
    internal void ReadScenarioSection(BinaryStreamReader reader)
    {
        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
        if (CurrentRecordId != 2057)
        {
            SkipRecord(reader);
            return;
        }
        reader.SeekRelative(18);
        while (true)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            if (CurrentRecordId == 10)
            {
                reader.SeekRelative(2);
                return;
            }
            SkipRecord(reader);
        }
    }

    /// <summary>
    /// Reads the scenario header (scenario count, two UInt16 settings and cell areas from byte 8),
    /// then reads one 60 or 175 record per scenario. Any other id is rewound and ends reading.
    /// </summary>
    private void ReadScenarios(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 8);
        int offset;
        Aspose.Cells.Scenario scenario;
        Aspose.Cells.ScenarioCollection scenarios;
        Aspose.Cells.ScenarioInputCell inputCell;
        int valueIndex;
        int count = System.BitConverter.ToUInt16(RecordData, 0);
        scenarios = cavt.cbmq.Scenarios;
        scenarios.chqw = System.BitConverter.ToUInt16(RecordData, 2);
        scenarios.chqx = System.BitConverter.ToUInt16(RecordData, 4);
        int inputCount, userLength, cellIndex;
        int areaCount = System.BitConverter.ToUInt16(RecordData, 6);
        if (areaCount > 0)
        {
            scenarios.chqy = new System.Collections.ArrayList();
            ReadOffsets[0] = 8;
            ReadCellAreas(RecordData, ReadOffsets, areaCount, scenarios.chqy);
        }
        while (count > 0)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            ushort recordId = CurrentRecordId;
            if (recordId == 60 || recordId == 175)
            {
                this.ReadRecordData(reader, 7);
                scenario = new Aspose.Cells.Scenario();
                scenarios.chra(scenario);
                offset = 0;
                // Each scenario starts with an input-cell count, locked and hidden bytes, and
                // three length bytes in the order name, comment, user; the strings then follow in
                // the order name, user, comment.
                inputCount = System.BitConverter.ToUInt16(RecordData, offset);
                offset += 2;
                scenario.IsLocked = RecordData[offset] != 0;
                scenario.IsHidden = RecordData[offset + 1] != 0;
                offset += 2;
                int commentLength;
                int nameLength = RecordData[offset];
                commentLength = RecordData[offset + 1];
                userLength = RecordData[offset + 2];
                offset += 3;
                ReadOffsets[0] = offset;
                scenario.chqr = ReadStringWithSize(RecordData, ReadOffsets, nameLength, userLength);
                offset = ReadOffsets[0];
                if (userLength != 0)
                {
                    ReadOffsets[0] = offset;
                    scenario.chqs = ReadCurrentStringWithCount(RecordData, ReadOffsets, userLength);
                    offset = ReadOffsets[0];
                }
                if (commentLength != 0)
                {
                    ReadOffsets[0] = offset;
                    scenario.chqq = ReadCurrentStringWithCount(RecordData, ReadOffsets, commentLength);
                    offset = ReadOffsets[0];
                }
                for (cellIndex = 0; cellIndex < inputCount; cellIndex++)
                {
                    inputCell = new Aspose.Cells.ScenarioInputCell();
                    scenario.InputCells.chrj(inputCell);
                    // Each input cell takes four bytes: the row, then a column from the low 14
                    // bits and a flag from bit 64 of the fourth byte.
                    inputCell.chrb = System.BitConverter.ToUInt16(RecordData, offset);
                    inputCell.chrc = System.BitConverter.ToInt16(RecordData, offset + 2) & 16383;
                    inputCell.chrf = (RecordData[offset + 3] & 64) != 0;
                    offset += 4;
                }
                for (valueIndex = 0; valueIndex < inputCount; valueIndex++)
                {
                    Aspose.Cells.ScenarioInputCell currentCell = scenario.InputCells[valueIndex];
                    ReadOffsets[0] = offset;
                    // A false result from ReadScenarioCellValue ends reading, and any remaining
                    // scenarios are not read.
                    if (ReadScenarioCellValue(ReadOffsets, reader, currentCell))
                    {
                        offset = ReadOffsets[0];
                    }
                    else
                    {
                        return;
                    }
                }
                // When the values end short of the record, the next record's data is loaded and
                // offset is reset to 0 if the current id is 60 or 175; otherwise the id is rewound
                // and reading stops.
                if (offset + inputCount * 2 < RecordLength)
                {
                    if (CurrentRecordId == 60 || CurrentRecordId == 175)
                    {
                        this.ReadRecordData(reader, 0);
                        offset = 0;
                    }
                    else
                    {
                        reader.SeekRelative(-2);
                        return;
                    }
                }
            }
            else
            {
                reader.SeekRelative(-2);
                return;
            }
            count--;
        }
    }

    /// <summary>
    /// Applies placement settings to each shape and, through recursion, to the shapes inside
    /// charts.
    /// </summary>
    private void ApplyShapePlacement(Aspose.Cells.Drawing.ShapeCollection shapes)
    {
        if (shapes != null && shapes.Count > 0)
        {
            // FormatCache and RowCollectionState are created on the first call and restored into
            // the sheet on later calls, so recursive chart calls and repeated calls share them.
            if (FormatCache == null)
            {
                FormatCache = new ColumnIndex(cavt, 255);
            }
            else
            {
                cavt.cbmh = FormatCache;
            }
            if (RowCollectionState == null)
            {
                cavt.Rows.chos(RowFlags.None);
                RowCollectionState = cavt.Rows.chon;
            }
            else
            {
                cavt.Rows.chon = RowCollectionState;
            }
            for (int index = 0; index < shapes.Count; index++)
            {
                Aspose.Cells.Drawing.Shape shape = shapes[index];
                if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture)
                {
                    shape.FormatPicture.cdzl();
                }
                // Only shapes whose bcue() is non-null are processed.
                if (shape.cejb().rul().bcue() != null)
                {
                    Aspose.Cells.Drawing.PlacementType placement = shape.cejb().rul().bcud();
                    double scaleX = 0;
                    double scaleY = 0;
                    // Scale factors are taken only for top-level groups and applied after ceia,
                    // with rounding. For example, width 101 at scale 1.5 becomes (int)(151.5 +
                    // 0.5) = 152.
                    if (shape.IsGroup && !shape.IsInGroup)
                    {
                        scaleX = shape.cejb().rul().bcue().bypb;
                        scaleY = shape.cejb().rul().bcue().bypc;
                    }
                    if (!shape.cejd() && !shape.IsInGroup)
                    {
                        shape.ceia(placement, 0, 0, 0, 0, 0, 0, 0, 0);
                    }
                    if (scaleX != 0 && scaleY != 0)
                    {
                        shape.Width = (int)(shape.Width * scaleX + 0.5);
                        shape.Height = (int)(shape.Height * scaleY + 0.5);
                    }
                    // ceif is called only for placements other than MoveAndSize.
                    if (placement != Aspose.Cells.Drawing.PlacementType.MoveAndSize)
                    {
                        shape.ceif(placement);
                    }
                    if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Chart)
                    {
                        Aspose.Cells.Charts.Chart chart = ((Aspose.Cells.Drawing.ChartShape)shape).cdim();
                        ApplyShapePlacement(chart.cbwn());
                    }
                }
            }
            // cbnl and the row chot call run once, after every shape in this collection has been
            // processed.
            cavt.cbnl();
            cavt.Rows.chot();
        }
    }

    /// <summary>
    /// Finishes sheet loading: reports any pending row offset for the shapes, lays out the shapes,
    /// sets the zoom for some view types and links query tables to their list objects.
    /// </summary>
    private void FinalizeWorksheetView(bool keepZoom)
    {
        if (CurrentSheet.ciys != null && CurrentSheet.ciys.Count != 0)
        {
            if (CurrentRowOffset != 0)
            {
                Worksheets.cjfz().aivn().bcax((int)CurrentSheet.ciys.cekw().nse().buoy(), CurrentRowOffset);
            }
        }
        // The offset is cleared whether or not it was reported, so the next sheet starts at zero.
        CurrentRowOffset = 0;
        ApplyShapePlacement(CurrentSheet.ciys);
        // Unless keepZoom is set, normal and page-break-preview views get zoom 100; other view
        // types keep their zoom.
        if (!keepZoom)
        {
            switch (CurrentSheet.ViewType)
            {
                case Aspose.Cells.ViewType.NormalView:
                case Aspose.Cells.ViewType.PageBreakPreview:
                    {
                        CurrentSheet.Zoom = 100;
                    }
                    break;
            }
        }
        // Each query table is linked both ways to the list object that ciga finds for its cgwp;
        // tables with no match are left unlinked.
        if (CurrentSheet.cixx != null && CurrentSheet.cixx.Count > 0 && CurrentSheet.cjaa())
        {
            foreach (Aspose.Cells.QueryTable queryTable in CurrentSheet.cixx)
            {
                Aspose.Cells.Tables.ListObject listObject = CurrentSheet.ciya.ciga(queryTable.cgwp);
                if (listObject != null)
                {
                    queryTable.cgwa = listObject;
                    listObject.cibx = queryTable;
                }
            }
        }
    }

    /// <summary>
    /// Reads sheet view flags into state. A zoom at byte 12 is kept only when it is in the range 10
    /// to 400; out-of-range values are ignored and leave the old value.
    /// </summary>
    private void ReadSheetView(BinaryStreamReader reader, SheetViewState state)
    {
        this.ReadRecordData(reader, 15);
        if (state.ZoomScales != null)
        {
            int zoom = System.BitConverter.ToUInt16(RecordData, 12);
            if (zoom >= 10 && zoom <= 400)
            {
                state.ZoomScales[2] = zoom;
            }
        }
        // Bit 1 of byte 14 sets page layout view but never clears it; bit 2 always sets
        // IsTabSelected, to true or false.
        if ((RecordData[14] & 1) != 0)
        {
            state.ViewKind = Aspose.Cells.ViewType.PageLayoutView;
        }
        state.IsTabSelected = (RecordData[14] & 2) != 0;
    }

    /// <summary>
    /// Reads a record through DrawingContext. Type 3 adds an error-check option, type 2 adds an
    /// allow-edit range, and any other type is ignored.
    /// </summary>
    private void ReadProtectedRanges(BinaryStreamReader reader)
    {
        DrawingContext.ReadRecordData();
        DrawingContext.AdvanceOffset(12);
        Aspose.Cells.ProtectedRange range;
        byte rangeType = DrawingContext.ReadByte();
        if (rangeType != 2 && rangeType != 3)
        {
            return;
        }
        DrawingContext.AdvanceOffset(6);
        System.Collections.ArrayList areas;
        int index, extraValue, descriptorLength;
        int count = DrawingContext.ReadUInt16();
        DrawingContext.AdvanceOffset(6);
        areas = new System.Collections.ArrayList();
        int optionIndex;
        bool hasDescriptor;
        // Each area is four UInt16 values in the order start row, end row, start column, end
        // column.
        for (index = 0; index < count; index++)
        {
            Aspose.Cells.CellArea area;
            area = default(Aspose.Cells.CellArea);
            area.StartRow = DrawingContext.ReadUInt16Safe();
            area.EndRow = DrawingContext.ReadUInt16Safe();
            area.StartColumn = DrawingContext.ReadUInt16Safe();
            area.EndColumn = DrawingContext.ReadUInt16Safe();
            areas.Add(area);
        }
        extraValue = DrawingContext.ReadInt32();
        // For type 3, the areas and the Int32 read after them go to a new error-check option and
        // reading stops.
        if (rangeType == 3)
        {
            optionIndex = CurrentSheet.cjbb().Add();
            Aspose.Cells.ErrorCheckOption option = CurrentSheet.ciyy[optionIndex];
            option.ceyh = areas;
            option.ceyi = extraValue;
            return;
        }
        range = new Aspose.Cells.ProtectedRange(CurrentSheet.AllowEditRanges);
        range.cgvg = areas;
        hasDescriptor = extraValue != 0;
        // If fewer than four bytes remain between biar and biao, the range is dropped without
        // being added to AllowEditRanges.
        if (DrawingContext.biar + 4 > DrawingContext.biao)
        {
            return;
        }
        range.cgvl(DrawingContext.ReadUInt16());
        DrawingContext.AdvanceOffset(2);
        range.Name = DrawingContext.ReadUnicodeString();
        // A descriptor is read only when the earlier Int32 is non-zero and more than four bytes
        // remain. Its length must be non-negative and fit in what remains.
        if (hasDescriptor && DrawingContext.biar + 4 < DrawingContext.biao)
        {
            descriptorLength = DrawingContext.ReadInt32();
            if (descriptorLength >= 0 && descriptorLength <= DrawingContext.biao - DrawingContext.biar)
            {
                range.cgvk = new byte[descriptorLength + 4];
                // Steps back over the length field so the stored bytes include the four-byte
                // length prefix; for example, length 20 stores 24 bytes.
                DrawingContext.AdvanceOffset(-4);
                DrawingContext.CopyTo(range.cgvk, 0, descriptorLength + 4);
            }
        }
        CurrentSheet.AllowEditRanges.cgvp(range);
    }
}
