/*
 * Rewrites formula token bytes so they stay valid after a copy, remapping sheet references,
 * defined and external names and table references through the given CopyOptions. CopyFormulas
 * clones or parses the bytes, sets options.ccyq to true and runs Copy. Copy first calls ScanTokens
 * to total the bytes that name rewrites will insert, then enlarges the array and walks the tokens
 * again, patching each in place. options.ccyq is a shared success flag: a helper that clears it
 * makes Copy return null. Jump lengths spanning inserted bytes are fixed through memRanges, and
 * table text built by FixTableReference is appended after the tokens.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Tables;
internal sealed class FormulaRecordCopier
{
    /// <summary>
    /// Token bytes being patched in place; Copy replaces this array with a larger one when growth
    /// is positive or tableRefData must be appended, so the returned array is the one to use.
    /// </summary>
    private byte[] data;
    /// <summary>
    /// When -1, data starts with a length header that Copy updates when it grows the bytes, and the
    /// reader is started with end -1; otherwise data.Length - 1 is passed as the end.
    /// </summary>
    private int offset;
    private CopyOptions options;
    /// <summary>
    /// Token walker from options.cczm.cita(); each pass calls WriteBytes to restart it over the
    /// current data array.
    /// </summary>
    private FormulaTokenReader reader;
    /// <summary>
    /// Net bytes Copy must add, summed by CountNameGrowth: +2 per name that may become a longer
    /// token and -3 per out-of-range name index; a negative total makes Copy return null.
    /// </summary>
    private int growth;
    /// <summary>
    /// Holds text records for table references written out by name; created on first use and
    /// appended after the tokens at the end of Copy.
    /// </summary>
    private ByteBuffer2 tableRefData;
    /// <summary>
    /// Set by ScanTokens when a 24-25 table token is seen, so the cdah() path of Copy only walks
    /// the tokens a second time when there is something to patch.
    /// </summary>
    private bool hasTableRefs;
    internal FormulaRecordCopier(byte[] data, int offset, CopyOptions options)
    {
        this.data = data;
        this.offset = offset;
        this.options = options;
        this.hasTableRefs = false;
        this.reader = options.cczm.cita();
    }
    /// <summary>
    /// Patches one 14-byte table token: the 2-byte reference index at pos + 2, then the table index
    /// at pos + 6 (read as 4 bytes, written as 2). Byte pos + 5 gets bit 16 when the table cannot
    /// be resolved and bit 32 when its names go to tableRefData; Copy skips tokens with either bit
    /// set.
    /// </summary>
    private void FixTableReference(byte[] tokens, int pos, CopyOptions options)
    {
        WorksheetCollection sourceSheets = options.cczl.Worksheets;
        int sourceRef, targetRef;
        int tableIndex;
        WorksheetCollection targetSheets = options.cczm.Worksheets;
        sourceRef = System.BitConverter.ToInt16(tokens, pos + 2);
        tableIndex = System.BitConverter.ToInt32(tokens, pos + 6);
        targetRef = -1;
        // In mode bfcr with cdam true, the target reference is derived from the table's cell area
        // on the sheet the source reference points to; otherwise cdaq maps the index directly.
        if (options.ccyy == CopyMode.bfcr && options.cdam(sourceRef) && sourceRef != 65535)
        {
            ArrayCellInfo refInfo = sourceSheets.cjev()[sourceRef];
            CellArea area = sourceSheets[refInfo.bfti].ciya.ciga(tableIndex).cifk();
            targetRef = options.cdac(sourceRef, area.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
        }
        else
        {
            targetRef = options.cdaq(sourceRef);
        }
        // A negative mapping falls back to cdak(), so the token always receives some reference
        // index.
        if (targetRef < 0)
        {
            targetRef = options.cdak();
        }
        if (targetRef != sourceRef)
        {
            // Only the first two bytes of the int's BitConverter form are copied, matching the
            // 2-byte field read at pos + 2.
            System.Array.Copy((System.Array)System.BitConverter.GetBytes(targetRef), 0, (System.Array)tokens, pos + 2, 2);
        }
        int mappedTable;
        // A table mapping other than -1 from cdaj(tableIndex) settles the token; the name-based
        // handling below runs only without one, and not at all when cdaj() is true.
        mappedTable = options.cdaj(tableIndex);
        if (mappedTable != -1)
        {
            if (mappedTable != tableIndex)
            {
                System.Array.Copy((System.Array)System.BitConverter.GetBytes(mappedTable), 0, (System.Array)tokens, pos + 6, 2);
            }
            return;
        }
        if (options.cdaj())
        {
            return;
        }
        ArrayCellInfo sourceInfo = sourceSheets.cjev()[sourceRef];
        ArrayCellInfo targetInfo = targetSheets.cjev()[targetRef];
        // Name-based handling needs the source reference to have bfth equal to the source's cjey()
        // and a bfti inside the source sheet range.
        if (sourceInfo.bfth == sourceSheets.cjey() && sourceInfo.bfti >= 0 && sourceInfo.bfti < sourceSheets.Count)
        {
            // When the target reference's bfth differs from the target's cjey(), the table is
            // written out by name to tableRefData and bit 32 is set; a failing cjaa() check or a
            // missing table gives bit 16 instead.
            if (targetInfo.bfth != targetSheets.cjey())
            {
                Worksheet sheet = sourceSheets[sourceInfo.bfti];
                if (!sheet.cjaa())
                {
                    tokens[pos + 5] = (byte)(tokens[pos + 5] | 16);
                    return;
                }
                ListObject table = sheet.ciya.ciga(tableIndex);
                if (table == null)
                {
                    tokens[pos + 5] = (byte)(tokens[pos + 5] | 16);
                    return;
                }
                tokens[pos + 5] = (byte)(tokens[pos + 5] | 32);
                // Byte pos + 4 packs the column count in its low two bits and item flags above
                // them; for example 0x25 gives columnCount 1 and itemFlags 9.
                int columnCount = tokens[pos + 4] & 3;
                int itemFlags = tokens[pos + 4] >> 2;
                int firstColumn = System.BitConverter.ToUInt16(tokens, pos + 10);
                int lastColumn = System.BitConverter.ToUInt16(tokens, pos + 12);
                if (this.tableRefData == null)
                {
                    this.tableRefData = new ByteBuffer2(16);
                }
                // Each record is a column flag byte, the item flags, a zero byte, then the table
                // display name as a 2-byte length followed by UTF-16 characters.
                this.tableRefData.WriteByte((byte)(columnCount != 0 ? 1 : 0));
                this.tableRefData.WriteByte((byte)itemFlags);
                this.tableRefData.WriteByte((byte)0);
                this.tableRefData.WriteBytes(System.BitConverter.GetBytes(table.DisplayName.Length), 0, 2);
                this.tableRefData.WriteBytes(System.Text.Encoding.Unicode.GetBytes(table.DisplayName), 0, table.DisplayName.Length << 1);
                // With columns, two bytes are skipped, then the count, a single-column flag and a
                // byte 2 precede the first column's name; a second name taken from lastColumn
                // follows when the count exceeds one.
                if (columnCount > 0)
                {
                    string columnName;
                    this.tableRefData.Skip(2);
                    this.tableRefData.WriteByte((byte)columnCount);
                    this.tableRefData.WriteByte((byte)(columnCount <= 1 ? 1 : 0));
                    this.tableRefData.WriteByte((byte)2);
                    this.tableRefData.Skip(1);
                    columnName = table.ListColumns[firstColumn].Name;
                    this.tableRefData.WriteBytes(System.BitConverter.GetBytes(columnName.Length), 0, 2);
                    this.tableRefData.WriteBytes(System.Text.Encoding.Unicode.GetBytes(columnName), 0, columnName.Length << 1);
                    if (columnCount > 1)
                    {
                        this.tableRefData.WriteByte((byte)0);
                        this.tableRefData.WriteByte((byte)2);
                        this.tableRefData.Skip(1);
                        columnName = table.ListColumns[lastColumn].Name;
                        this.tableRefData.WriteBytes(System.BitConverter.GetBytes(columnName.Length), 0, 2);
                        this.tableRefData.WriteBytes(System.Text.Encoding.Unicode.GetBytes(columnName), 0, columnName.Length << 1);
                    }
                }
            }
            else if (targetInfo.bfti >= 0 && targetInfo.bfti < targetSheets.Count)
            {
                // Otherwise, with the target bfti a valid sheet, the source table is found by
                // index, matched on the target sheet by its cidy() key, and that table's cidk()
                // replaces the table index; any lookup that fails sets bit 16.
                Worksheet sheet = sourceSheets[sourceInfo.bfti];
                if (!sheet.cjaa())
                {
                    tokens[pos + 5] = (byte)(tokens[pos + 5] | 16);
                    return;
                }
                ListObject sourceTable = sheet.ciya.ciga(tableIndex);
                if (sourceTable == null)
                {
                    tokens[pos + 5] = (byte)(tokens[pos + 5] | 16);
                    return;
                }
                sheet = targetSheets[targetInfo.bfti];
                if (!sheet.cjaa())
                {
                    tokens[pos + 5] = (byte)(tokens[pos + 5] | 16);
                    return;
                }
                ListObject targetTable = sheet.ciya[sourceTable.cidy()];
                if (targetTable == null)
                {
                    tokens[pos + 5] = (byte)(tokens[pos + 5] | 16);
                    return;
                }
                System.Array.Copy((System.Array)System.BitConverter.GetBytes(targetTable.cidk()), 0, (System.Array)tokens, pos + 6, 2);
            }
        }
    }
    /// <summary>
    /// Remaps the 2-byte sheet reference at pos + 1 of a 3D reference or area token; -1 in that
    /// field, or a mapping result of -1, clears options.ccyq so Copy returns null.
    /// </summary>
    private static void FixReference3D(FormulaTokenReader reader, byte[] tokens, int pos, bool isArea, CopyOptions options)
    {
        int sourceRef = System.BitConverter.ToInt16(tokens, pos + 1);
        if (sourceRef == -1)
        {
            options.ccyq = false;
            return;
        }
        int targetRef = -1;
        if (options.ccyy == CopyMode.bfcr && options.cdam(sourceRef) && sourceRef != 65535)
        {
            // The reader is moved two bytes ahead to read the cell or area, then reset to pos so
            // the caller's ValidateTokens advances from the token start.
            reader.SetTokenPos(reader.GetTokenPos() + 2);
            CellRange range = isArea ? reader.ReadArea3D() : reader.ReadReference();
            targetRef = options.cdad(sourceRef, range.wtb(), range.wtc(), range.wtg(), range.wth());
            reader.SetTokenPos(pos);
        }
        else
        {
            targetRef = options.cdaq(sourceRef);
        }
        if (targetRef == -1)
        {
            options.ccyq = false;
            return;
        }
        System.Array.Copy((System.Array)System.BitConverter.GetBytes(targetRef), 0, (System.Array)tokens, pos + 1, 2);
    }
    /// <summary>
    /// Maps the 2-byte reference at pos + 1 through cdaq, writing the result or clearing
    /// options.ccyq when it is -1; the unmapped source value is returned either way.
    /// </summary>
    private static int RemapSheetIndex(byte[] tokens, int pos, CopyOptions options)
    {
        int sourceRef = System.BitConverter.ToInt16(tokens, pos + 1);
        int targetRef = options.cdaq(sourceRef);
        if (targetRef == -1)
        {
            options.ccyq = false;
        }
        else
        {
            System.Array.Copy((System.Array)System.BitConverter.GetBytes(targetRef), 0, (System.Array)tokens, pos + 1, 2);
        }
        return sourceRef;
    }
    /// <summary>
    /// Keeps jump lengths right when bytes are inserted at pos. Each entry is {start, end, length
    /// field position, bytes added}. An entry whose range contains pos gains added; one that pos
    /// has passed gets its length rewritten as end - start + added (when added is nonzero) and is
    /// dropped. E.g. {10, 30, 12, 0} with two inserts at 20 reaches added 4 and is later written as
    /// 24.
    /// </summary>
    private static void AdjustMemLengths(ArrayList memRanges, int pos, int added, byte[] tokens)
    {
        int current = pos;
        if (memRanges.Count == 0)
        {
            return;
        }
        int k;
        for (k = 0; k < memRanges.Count; k++)
        {
            int[] entry = (int[])memRanges[k];
            if (current >= entry[0])
            {
                if (current >= entry[1])
                {
                    if (entry[3] != 0)
                    {
                        System.Array.Copy((System.Array)System.BitConverter.GetBytes(entry[1] - entry[0] + entry[3]), 0, (System.Array)tokens, entry[2], 2);
                    }
                    // k-- keeps the loop from skipping the entry that moves into the removed slot.
                    memRanges.RemoveAt(k--);
                }
                else
                {
                    entry[3] += added;
                }
            }
        }
    }
    /// <summary>
    /// Remaps an external name token: a 2-byte sheet reference at pos + 1 and a 1-based 4-byte name
    /// index at pos + 3. Depending on mode and on whether the reference's bfti equals ccyd or
    /// 65534, the name may be rewritten through cdar; otherwise the token reaches the generic remap
    /// at the end.
    /// </summary>
    private static void FixExternName(byte[] tokens, int pos, CopyOptions options)
    {
        int nameIndex, sheetRef;
        WorksheetCollection targetSheets;
        ArrayCellInfo info;
        int[] mapping;
        WorksheetCollection sourceSheets = options.cczl.Worksheets;
        targetSheets = options.cczm.Worksheets;
        nameIndex = System.BitConverter.ToInt32(tokens, pos + 3) - 1;
        sheetRef = System.BitConverter.ToUInt16(tokens, pos + 1);
        info = sourceSheets.cjev()[sheetRef];
        // When cdaj() is true only mode bfcu with bfti equal to ccyd rewrites the name; every
        // other token is left unchanged.
        if (options.cdaj())
        {
            if (options.ccyy == CopyMode.bfcu && info.bfti == options.ccyd)
            {
                mapping = options.cdar(nameIndex);
                // A mapping whose first element is -1 or above gives the new 0-based index in its
                // second element, stored back as 1-based.
                if (mapping[0] >= -1)
                {
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(mapping[1] + 1), 0, (System.Array)tokens, pos + 3, 4);
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(options.cdaq(sheetRef)), 0, (System.Array)tokens, pos + 1, 2);
                    return;
                }
            }
            return;
        }
        if (info.bfth == sourceSheets.cjey())
        {
            if (options.ccyy == CopyMode.bfcu || options.ccyy == CopyMode.bfcr)
            {
                if (info.bfti == options.ccyd)
                {
                    mapping = options.cdar(nameIndex);
                    if (mapping[0] >= -1)
                    {
                        System.Array.Copy((System.Array)System.BitConverter.GetBytes(mapping[1] + 1), 0, (System.Array)tokens, pos + 3, 4);
                        System.Array.Copy((System.Array)System.BitConverter.GetBytes(options.cdaq(sheetRef)), 0, (System.Array)tokens, pos + 1, 2);
                        return;
                    }
                }
            }
            // In mode bfcw an unmapped name either abandons the copy through ccyq, when
            // CopyInvalidFormulasAsValues is set, or drops to the generic remap.
            if (options.ccyy == CopyMode.bfcw)
            {
                mapping = options.cdar(nameIndex);
                if (mapping[0] >= -1)
                {
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(mapping[1] + 1), 0, (System.Array)tokens, pos + 3, 4);
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(options.cdaq(sheetRef)), 0, (System.Array)tokens, pos + 1, 2);
                    return;
                }
                if (options.CopyInvalidFormulasAsValues)
                {
                    options.ccyq = false;
                    return;
                }
            }
            else if (info.bfti == 65534)
            {
                mapping = options.cdar(nameIndex);
                // With no mapping only the sheet reference is rewritten, from amym on the target's
                // cjey(), before the generic remap below runs.
                if (mapping == null)
                {
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(targetSheets.cjev().amym(targetSheets.cjey(), true)), 0, (System.Array)tokens, pos + 1, 2);
                }
                else
                {
                    if (mapping[0] >= -1)
                    {
                        System.Array.Copy((System.Array)System.BitConverter.GetBytes(mapping[1] + 1), 0, (System.Array)tokens, pos + 3, 4);
                        System.Array.Copy((System.Array)System.BitConverter.GetBytes(targetSheets.cjev().amym(targetSheets.cjey(), true)), 0, (System.Array)tokens, pos + 1, 2);
                        return;
                    }
                    if (options.CopyInvalidFormulasAsValues)
                    {
                        options.ccyq = false;
                        return;
                    }
                }
            }
        }
        // Generic path: map the sheet reference with RemapSheetIndex, then the name with cdag,
        // storing the name back 1-based.
        FormulaRecordCopier.RemapSheetIndex(tokens, pos, options);
        nameIndex = options.cdag(sheetRef, nameIndex);
        System.Array.Copy((System.Array)System.BitConverter.GetBytes(nameIndex + 1), 0, (System.Array)tokens, pos + 3, 4);
    }
    /// <summary>
    /// Counts, during ScanTokens, the extra bytes FixName may need for one name token, using the
    /// 1-based 4-byte index at pos + 1.
    /// </summary>
    private void CountNameGrowth(int pos)
    {
        int nameIndex = System.BitConverter.ToInt32(this.data, pos + 1) - 1;
        // An index below zero or above the source cjcq count subtracts 3, which makes Copy return
        // null unless other names add enough growth.
        if (nameIndex < 0 || nameIndex > this.options.cczl.Worksheets.cjcq.Count)
        {
            this.growth -= 3;
            return;
        }
        int[] mapping = this.options.cdar(nameIndex);
        if (mapping[0] != -1)
        {
            // A first element of -10 sets options.ccyq to true and adds no growth; -1 adds none
            // either, and any other value reserves the 2 bytes FixName may insert.
            if (mapping[0] == -10)
            {
                this.options.ccyq = true;
                return;
            }
            this.growth += 2;
        }
    }
    /// <summary>
    /// Rewrites a name token in place, or widens it by two bytes into the external-name form when
    /// cdas returns a reference.
    /// </summary>
    private void FixName(int pos, ArrayList memRanges)
    {
        int nameIndex = System.BitConverter.ToInt32(this.data, pos + 1) - 1;
        if (nameIndex < 0 || nameIndex > this.options.cczl.Worksheets.cjcq.Count)
        {
            // An out-of-range index is not remapped; the token's first two bytes become 28 and 29.
            this.data[pos] = 28;
            this.data[pos + 1] = 29;
            return;
        }
        int[] mapping = this.options.cdar(nameIndex);
        // -1 in the mapping means the name has a direct counterpart whose index is in the second
        // element.
        if (mapping[0] == -1)
        {
            System.Array.Copy((System.Array)System.BitConverter.GetBytes(mapping[1] + 1), 0, (System.Array)this.data, pos + 1, 4);
            return;
        }
        // Otherwise, with CopyInvalidFormulasAsValues set, the copy is abandoned through ccyq.
        if (this.options.CopyInvalidFormulasAsValues)
        {
            this.options.ccyq = false;
            return;
        }
        // A null cdas result keeps the token size and stores the cdai index; a non-null result
        // supplies a sheet reference and a name index for a longer token.
        int[] externRef = this.options.cdas(nameIndex);
        if (externRef == null)
        {
            System.Array.Copy((System.Array)System.BitConverter.GetBytes(this.options.cdai(nameIndex) + 1), 0, (System.Array)this.data, pos + 1, 4);
        }
        else
        {
            // Open jump ranges are widened first, then everything after pos + 1 shifts right by
            // two; the last two bytes of the array fall off, which is the slack ScanTokens
            // reserved in growth.
            FormulaRecordCopier.AdjustMemLengths(memRanges, pos, 2, this.data);
            System.Array.Copy((System.Array)this.data, pos + 1, (System.Array)this.data, pos + 3, this.data.Length - (pos + 3));
            // Adding 22 turns codes 35, 67 and 99 into 57, 89 and 121, the codes FixExternName
            // handles, whose layout the next two writes fill in.
            this.data[pos] = (byte)(this.data[pos] + 22);
            System.Array.Copy((System.Array)System.BitConverter.GetBytes(externRef[0]), 0, (System.Array)this.data, pos + 1, 2);
            System.Array.Copy((System.Array)System.BitConverter.GetBytes(externRef[1] + 1), 0, (System.Array)this.data, pos + 3, 4);
        }
    }
    /// <summary>
    /// First pass: walks the tokens without changing them, summing growth for name tokens (unless
    /// cdah() is true) and noting table tokens; an invalid token stops the walk.
    /// </summary>
    private int ScanTokens()
    {
        this.reader.WriteBytes(this.data, 0, this.offset == -1 ? -1 : this.data.Length - 1);
        while (this.reader.HasMoreTokens())
        {
            switch (this.reader.PeekToken())
            {
                case 35:
                case 67:
                case 99:
                    if (!this.options.cdah())
                    {
                        this.CountNameGrowth(this.reader.GetTokenPos());
                    }
                    // Name tokens are one code byte plus a 4-byte index; a 24 followed by 25 is a
                    // 14-byte table token, and any other 24 is 6 bytes.
                    this.reader.AdvanceTokenBy(5);
                    break;
                case 24:
                    if (this.data[this.reader.GetTokenPos() + 1] == 25)
                    {
                        this.hasTableRefs = true;
                        this.reader.AdvanceTokenBy(14);
                    }
                    else
                    {
                        this.reader.AdvanceTokenBy(6);
                    }
                    break;
                default:
                    // Other tokens are stepped over by ValidateTokens; false ends the scan.
                    if (!this.reader.ValidateTokens())
                    {
                        return 0;
                    }
                    break;
            }
        }
        return 0;
    }
    /// <summary>
    /// Second pass, returning the patched bytes, or null when ccyq is cleared, growth is negative
    /// or a token fails to validate.
    /// </summary>
    private byte[] Copy()
    {
        this.ScanTokens();
        if (!this.options.ccyq || this.growth < 0)
        {
            return null;
        }
        // When cdah() is true names are not remapped; only table tokens are patched, and data is
        // returned at its original size.
        if (this.options.cdah())
        {
            if (this.hasTableRefs)
            {
                this.reader.WriteBytes(this.data, 0, this.offset == -1 ? -1 : this.data.Length - 1);
                while (this.reader.HasMoreTokens())
                {
                    if (this.reader.PeekToken() == 24)
                    {
                        if (this.data[this.reader.GetTokenPos() + 1] == 25)
                        {
                            this.FixTableReference(this.data, this.reader.GetTokenPos(), this.options);
                            this.reader.AdvanceTokenBy(14);
                            continue;
                        }
                        this.reader.AdvanceTokenBy(6);
                        continue;
                    }
                    else
                    {
                        if (!this.reader.ValidateTokens())
                        {
                            break;
                        }
                        continue;
                    }
                }
            }
            return this.data;
        }
        int[] entry;
        int start, pos;
        ArrayList memRanges;
        int k;
        int length;
        byte[] grown;
        byte[] merged;
        int count;
        int dataStart;
        int blockLength;
        int lengthPos;
        int headerPos;
        // The array is enlarged for all planned insertions before any token moves, since the shift
        // in FixName drops the last bytes of the array.
        if (this.growth > 0)
        {
            grown = new byte[this.data.Length + this.growth];
            System.Array.Copy((System.Array)this.data, 0, (System.Array)grown, 0, this.data.Length);
            // With offset -1 the leading length header is raised by growth, as 4 bytes when
            // cczm.cisy() holds and as 2 bytes otherwise; e.g. a 2-byte header of 20 with growth 4
            // becomes 24.
            if (this.offset == -1)
            {
                if (this.options.cczm.cisy())
                {
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(System.BitConverter.ToInt32(this.data, 0) + this.growth), 0, (System.Array)grown, 0, 4);
                }
                else
                {
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(System.BitConverter.ToInt16(this.data, 0) + this.growth), 0, (System.Array)grown, 0, 2);
                }
            }
            this.data = grown;
        }
        memRanges = new ArrayList();
        this.reader.WriteBytes(this.data, 0, this.offset == -1 ? -1 : this.data.Length - 1);
        while (this.reader.HasMoreTokens())
        {
            pos = this.reader.GetTokenPos();
            switch (this.data[pos])
            {
                case 24:
                    if (this.data[pos + 1] == 25)
                    {
                        // Bits 16 and 32 of byte pos + 5 mark a table token that FixTableReference
                        // has already handled, so such a token is only advanced past.
                        if ((this.data[pos + 5] & 48) == 0)
                        {
                            this.FixTableReference(this.data, pos, this.options);
                            if (!this.options.ccyq)
                            {
                                return null;
                            }
                        }
                        this.reader.AdvanceTokenBy(14);
                        continue;
                    }
                    break;
                case 25:
                    // Jump tokens are tracked only when bytes will be inserted, since their
                    // lengths must grow for every insertion inside their range.
                    if (this.growth > 0)
                    {
                        start = pos;
                        switch (this.data[start + 1])
                        {
                            case 2:
                            case 8:
                                // Subtypes 2 and 8 carry one 2-byte length at start + 2, covering
                                // start to start + length; offset, when not -1, moves by 4.
                                length = System.BitConverter.ToUInt16(this.data, start + 2);
                                if (this.offset != -1)
                                {
                                    this.offset += 4;
                                }
                                entry = new int[4];
                                entry[0] = start;
                                entry[1] = start + length;
                                // The two-byte length field sits two bytes into the token, and
                                // is rewritten later by AdjustMemLengths or the loop after the
                                // scan.
                                entry[2] = start + 2;
                                memRanges.Add((object)entry);
                                break;
                            case 4:
                                // Subtype 4 carries a count at start + 2 and 2-byte lengths from
                                // start + 6; each length gets its own range from start + 4, and
                                // its field position is counted back from start + blockLength.
                                // E.g. count 2 and a value 10 at start + 4 give blockLength 14 and
                                // fields at start + 10 and start + 12.
                                blockLength = System.BitConverter.ToUInt16(this.data, start + 4) + 4;
                                count = System.BitConverter.ToUInt16(this.data, start + 2);
                                dataStart = start + 4;
                                for (k = 0; k < count; k++)
                                {
                                    lengthPos = start + 6 + k * 2;
                                    entry = new int[4];
                                    entry[0] = dataStart;
                                    length = System.BitConverter.ToUInt16(this.data, lengthPos);
                                    entry[1] = dataStart + length;
                                    entry[2] = start + blockLength - (count - k) * 2;
                                    memRanges.Add((object)entry);
                                }
                                break;
                        }
                    }
                    break;
                case 35:
                case 67:
                case 99:
                    this.FixName(pos, memRanges);
                    break;
                case 57:
                case 89:
                case 121:
                    FormulaRecordCopier.FixExternName(this.data, pos, this.options);
                    break;
                case 58:
                case 90:
                case 122:
                    FormulaRecordCopier.FixReference3D(this.reader, this.data, pos, false, this.options);
                    break;
                case 59:
                case 91:
                case 123:
                    FormulaRecordCopier.FixReference3D(this.reader, this.data, pos, true, this.options);
                    break;
                case 60:
                case 61:
                case 92:
                case 93:
                case 124:
                case 125:
                    // These reference tokens receive the fallback index cdak() without any lookup.
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(this.options.cdak()), 0, (System.Array)this.data, pos + 1, 2);
                    break;
            }
            // Each helper reports failure by clearing ccyq, so it is checked after every token.
            if (!this.options.ccyq)
            {
                return null;
            }
            // ValidateTokens moves the reader to the next token; a failure discards the whole
            // copy.
            if (!this.reader.ValidateTokens())
            {
                return null;
            }
        }
        // Ranges still open at the end receive their final lengths here, using the same end -
        // start + added formula as AdjustMemLengths.
        if (this.growth > 0 && memRanges.Count != 0)
        {
            for (k = 0; k < memRanges.Count; k++)
            {
                entry = (int[])memRanges[k];
                if (entry[3] != 0)
                {
                    System.Array.Copy((System.Array)System.BitConverter.GetBytes(entry[1] - entry[0] + entry[3]), 0, (System.Array)this.data, entry[2], 2);
                }
            }
        }
        // Table text records are appended after the tokens; for offset -1 with cczm.cisy(), the
        // 4-byte size at headerPos + 4, where headerPos is the int at offset 0, grows by the
        // appended length.
        if (this.tableRefData != null && this.tableRefData.Length() > 0)
        {
            merged = new byte[this.data.Length + this.tableRefData.Length()];
            System.Array.Copy((System.Array)this.data, 0, (System.Array)merged, 0, this.data.Length);
            System.Array.Copy((System.Array)this.tableRefData.buffer, 0, (System.Array)merged, this.data.Length, this.tableRefData.Length());
            this.data = merged;
            if (this.options.cczm.cisy() && this.offset == -1)
            {
                headerPos = System.BitConverter.ToInt32(this.data, 0);
                System.Array.Copy((System.Array)System.BitConverter.GetBytes(System.BitConverter.ToInt32(this.data, headerPos + 4) + this.tableRefData.Length()), 0, (System.Array)this.data, headerPos + 4, 4);
            }
        }
        return this.data;
    }
    /// <summary>
    /// Returns null for null data, an unchanged copy when options is null or cdai() is true with no
    /// cczl, and otherwise the parsed or cloned bytes, remapped by Copy unless cdai() is true.
    /// </summary>
    internal static byte[] CopyFormulas(byte[] data, int offset, CopyOptions options)
    {
        byte[] tokens = data;
        if (tokens == null)
        {
            return null;
        }
        byte[] copy;
        if (options == null || options.cdai() && options.cczl == null)
        {
            copy = new byte[tokens.Length];
            System.Array.Copy((System.Array)tokens, 0, (System.Array)copy, 0, tokens.Length);
            return copy;
        }
        // The cdae() parser may replace the bytes, and a null result after a successful parse
        // yields null; without a parser the bytes are cloned so the caller's array is not patched.
        StackFormulaParser parser = options.cdae();
        if (parser == null)
        {
            byte[] cloned = new byte[tokens.Length];
            System.Buffer.BlockCopy((System.Array)tokens, 0, (System.Array)cloned, 0, tokens.Length);
            tokens = cloned;
        }
        else
        {
            if (parser.Parse(tokens, 0, offset < 0 ? -1 : tokens.Length))
            {
                tokens = parser.GetResult();
                if (tokens == null)
                {
                    return null;
                }
            }
        }
        if (options.cdai())
        {
            return tokens;
        }
        // ccyq is reset to true because every helper reports failure only by clearing it.
        options.ccyq = true;
        FormulaRecordCopier copier = new FormulaRecordCopier(tokens, offset, options);
        return copier.Copy();
    }
}
