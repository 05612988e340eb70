/*
 * Turns binary workbook records into the in-memory model: pivot cache source strings,
 * external-link records with their name entries and cached cell values, sheet tab settings,
 * palette colours, language and region, cell formats, borders, style names, table styles and
 * fonts. The readers share state on the partial class, chiefly CurrentRecordId, RecordData,
 * RecordLength and the stream position. Loops that take a run of follow-up records read the next
 * two-byte id and, when it is not one they handle, seek back two bytes so the caller reads that id
 * again. ReadCellFormat sets AlignmentPending, which ApplyBorderFlags reads later, so the format
 * bytes must be applied before the border flags. Style and format records are buffered for later
 * use only when KeepRecords is set.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal partial class SheetRecordLoader2 : BaseRecordReader
{
    /// <summary>
    /// Handles one record of a pivot cache source and relies on the counters an earlier record id
    /// 220 left in LastReadRow and LastReadColumn.
    /// </summary>
    private void ReadPivotCacheSource(PivotCache pivotCache)
    {
        // The as-cast gives null when cgid holds some other type.
        PivotSourceInfo sourceInfo = pivotCache.cgid as PivotSourceInfo;
        switch (this.CurrentRecordId)
        {
            // Each record id 205 carries one string piece. Pieces go to the name while LastReadRow
            // is positive, and otherwise to the formula. With LastReadRow 2, the first two pieces
            // build the name and the third starts the formula.
            case 205:
                {
                    string text = this.ReadPivotString(this.RecordData);
                    if (this.NameBuilder != null && this.LastReadRow > 0)
                    {
                        this.NameBuilder.Append(text);
                        this.LastReadRow--;
                    }
                    else
                    {
                        this.FormulaBuilder.Append(text);
                        this.LastReadColumn--;
                    }
                    // Once a counter reaches 0, the joined text is stored for external sources and
                    // the counter becomes -1, so a later piece can no longer pass the == 0 test
                    // and overwrite the value.
                    if (this.LastReadRow == 0 && this.NameBuilder != null && sourceInfo.GetSourceType() == PivotTableSourceType.External)
                    {
                        sourceInfo.ConnectionName = this.NameBuilder.ToString();
                        this.LastReadRow = -1;
                    }

                    if (this.LastReadColumn == 0 && this.FormulaBuilder != null && sourceInfo.GetSourceType() == PivotTableSourceType.External)
                    {
                        sourceInfo.SourceName = this.FormulaBuilder.ToString();
                        this.LastReadColumn = -1;
                    }

                    break;
                }
            // Record id 220 sets how many pieces follow. The formula count at offset 14 is read
            // only when bit 0 at offset 4 is set. The name count at offset 8 is always read. A
            // count of 0 or less leaves the matching builder null.
            case 220:
                if ((BitConverter.ToInt16(this.RecordData, 4) & 1) > 0)
                {
                    this.LastReadColumn = BitConverter.ToInt16(this.RecordData, 14);
                    this.FormulaBuilder = ((this.LastReadColumn <= 0) ? null : new StringBuilder());
                }

                this.LastReadRow = BitConverter.ToInt16(this.RecordData, 8);
                this.NameBuilder = ((this.LastReadRow <= 0) ? null : new StringBuilder());
                break;
            // The list is created only once, on the first matching record, because of the null
            // check.
            case 2148:
                if (sourceInfo.avul.cgiy == null && this.RecordData[8] == 16 && this.RecordData[9] == 26)
                {
                    sourceInfo.avul.cgiy = new System.Collections.Generic.List<CacheFieldInfo>();
                }
                break;
        }
    }

    /// <summary>
    /// Joins string pieces until their lengths add up to the Int16 count stored at offset 4. A
    /// count of 0 or less returns an empty string.
    /// </summary>
    private string ReadPivotString(byte[] data)
    {
        // The one-element array is the cursor shared with StringCodec.acgy, starting just past the
        // count.
        int[] offsets = new int[1];
        offsets[0] = 4;
        int remaining = BitConverter.ToInt16(data, offsets[0]);
        StringBuilder stringBuilder = new StringBuilder();
        while (remaining > 0)
        {
            string text = StringCodec.acgy(data, offsets);
            remaining -= text.Length;
            stringBuilder.Append(text);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns the index of the first internal entry in the link list and passes that index to
    /// cjeu. When no entry is internal, it appends one and passes the index that entry gets, which
    /// is the count before the append.
    /// </summary>
    internal int GetOrCreateInternalSupBook()
    {
        SheetList links = this.Worksheets.cjez();
        for (int i = 0; i < links.Count; i++)
        {
            if (links[i].IsInternal())
            {
                this.Worksheets.cjeu(i);
                return i;
            }
        }

        ExternalLink item = new ExternalLink(AddInKind.Internal);
        this.Worksheets.cjeu(links.Count);
        links.anlv(item);
        return this.Worksheets.cjey();
    }

    /// <summary>
    /// Reads one link record through DrawingContext, then the name records that follow it, adds the
    /// link to the list, and finally reads any cached-value blocks through reader.
    /// </summary>
    private void ReadSupBookRecord(BinaryStreamReader reader)
    {
        this.DrawingContext.ReadRecordData();
        ExternalLink link = new ExternalLink();
        // When biao is 4, the record has no path. Bytes 2 and 3 decide between internal (1,4) and
        // add-in (1,58). Any other pair leaves the kind the constructor set.
        if (this.DrawingContext.biao == 4)
        {
            if (this.DrawingContext.recordBuffer[2] == 1 && this.DrawingContext.recordBuffer[3] == 4)
            {
                link.SetSourceKind(AddInKind.Internal);
                // An internal link is announced to cjeu with the index it will take when appended
                // further down.
                this.Worksheets.cjeu(this.Worksheets.cjez().Count);
            }
            else if (this.DrawingContext.recordBuffer[2] == 1 && this.DrawingContext.recordBuffer[3] == 58)
            {
                link.SetSourceKind(AddInKind.AddIn);
            }
        }
        else
        {
            // A sheet count of 0 first marks the link as a DDE link and any other count marks it
            // external. The checks below can change that.
            int sheetCount = this.DrawingContext.ReadUInt16();
            link.SetSourceKind(sheetCount == 0 ? AddInKind.DDELink : AddInKind.External);
            link.SetReference(this.DrawingContext.ReadString(true));
            int referenceLength = (link.GetReference() == null) ? 0 : link.GetReference().Length;
            if (sheetCount == 0)
            {
                if (referenceLength == 0)
                {
                    link.SetSourceKind(AddInKind.External);
                }
                else if ((referenceLength > 1 && link.GetReference()[0] == 1) || link.GetReference().IndexOf('\u0003') == -1)
                {
                    link.SetSourceKind(AddInKind.External);
                }
            }

            ExternalLink.DecodePath(link.GetReference());
            if (sheetCount != 0)
            {
                string[] sheetNames = new string[sheetCount];
                // Names are read one per sheet, and a null name is stored as an empty string.
                for (int i = 0; i < sheetCount; i++)
                {
                    string text = this.DrawingContext.ReadUnicodeString();
                    sheetNames[i] = ((text != null) ? text : string.Empty);
                    // When DrawingContext raises biau after a read, reading stops. For i > 0, only
                    // the first i names are kept, and any of 32 or more characters is cut to 31.
                    // The flag is cleared after the loop.
                    if (!this.DrawingContext.biau)
                    {
                        continue;
                    }

                    if (i < sheetCount && i > 0)
                    {
                        string[] truncatedNames = new string[i];
                        for (int j = 0; j < truncatedNames.Length; j++)
                        {
                            if (sheetNames[j].Length >= 32)
                            {
                                truncatedNames[j] = sheetNames[j].Substring(0, 31);
                            }
                            else
                            {
                                truncatedNames[j] = sheetNames[j];
                            }
                        }

                        sheetNames = truncatedNames;
                    }

                    break;
                }

                this.DrawingContext.biau = false;
                link.SetSheetNames(sheetNames);
            }

            if (sheetCount == 0)
            {
                if (link.GetReference() == StringTable.xjd(-301351992))
                {
                    link.SetSourceKind(AddInKind.Same);
                }
            }
            else if (link.IsSameSheetReference())
            {
                link.ProgId = StringTable.xjd(-301439791);
            }
            else if (sheetCount > 0 && referenceLength > 1 && link.GetReference()[0] > '\u0002' && link.GetSourceKind() == AddInKind.External && link.GetReference().IndexOf('\u0003') == -1)
            {
                link.ProgId = StringTable.xjd(-301439791);
            }
        }

        // Takes each directly following record with id 35 as a name entry of this link.
        while (true)
        {
            CurrentRecordId = this.DrawingContext.ReadRecordHeader();
            if (CurrentRecordId != 35)
            {
                break;
            }

            this.DrawingContext.LoadRecordData();
            CellFormulaRecord item = new CellFormulaRecord(link);
            item.SetOptionFlags(this.DrawingContext.ReadUInt16());
            item.SetRowIndex(this.DrawingContext.ReadInt32());
            // When flag bit 1 is set, two bytes are skipped and a one-byte index picks fixed text.
            // Indexes 0 through 13 are mapped, and any other index leaves the text unset.
            // Otherwise the text is read from the record.
            if (item.GetFlagBit1())
            {
                this.DrawingContext.AdvanceOffset(2);
                item.SharedIndex = this.DrawingContext.ReadByte();
                switch (item.SharedIndex)
                {
                    case 0:
                        item.SetText(StringTable.xjd(-301927696));
                        break;
                    case 1:
                        item.SetText(StringTable.xjd(-301927719));
                        break;
                    case 2:
                        item.SetText(StringTable.xjd(-301927735));
                        break;
                    case 3:
                        item.SetText(StringTable.xjd(-301927880));
                        break;
                    case 4:
                        item.SetText(StringTable.xjd(-301927894));
                        break;
                    case 5:
                        item.SetText(StringTable.xjd(-301927909));
                        break;
                    case 6:
                        item.SetText(StringTable.xjd(-301927916));
                        break;
                    case 7:
                        item.SetText(StringTable.xjd(-301927813));
                        break;
                    case 8:
                        item.SetText(StringTable.xjd(-301927832));
                        break;
                    case 9:
                        item.SetText(StringTable.xjd(-301927847));
                        break;
                    case 10:
                        item.SetText(StringTable.xjd(-301927863));
                        break;
                    case 11:
                        item.SetText(StringTable.xjd(-301927491));
                        break;
                    case 12:
                        item.SetText(StringTable.xjd(-301927513));
                        break;
                    case 13:
                        item.SetText(StringTable.xjd(-301089900));
                        break;
                }
            }
            else
            {
                item.SetText(this.DrawingContext.ReadString(false));
            }

            item.SetRawBytes(this.DrawingContext.ReadRemaining());
            // A DDE link changes to OLELink on its first entry, when that entry has flag bit 16 or
            // when bian is 9.
            if (link.GetSourceKind() == AddInKind.DDELink && link.GetLinks().Count == 0 && (this.DrawingContext.bian == 9 || item.GetFlagBit16()))
            {
                link.SetSourceKind(AddInKind.OLELink);
            }

            // External links reuse the value read as the row index as the column index.
            if (link.GetSourceKind() == AddInKind.External)
            {
                item.SetColumnIndex(item.GetRowIndex());
            }

            link.GetLinks().Add(item);
        }

        // Puts back the header that ended the loop so the stream position matches reader before
        // reader resumes.
        this.DrawingContext.UnreadHeader();
        this.Worksheets.cjez().anlv(link);
        // Each following record with id 89 holds cached cell rows for this link. The final seek
        // returns the first other id to the caller.
        while (true)
        {
            CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (CurrentRecordId != 89)
            {
                break;
            }

            this.ReadCellRowBlocks(reader, link);
        }

        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Reads one cached-value block. The header gives the row count at offset 0 and, when the
    /// record has at least 4 bytes, a sheet index at offset 2, which defaults to 0. The sheet cache
    /// is created even when no rows follow.
    /// </summary>
    private void ReadCellRowBlocks(BinaryStreamReader reader, ExternalLink link)
    {
        ReadRecordData(reader, 4);
        int rowCount = BitConverter.ToUInt16(RecordData, 0);
        int sheetIndex = 0;
        if (RecordLength >= 4)
        {
            sheetIndex = BitConverter.ToUInt16(RecordData, 2);
        }

        EntryList3 entries = link.GetOrCreateSheetCache(sheetIndex);
        if (rowCount == 0)
        {
            return;
        }

        for (int i = 0; i < rowCount; i++)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            // Rows come from records with id 90 or 60. Any other id is put back and ends the block
            // early.
            if (CurrentRecordId != 90 && CurrentRecordId != 60)
            {
                reader.SeekRelative(-2);
                break;
            }

            ReadRecordData(reader, 0);
            // Byte 1 is read as the first column and byte 0 as the last, and the row number is at
            // offset 2. Each column then takes one value entry: a type byte followed by 8 value
            // bytes, or a string body.
            byte firstColumn = RecordData[1];
            int lastColumn = RecordData[0];
            int row = BitConverter.ToUInt16(RecordData, 2);
            RecordBuffer buffer = entries.GetOrAddEntry(row);
            int offset = 4;
            int previousColumn = -1;
            for (int j = firstColumn; j <= lastColumn; j++)
            {
                // When the row data runs out, the rest must come from a following record with id
                // 60 read from its start. Anything else is put back and ends the row.
                if (offset >= RecordData.Length)
                {
                    CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                    if (CurrentRecordId != 60)
                    {
                        reader.SeekRelative(-2);
                        break;
                    }

                    ReadRecordData(reader, 0);
                    offset = 0;
                }

                // A non-string entry needs 9 bytes. If fewer remain, the tail is joined with the
                // next id 60 record. With 20 bytes and offset 14, the 6 leftover bytes plus a
                // 30-byte continuation make a 36-byte RecordData read from offset 0.
                if (RecordData[offset] != 2 && offset + 9 > RecordData.Length)
                {
                    byte[] previous = RecordData;
                    CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                    if (CurrentRecordId != 60)
                    {
                        reader.SeekRelative(-2);
                        break;
                    }

                    ReadRecordData(reader, 0);
                    byte[] next = RecordData;
                    RecordData = new byte[RecordData.Length + previous.Length - offset];
                    Array.Copy(previous, offset, RecordData, 0, previous.Length - offset);
                    Array.Copy(next, 0, RecordData, previous.Length - offset, next.Length);
                    offset = 0;
                }

                // Type 0 skips its 9 bytes without writing a token. Type 3 or an unknown type ends
                // the whole method, so later rows are not read.
                switch (RecordData[offset])
                {
                    case 0:
                        offset += 9;
                        break;
                    case 16:
                        offset = ReadCellValueToken(reader, buffer, previousColumn, j, TokenClass.Error, offset + 1);
                        break;
                    case 2:
                        offset = ReadCellValueToken(reader, buffer, previousColumn, j, TokenClass.String, offset + 1);
                        break;
                    case 1:
                        offset = ReadCellValueToken(reader, buffer, previousColumn, j, TokenClass.Number, offset + 1);
                        break;
                    case 4:
                        offset = ReadCellValueToken(reader, buffer, previousColumn, j, TokenClass.Boolean, offset + 1);
                        break;
                    default:
                        return;
                    case 3:
                        return;
                }

                // previousColumn is updated after skipped entries too, so the next column still
                // counts as adjacent.
                previousColumn = j;
            }
        }
    }

    /// <summary>
    /// Appends one value token to buffer and returns the offset just past the value consumed in
    /// RecordData. offset points after the type byte.
    /// </summary>
    private int ReadCellValueToken(BinaryStreamReader reader, RecordBuffer buffer, int previousColumn, int column, TokenClass tokenClass, int offset)
    {
        // The token size is 1 type byte, plus 2 column bytes when this column does not follow
        // previousColumn directly, plus 8 for a number or 3 header bytes plus the characters for a
        // string. With previousColumn -1, column 0 needs no column bytes. Column 3 after column 1
        // does.
        int size = 1;
        if (column - previousColumn != 1)
        {
            size += 2;
        }

        switch (tokenClass)
        {
            case TokenClass.Number:
                size += 8;
                break;
            case TokenClass.String:
                {
                    // If the string header is cut off, the method returns the record length, so
                    // the caller's next check loads a continuation.
                    if (offset + 3 > RecordData.Length)
                    {
                        return RecordData.Length;
                    }

                    int charCount = BitConverter.ToUInt16(RecordData, offset);
                    // A nonzero third header byte means two bytes per character, so a 5-character
                    // string takes 3+10 bytes instead of 3+5.
                    size = ((RecordData[offset + 2] != 0) ? (size + 3 + charCount + charCount) : (size + 3 + charCount));
                    break;
                }
            case TokenClass.Empty:
                break;
            case TokenClass.Boolean:
                break;
        }

        int start = buffer.GetLength();
        buffer.tfh(start, 0, size);
        buffer.data[start] = (byte)tokenClass;
        int position = 1;
        // A non-adjacent column sets bit 8 in the type byte, stores the column in the next two
        // bytes and passes it to SetSize. An adjacent, nonzero column calls tfj instead.
        if (column - previousColumn != 1)
        {
            buffer.data[start] |= 8;
            Array.Copy(BitConverter.GetBytes(column), 0, buffer.data, start + position, 2);
            buffer.SetSize(column);
            position += 2;
        }
        else if (column != 0)
        {
            buffer.tfj();
        }

        switch (tokenClass)
        {
            case TokenClass.Empty:
                offset += 8;
                break;
            // A boolean keeps its value as bit 16 of the type byte. An error keeps the code from
            // tfh shifted left by 4. Both consume the 8-byte value field.
            case TokenClass.Boolean:
                if (RecordData[offset] == 1)
                {
                    buffer.data[start] |= 16;
                }

                offset += 8;
                break;
            case TokenClass.Error:
                buffer.data[start] |= (byte)(RecordBuffer.tfh(RecordData[offset]) << 4);
                offset += 8;
                break;
            case TokenClass.Number:
                Array.Copy(RecordData, offset, buffer.data, start + position, 8);
                offset += 8;
                break;
            case TokenClass.String:
                {
                    int charCount = BitConverter.ToUInt16(RecordData, offset);
                    int totalChars = charCount;
                    int length = ((RecordData[offset + 2] == 0) ? (3 + charCount) : (3 + charCount + charCount));
                    // A string that does not fit within bwxq() is split. The head runs to the end
                    // of the current record, and the rest follows a one-byte width flag at the
                    // start of the next record, which must have id 60.
                    if (offset + length > bwxq())
                    {
                        byte highByteFlag = RecordData[offset + 2];
                        byte[] head = new byte[RecordLength - offset];
                        Buffer.BlockCopy(RecordData, offset, head, 0, head.Length);
                        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                        if (CurrentRecordId != 60)
                        {
                            reader.SeekRelative(-2);
                            break;
                        }

                        ReadRecordData(reader, 0);
                        // When both parts use the same width, the rest is copied as is and reading
                        // resumes after it, at restLength + 1 because of the flag byte.
                        if (RecordData[0] == highByteFlag)
                        {
                            int restLength = length - head.Length;
                            Buffer.BlockCopy(head, 0, buffer.data, start + position, head.Length);
                            Buffer.BlockCopy(RecordData, 1, buffer.data, start + position + head.Length, restLength);
                            offset = restLength + 1;
                        }
                        else if (highByteFlag == 0)
                        {
                            int restBytes = (length - head.Length) * 2;
                            int headChars = head.Length - 3;
                            buffer.tfh(start, 0, size + headChars);
                            byte[] widened = new byte[headChars * 2 + 3];
                            Buffer.BlockCopy(head, 0, widened, 0, 2);
                            widened[2] = 1;
                            for (int j = 0; j < headChars; j++)
                            {
                                widened[3 + j * 2] = head[3 + j];
                            }

                            head = widened;
                            Buffer.BlockCopy(head, 0, buffer.data, start + position, head.Length);
                            Buffer.BlockCopy(RecordData, 1, buffer.data, start + position + head.Length, restBytes);
                            offset = restBytes + 1;
                        }
                        else
                        {
                            // A two-byte head followed by a single-byte tail is kept as two-byte
                            // text. Each tail byte goes into the low byte of a two-byte slot. With
                            // 10 characters and 8 head bytes after the header, 6 remain and offset
                            // becomes 7.
                            Buffer.BlockCopy(head, 0, buffer.data, start + position, head.Length);
                            int restChars = totalChars - (head.Length - 3) / 2;
                            for (int k = 0; k < restChars; k++)
                            {
                                buffer.data[start + position + head.Length + k * 2] = RecordData[1 + k];
                            }

                            offset = restChars + 1;
                        }
                    }
                    else
                    {
                        Array.Copy(RecordData, offset, buffer.data, start + position, length);
                        offset += length;
                    }

                    break;
                }
        }

        return offset;
    }

    /// <summary>
    /// The Int32 at offset 16 is applied only when it is 65 or less. A 40-byte record also carries
    /// a colour at offset 24. A null entry sends both values to CurrentSheet, and a non-null one
    /// sends them to the entry.
    /// </summary>
    private void ReadSheetInfo(BinaryStreamReader reader, AutoFilterEntry entry)
    {
        ReadRecordData(reader, 20);
        if (entry == null)
        {
            int value = BitConverter.ToInt32(RecordData, 16);
            if (value <= 65)
            {
                CurrentSheet.cizs(value);
            }

            if (RecordLength == 40)
            {
                CurrentSheet.ciza = ReadColor(RecordData, 24);
            }

            return;
        }

        int entryValue = BitConverter.ToInt32(RecordData, 16);
        if (entryValue <= 65)
        {
            entry.avgx(entryValue);
        }

        if (RecordLength == 40)
        {
            entry.avgk = ReadColor(RecordData, 24);
        }
    }

    /// <summary>
    /// The record is skipped unless the Style load filter is on. Each 4-byte entry from offset 2
    /// gives red, green and blue bytes, packed as 0xRRGGBB, and the fourth byte is ignored.
    /// </summary>
    private void ReadCustomPalette(BinaryStreamReader reader)
    {
        if ((this.LoadFilter & LoadDataFilterOptions.Style) == 0)
        {
            this.SkipRecord(reader);
            return;
        }
        this.ReadRecordData(reader, 2);
        ushort colorCount = BitConverter.ToUInt16(this.RecordData, 0);
        for (int i = 0; i < (int)colorCount; i++)
        {
            // Entry i goes to palette slot i + 8, so the first 8 slots keep their values. Reading
            // stops at the end of the palette array or of the record data.
            if (i + 8 >= this.Worksheets.cjes().bull.Length)
            {
                break;
            }
            int position = 4 * i + 2;
            if (position + 2 >= this.RecordData.Length)
            {
                break;
            }
            int color = ((int)this.RecordData[position] << 16 | (int)this.RecordData[position + 1] << 8 | (int)this.RecordData[position + 2]);
            this.Worksheets.cjes().bull[i + 8] = color;
        }
    }

    /// <summary>
    /// The first UInt16 always sets LanguageCode. The second sets the region only while Region is
    /// still Default.
    /// </summary>
    private void ReadLanguageSettings(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 2);
        this.workbook.Settings.LanguageCode = this.ToCountryCode((int)BitConverter.ToUInt16(this.RecordData, 0));
        if (this.workbook.Settings.Region == CountryCode.Default)
        {
            this.workbook.Settings.ciwy().xoq(this.ToCountryCode((int)BitConverter.ToUInt16(this.RecordData, 2)));
        }
    }

    /// <summary>
    /// Maps a numeric code to a CountryCode, for example 44 to UnitedKingdom. Any unlisted code
    /// gives Default.
    /// </summary>
    private CountryCode ToCountryCode(int code)
    {
        switch (code)
        {
            case 1:
                return CountryCode.USA;
            case 2:
                return CountryCode.Canada;
            case 3:
                return CountryCode.LatinAmeric;
            case 7:
                return CountryCode.Russia;
            case 20:
                return CountryCode.Egypt;
            case 30:
                return CountryCode.Greece;
            case 31:
                return CountryCode.Netherlands;
            case 32:
                return CountryCode.Belgium;
            case 33:
                return CountryCode.France;
            case 34:
                return CountryCode.Spain;
            case 36:
                return CountryCode.Hungary;
            case 39:
                return CountryCode.Italy;
            case 41:
                return CountryCode.Switzerland;
            case 43:
                return CountryCode.Austria;
            case 44:
                return CountryCode.UnitedKingdom;
            case 45:
                return CountryCode.Denmark;
            case 46:
                return CountryCode.Sweden;
            case 47:
                return CountryCode.Norway;
            case 48:
                return CountryCode.Poland;
            case 49:
                return CountryCode.Germany;
            case 52:
                return CountryCode.Mexico;
            case 55:
                return CountryCode.Brazil;
            case 61:
                return CountryCode.Australia;
            case 64:
                return CountryCode.NewZealand;
            case 66:
                return CountryCode.Thailand;
            case 81:
                return CountryCode.Japan;
            case 82:
                return CountryCode.SouthKorea;
            case 84:
                return CountryCode.VietNam;
            case 86:
                return CountryCode.China;
            case 90:
                return CountryCode.Turkey;
            case 91:
                return CountryCode.India;
            case 213:
                return CountryCode.Algeria;
            case 216:
                return CountryCode.Morocco;
            case 218:
                return CountryCode.Libya;
            case 351:
                return CountryCode.Portugal;
            case 354:
                return CountryCode.Iceland;
            case 358:
                return CountryCode.Finland;
            case 420:
                return CountryCode.Czech;
            case 886:
                return CountryCode.Taiwan;
            case 961:
                return CountryCode.Lebanon;
            case 962:
                return CountryCode.Jordan;
            case 963:
                return CountryCode.Syria;
            case 964:
                return CountryCode.Iraq;
            case 965:
                return CountryCode.Kuwait;
            case 966:
                return CountryCode.Saudi;
            case 971:
                return CountryCode.UnitedArabEmirates;
            case 972:
                return CountryCode.Israel;
            case 974:
                return CountryCode.Qatar;
            case 981:
                return CountryCode.Iran;
            default:
                return CountryCode.Default;
        }
    }

    /// <summary>
    /// A font id above 4 is one more than its list position, matching the ids AddFontRecord
    /// assigns, so id 6 means position 5. Ids past the end of the list fall back to font 0. The
    /// adjusted index is returned.
    /// </summary>
    internal int ApplyFontById(Style style, int fontIndex)
    {
        if (fontIndex > 4)
        {
            fontIndex--;
        }
        if (fontIndex >= this.Worksheets.cjfg().Count)
        {
            fontIndex = 0;
        }
        style.Font.cetl(this.Worksheets.cjfg()[fontIndex], null);
        return fontIndex;
    }

    /// <summary>
    /// Every holder whose brhn equals formatIndex copies its format string into chyl. The loop does
    /// not stop, so the last match wins. Bit 128 of chym is set only for a non-empty string that
    /// StyleTransfer supports, and chys is called even when nothing matched.
    /// </summary>
    internal void ApplyNamedStyle(Style style, int formatIndex)
    {
        for (int i = 0; i < (int)this.Worksheets.cjfh().Count; i++)
        {
            ByteRecordHolder holder = (ByteRecordHolder)this.Worksheets.cjfh()[i];
            if (holder.brhn() == formatIndex)
            {
                if (holder.brhm() == null || holder.brhm() == "")
                {
                    style.chyl = "";
                    style.chym &= ~128;
                }
                else
                {
                    style.chyl = holder.brhm();
                    if (StyleTransfer.IsFormatSupported(style.chyv(), style.chyl))
                    {
                        style.chym |= 128;
                    }
                    else
                    {
                        style.chym &= -129;
                    }
                }
            }
        }
        style.chys(formatIndex);
    }

    /// <summary>
    /// Byte layout: 0-1 font id, 2-3 number format, then flag byte 4, byte 5, and alignment byte 6.
    /// The return value is the font index after ApplyFontById adjusted it.
    /// </summary>
    internal int ReadCellFormat(Style style, byte[] data)
    {
        int fontIndex = (int)BitConverter.ToUInt16(data, 0);
        fontIndex = this.ApplyFontById(style, fontIndex);
        ushort formatIndex = BitConverter.ToUInt16(data, 2);
        this.ApplyNamedStyle(style, (int)formatIndex);
        style.IsLocked = ((data[4] & 1) != 0);
        style.IsFormulaHidden = ((data[4] & 2) != 0);
        if ((data[4] & 8) != 0)
        {
            style.chza(true);
        }

        // Bit 2 of byte 4 clear is passed as true to chyq. When chyx then reports false, chyb is
        // 4095. Otherwise a high nibble of all ones with byte 5 at 255 gives 0.
        style.chyq((data[4] & 4) == 0);
        if (!style.chyx())
        {
            style.chyb = 4095;
        }
        else if (data[5] == 255 && (data[4] & 240) == 240)
        {
            style.chyb = 0;
        }
        else
        {
            // Builds a 12-bit value from the high nibble of byte 4 and all of byte 5. With byte 4
            // 0x34 and byte 5 0x02, the result is 3 + 32 = 35.
            style.chyb = (int)((data[4] & 240) >> 4) + ((int)data[5] << 4);
        }
        // Byte 6 holds horizontal alignment in bits 0-2, wrap in bit 3 and vertical alignment in
        // bits 4-6. chyk packs horizontal into bits 0-2 and vertical into bits 3-5. Bit 7 together
        // with horizontal value 7 marks justify-distributed.
        int flags = (int)(data[6] & 7);
        // AlignmentPending starts false for each format and is raised by a non-General horizontal
        // value, a non-Bottom vertical value or wrapping. ApplyBorderFlags reads it afterwards.
        this.AlignmentPending = false;
        style.chyk = 0;
        style.chyk |= (byte)flags;
        if (flags == 7 && (data[6] & 128) != 0)
        {
            style.IsJustifyDistributed = true;
        }
        if (style.HorizontalAlignment != TextAlignmentType.General)
        {
            style.chyq(StyleModifyFlag.HorizontalAlignment);
            this.AlignmentPending = true;
        }
        flags = ((int)(data[6] & 112) >> 4);
        style.chyk |= (byte)(flags << 3);
        if (style.VerticalAlignment != TextAlignmentType.Bottom)
        {
            style.chyq(StyleModifyFlag.VerticalAlignment);
            this.AlignmentPending = true;
        }

        flags = ((int)data[6] & 8);
        if (flags != 0)
        {
            style.IsTextWrapped = true;
            this.AlignmentPending = true;
        }
        else
        {
            style.IsTextWrapped = false;
        }
        return fontIndex;
    }

    /// <summary>
    /// When chxz is 0, both colours become automatic and nothing is flagged. Otherwise the low 7
    /// bits give the foreground index and the next 7 bits the background index, and 64 or more
    /// means automatic. For colors 0x2088, the foreground is 8 and the background (0x2088 &gt;&gt;
    /// 7) &amp; 0x7F = 65 is automatic.
    /// </summary>
    internal void ApplyColorPattern(Style style, int colors)
    {
        if (style.chxz == 0)
        {
            style.chxw.SetAutomatic(true);
            style.chxv.SetAutomatic(true);
            return;
        }
        style.chyq(StyleModifyFlag.Pattern);
        int colorIndex = colors & 0x7F;
        if (colorIndex < 0 || colorIndex >= 64)
        {
            style.chxw.SetAutomatic(true);
        }
        else
        {
            style.chxw.SetColor(ColorType.IndexedColor, colorIndex);
            style.chyq(StyleModifyFlag.ForegroundColor);
        }
        colorIndex = ((colors >> 7) & 0x7F);
        if (colorIndex < 0 || colorIndex >= 64)
        {
            style.chxv.SetAutomatic(true);
            return;
        }
        style.chxv.SetColor(ColorType.IndexedColor, colorIndex);
        style.chyq(StyleModifyFlag.BackgroundColor);
    }

    /// <summary>
    /// Keeps the top six bits of the flag byte in chyc, inverted when chyx reports false.
    /// </summary>
    internal void ApplyBorderFlags(Style style, byte[] data, int offset)
    {
        if (style.chyx())
        {
            style.chyc = (byte)(data[offset] & 0xFC);
            // Marks alignment as applied only when ReadCellFormat left AlignmentPending set,
            // unless the style at index chyb in cjfi already has alignment applied.
            if (!style.IsAlignmentApplied && this.AlignmentPending)
            {
                if (style.chyb > 0 && style.chyb < style.chyv().cjfi().yao())
                {
                    if (style.chyv().cjfi().yan(style.chyb).IsAlignmentApplied)
                    {
                        return;
                    }
                }
                style.IsAlignmentApplied = true;
            }
        }
        else
        {
            style.chyc = (byte)(~data[offset] & 0xFC);
        }
    }

    /// <summary>
    /// Line styles 1 through 13 map to border types. Any other value, 0 included, calls chyu
    /// instead.
    /// </summary>
    internal void ApplyBorderStyle(Style style, int lineStyle, BorderType borderType)
    {
        switch (lineStyle)
        {
            case 1:
                style.Borders[borderType].cbid(CellBorderType.Thin);
                break;
            case 2:
                style.Borders[borderType].cbid(CellBorderType.Medium);
                break;
            case 3:
                style.Borders[borderType].cbid(CellBorderType.Dashed);
                break;
            case 4:
                style.Borders[borderType].cbid(CellBorderType.Dotted);
                break;
            case 5:
                style.Borders[borderType].cbid(CellBorderType.Thick);
                break;
            case 6:
                style.Borders[borderType].cbid(CellBorderType.Double);
                break;
            case 7:
                style.Borders[borderType].cbid(CellBorderType.Hair);
                break;
            case 8:
                style.Borders[borderType].cbid(CellBorderType.MediumDashed);
                break;
            case 9:
                style.Borders[borderType].cbid(CellBorderType.DashDot);
                break;
            case 10:
                style.Borders[borderType].cbid(CellBorderType.MediumDashDot);
                break;
            case 11:
                style.Borders[borderType].cbid(CellBorderType.DashDotDot);
                break;
            case 12:
                style.Borders[borderType].cbid(CellBorderType.MediumDashDotDot);
                break;
            case 13:
                style.Borders[borderType].cbid(CellBorderType.SlantedDashDot);
                break;
            default:
                style.chyu();
                break;
        }
    }

    /// <summary>
    /// In the first UInt16, bit 15 marks a built-in style and the low 12 bits give the style index,
    /// so 0x8010 is built-in style index 16. A built-in name comes from EnumText using bytes 2 and
    /// 3, and any other name is read from the record.
    /// </summary>
    private void ReadStyleName(byte[] data)
    {
        int styleIndex = BitConverter.ToUInt16(data, 0);
        int builtinFlag = styleIndex & 0x8000;
        styleIndex &= 0xFFF;
        string text = string.Empty;
        int builtinId = -1;
        if (builtinFlag == 0)
        {
            text = this.ReadStringFromBytes(data);
        }
        else
        {
            builtinId = data[2];
            text = EnumText.awfp(builtinId, data[3]);
        }
        // Empty names and indexes beyond the cjfi list are ignored. The built-in id is kept in
        // chxy only for built-in styles.
        if (string.IsNullOrEmpty(text) || styleIndex >= this.Worksheets.cjfi().yao())
        {
            return;
        }
        Style style = this.Worksheets.cjfi().yan(styleIndex);
        style.chyq(text);
        if (builtinId != -1)
        {
            style.chxy = builtinId;
        }
    }

    /// <summary>
    /// Takes a run of consecutive records with id 659, keeping each record's bytes only when
    /// KeepRecords is set, and puts back the first id that ends the run.
    /// </summary>
    private void ReadDeferredStyleRecords(BinaryStreamReader reader)
    {
        if (this.KeepRecords && this.DeferredStyleRecords == null)
        {
            this.DeferredStyleRecords = new ArrayList();
        }
        do
        {
            if (this.KeepRecords)
            {
                this.ReadRecordData(reader, 2);
                this.DeferredStyleRecords.Add(this.RecordData);
            }
            else
            {
                this.SkipRecord(reader);
            }
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
        }
        while (this.CurrentRecordId == 659);
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// With the PivotTable or Table filter, the header gives two UTF-16 name lengths in characters
    /// at offsets 16 and 18. The names follow from offset 20. When they would pass bwxq(), the
    /// method returns without reading the style records.
    /// </summary>
    private void ReadTableStyles(BinaryStreamReader reader)
    {
        if ((this.LoadFilter & LoadDataFilterOptions.PivotTable) != 0 || (this.LoadFilter & LoadDataFilterOptions.Table) != 0)
        {
            this.ReadRecordData(reader, 20);
            Aspose.Cells.Tables.TableStyleCollection tableStyles = this.Worksheets.TableStyles;
            int tableNameLength = (int)BitConverter.ToUInt16(this.RecordData, 16);
            int pivotNameLength = (int)BitConverter.ToUInt16(this.RecordData, 18);
            int offset = 20;
            if ((tableNameLength + pivotNameLength) * 2 + offset > this.bwxq())
            {
                return;
            }
            tableStyles.DefaultTableStyleName = Encoding.Unicode.GetString(this.RecordData, offset, tableNameLength * 2);
            if (tableStyles.DefaultTableStyleName != null)
            {
                offset += tableNameLength * 2;
            }
            tableStyles.DefaultPivotStyleName = Encoding.Unicode.GetString(this.RecordData, offset, pivotNameLength * 2);
            // Each following record with id 2191 defines one table style.
            while (true)
            {
                this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
                if (this.CurrentRecordId != 2191)
                {
                    break;
                }
                this.ReadTableStyle(reader);
            }
            reader.SeekRelative(-2);
            return;
        }
        // With both filters off, this record and any following records with id 2191 are skipped,
        // and the first other id is put back.
        this.SkipRecord(reader);
        this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
        if (this.CurrentRecordId == 2191)
        {
            this.SkipRecord(reader);
            while (true)
            {
                this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
                if (this.CurrentRecordId != 2191)
                {
                    break;
                }
                this.SkipRecord(reader);
            }
            reader.SeekRelative(-2);
            return;
        }
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Looks up the style by the UTF-16 name at offset 20 through cigq. Bits 1 and 2 of byte 12 are
    /// passed to cigk and cigl. The style gets a new element collection before the records with id
    /// 2192 that follow are read into it.
    /// </summary>
    private void ReadTableStyle(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 20);
        Aspose.Cells.Tables.TableStyle tableStyle = null;
        int nameLength = (int)BitConverter.ToUInt16(this.RecordData, 18);
        string name = Encoding.Unicode.GetString(this.RecordData, 20, nameLength * 2);
        int index = this.Worksheets.TableStyles.cigq(name);
        tableStyle = this.Worksheets.TableStyles[index];
        tableStyle.cigk((this.RecordData[12] & 2) != 0);
        tableStyle.cigl((this.RecordData[12] & 4) != 0);
        Aspose.Cells.Tables.TableStyleElementCollection tableStyleElementCollection = new Aspose.Cells.Tables.TableStyleElementCollection(tableStyle);
        tableStyle.cigk(tableStyleElementCollection);
        while (true)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId != 2192)
            {
                break;
            }
            this.ReadTableStyleElement(tableStyle, reader);
        }
        reader.SeekRelative(-2);
    }

    private void ReadTableStyleElement(Aspose.Cells.Tables.TableStyle tableStyle, BinaryStreamReader reader)
    {
        // Element code, size and format index are Int32 values at offsets 12, 16 and 20.
        this.ReadRecordData(reader, 24);
        int elementCode = BitConverter.ToInt32(this.RecordData, 12);
        int size = BitConverter.ToInt32(this.RecordData, 16);
        int formatIndex = BitConverter.ToInt32(this.RecordData, 20);
        // Any exception while converting or adding drops only this element, and the caller goes on
        // reading the next record.
        try
        {
            Aspose.Cells.Tables.TableStyleElementType type = FormatCodeConverter.TableStyleElementFromCode(elementCode);
            // When cigl reports true, LastColumn and TotalRow are stored as GrandTotalColumn and
            // GrandTotalRow.
            if (tableStyle.cigl())
            {
                if (type == Aspose.Cells.Tables.TableStyleElementType.LastColumn)
                {
                    type = Aspose.Cells.Tables.TableStyleElementType.GrandTotalColumn;
                }
                else if (type == Aspose.Cells.Tables.TableStyleElementType.TotalRow)
                {
                    type = Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow;
                }
            }
            Aspose.Cells.Tables.TableStyleElement tableStyleElement = new Aspose.Cells.Tables.TableStyleElement(tableStyle.TableStyleElements, type);
            tableStyleElement.Size = size;
            tableStyleElement.cigx = formatIndex;
            tableStyle.TableStyleElements.cihf(tableStyleElement);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Like ReadDeferredStyleRecords, but the run continues while ids are 49 or 561, and each kept
    /// record has at least 6 bytes.
    /// </summary>
    private void ReadDeferredFormatRecords(BinaryStreamReader reader)
    {
        if (this.KeepRecords && this.DeferredFormatRecords == null)
        {
            this.DeferredFormatRecords = new ArrayList();
        }
        do
        {
            if (this.KeepRecords)
            {
                this.ReadRecordData(reader, 6);
                this.DeferredFormatRecords.Add(this.RecordData);
            }
            else
            {
                this.SkipRecord(reader);
            }
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
        }
        while (this.CurrentRecordId == 49 || this.CurrentRecordId == 561);
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Byte layout: 0-1 height (0 keeps the current value), byte 2 style flags, 4-5 colour index,
    /// 6-7 a value passed to cfeq, byte 8 script, byte 10 underline, bytes 11 and 12, and the name
    /// from offset 14.
    /// </summary>
    internal virtual void ReadFontRecord(Aspose.Cells.Font font, byte[] data)
    {
        ushort height = BitConverter.ToUInt16(data, 0);
        if (height > 0)
        {
            font.cfec = height;
        }
        font.cfeq(StyleModifyFlag.FontSize);
        // Bit 0 gives weight 700 or 400, bit 1 italic and bit 3 strikeout.
        int flag = data[2] & 1;
        if (flag == 1)
        {
            font.cfee = 700;
        }
        else
        {
            font.cfee = 400;
        }
        flag = data[2] & 2;
        font.IsItalic = (flag != 0);
        flag = data[2] & 8;
        font.IsStrikeout = (flag != 0);
        int colorIndex = (int)BitConverter.ToUInt16(data, 4);
        CellColor2 color = font.cetw();
        // Colour indexes 0-63 are palette indexes, and anything higher is automatic.
        if (colorIndex < 64 && colorIndex >= 0)
        {
            color.SetColor(ColorType.IndexedColor, colorIndex);
        }
        else
        {
            color.SetAutomatic(true);
        }

        font.cetl(color);
        font.cfeq((int)BitConverter.ToUInt16(data, 6));
        byte value = data[8];
        // Script value 1 sets superscript and 2 sets subscript. Other values leave both as they
        // were.
        switch (value)
        {
            case 1:
                font.IsSuperscript = true;
                break;
            case 2:
                font.IsSubscript = true;
                break;
        }

        value = data[10];
        switch (value)
        {
            case 1:
                font.Underline = FontUnderlineType.Single;
                break;
            case 2:
                font.Underline = FontUnderlineType.Double;
                break;
            case 33:
                font.Underline = FontUnderlineType.Accounting;
                break;
            case 34:
                font.Underline = FontUnderlineType.DoubleAccounting;
                break;
            default:
                font.Underline = FontUnderlineType.None;
                break;
        }

        this.ReadOffsets[0] = 14;
        font.cfeq(this.ReadPrefixedString(data, this.ReadOffsets));
        font.cfel(data[11]);
        font.Charset = data[12];
        this.OnZoomChanged(font.Charset, true);
        string fontName = font.cfeg;
        // Names equal to two fixed table strings force weight 700, and a third forces italic, even
        // when the flag bits said otherwise.
        if (fontName == StringTable.xjd(-301075328) || fontName == StringTable.xjd(-301075218))
        {
            font.cfee = 700;
        }
        else if (fontName == StringTable.xjd(-301075240))
        {
            font.IsItalic = true;
        }
    }

    /// <summary>
    /// Once the list holds more than 3 fonts, each new font gets the id Count + 1, so positions 0-3
    /// have ids 0-3 and position 4 has id 5. ApplyFontById reverses this mapping.
    /// </summary>
    private void AddFontRecord(byte[] data)
    {
        Aspose.Cells.Font font = new Aspose.Cells.Font(this.Worksheets, null, false);
        this.ReadFontRecord(font, data);
        if (this.Worksheets.cjfg().Count > 3)
        {
            font.cfet(this.Worksheets.cjfg().Count + 1);
        }
        else
        {
            font.cfet(this.Worksheets.cjfg().Count);
        }
        this.Worksheets.cjfg().ajdv(font);
    }
}
