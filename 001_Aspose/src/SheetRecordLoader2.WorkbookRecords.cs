/*
 * Reads the workbook-level part of a binary record stream. ReadWorkbookRecords checks the opening
 * record, then reads one two-byte record id at a time and hands it to a per-record reader. Ids
 * with no case are skipped by their two-byte length, and the loop runs until id 10 or the end of
 * the stream. The helpers share loader state: CurrentRecordId, RecordLength and RecordData hold
 * the latest record, so a reader must be called just after its id is read. Block readers read
 * ahead one id and rewind two bytes when it is not theirs, so the main loop dispatches it.
 * Connection fields are decoded through DrawingContext, which is created over the same stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;

partial class SheetRecordLoader2 : BaseRecordReader
{
    /// <summary>
    /// Scans forward record by record for targetId. It returns true with the stream just past that
    /// id, before its length field, so the caller reads the length next. If stopId comes first, it
    /// rewinds the two id bytes and returns false, leaving that record for the caller. Any other
    /// record is skipped by its length. There is no end-of-stream check, so it relies on one of the
    /// two ids being present.
    /// </summary>
    bool SeekRecord(ushort targetId, ushort stopId, BinaryStreamReader reader)
    {
        while (true)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId == targetId)
            {
                return true;
            }
            if (this.CurrentRecordId == stopId)
            {
                reader.SeekRelative(-2);
                return false;
            }
            this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
            reader.SeekRelative((int)this.RecordLength);
        }
    }

    /// <summary>
    /// Handles a run of consecutive records with ids 30 or 1054, entered with the first id already
    /// read. Each call creates a new RowFormatTable, so the table only holds entries from the
    /// latest run.
    /// </summary>
    void ReadRecordBlock(BinaryStreamReader reader)
    {
        this.RowFormatTable = new Hashtable();
        do
        {
            if (this.KeepRecords)
            {
                // The whole record is kept in the worksheets' format record list. When it is
                // longer than two bytes, it is also indexed by its leading ushort.
                ByteRecordHolder record = this.ReadPageSetupRecord(reader);
                this.Worksheets.GetFormatRecords().Add(record);
                if (this.RecordLength > 2)
                {
                    // The first two bytes of the record body are the format index. For example,
                    // bytes 0xA4 0x00 give index 164, which becomes the table key and may raise
                    // the stored maximum index.
                    int formatIndex = BitConverter.ToUInt16(this.RecordData, 0);
                    this.RowFormatTable[formatIndex] = record;
                    if (formatIndex > this.Worksheets.GetMaxFormatIndex())
                    {
                        this.Worksheets.SetMaxFormatIndex((ushort)formatIndex);
                    }
                }
            }
            else
            {
                this.SkipRecord(reader);
            }
            // Reads ahead one id. If it is not 30 or 1054, the rewind below hands it back to the
            // caller's loop.
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
        } while (this.CurrentRecordId == 1054 || this.CurrentRecordId == 30);
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Consumes the length field and the body of the current record, leaving the stream at the next
    /// id. RecordLength is updated but RecordData is not.
    /// </summary>
    internal void SkipRecord(BinaryStreamReader reader)
    {
        this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
        reader.SeekRelative((int)this.RecordLength);
    }

    /// <summary>
    /// Like SkipRecord, but first rejects a record whose declared length is below minLength with an
    /// InvalidData exception. It returns the length without keeping the bytes.
    /// </summary>
    internal int ReadMinSizedRecord(BinaryStreamReader reader, int minLength)
    {
        this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
        if (this.RecordLength < minLength)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "Record size not correct.");
        }
        reader.SeekRelative((int)this.RecordLength);
        return this.RecordLength;
    }

    /// <summary>
    /// Reads the current record's body into a fresh RecordData array and returns its length. A
    /// length below minLength throws InvalidData. A zero length leaves RecordData null, so callers
    /// that pass minLength 0 must check RecordLength or null before indexing.
    /// </summary>
    internal int ReadRecordData(BinaryStreamReader reader, int minLength)
    {
        this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
        if (this.RecordLength < minLength)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "Record size not correct.");
        }
        if (this.RecordLength != 0)
        {
            this.RecordData = new byte[(int)this.RecordLength];
            reader.ReadBytes(this.RecordData);
        }
        else
        {
            this.RecordData = null;
        }
        return this.RecordLength;
    }

    /// <summary>
    /// Gathers a run of records with ids 67, 224, 579 or 1091 into PendingStyleRecords, entered
    /// with the first id already read. The list is created only once and kept across calls, so runs
    /// split by other records append to the same list. When KeepRecords is off, the records are
    /// only skipped.
    /// </summary>
    void ReadStyleRecords(BinaryStreamReader reader)
    {
        if (this.KeepRecords && this.PendingStyleRecords == null)
        {
            this.PendingStyleRecords = new ArrayList();
        }
        while (true)
        {
            if (this.KeepRecords)
            {
                // Each kept record must be at least 6 bytes long. Its byte array is stored as
                // read, to be applied later.
                this.ReadRecordData(reader, 6);
                this.PendingStyleRecords.Add(this.RecordData);
            }
            else
            {
                this.SkipRecord(reader);
            }
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            ushort recordId = this.CurrentRecordId;
            // Ids 67 and 224 (at or below 224) and 579 and 1091 (above it) continue the run. Any
            // other id ends it, and the rewind then gives that id back to ReadWorkbookRecords.
            if (recordId <= 224u)
            {
                if (recordId == 67)
                {
                    continue;
                }
                if (recordId == 224)
                {
                    continue;
                }
                break;
            }
            if (recordId != 579 && recordId != 1091)
            {
                break;
            }
        }
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Applies a sheet record whose body is already in RecordData. Bytes 0-3 hold an int pushed
    /// onto BitFlagStack, byte 4 the visibility, byte 5 the sheet type, and the name string starts
    /// at offset 6.
    /// </summary>
    void ReadBoundSheet(BinaryStreamReader reader)
    {
        try
        {
            this.ReadOffsets[0] = 6;
            string sheetName = this.ReadPrefixedString(this.RecordData, this.ReadOffsets);
            // Names of 32 characters or more are cut to their first 31 characters before the sheet
            // is added.
            if (sheetName.Length >= 32)
            {
                sheetName = sheetName.Substring(0, 31);
            }
            int sheetIndex = this.Worksheets.AddSheet(sheetName);
            int index;
            // BitFlagStack is meant to hold one entry per sheet, in sheet order. If sheets were
            // added with no entry, the gap is padded with -1 so the value added below lines up
            // with sheetIndex. For example, with 2 entries and sheetIndex 4, entries 2 and 3 get
            // -1 and the new value lands at index 4.
            if (sheetIndex > this.BitFlagStack.GetCount())
            {
                ExceptionFormatter.LogMessage("Error: sheet not matched supporting book record.");
                for (index = this.BitFlagStack.GetCount(); index < sheetIndex; index++)
                {
                    this.BitFlagStack.Add(-1);
                }
            }
            Aspose.Cells.Worksheet sheet = this.Worksheets[sheetIndex];
            // ColumnIndexes comes from record 317 in ReadWorkbookRecords. When it covers this
            // sheet, its entry becomes the tab id, and MaxTabId takes the largest value found
            // there.
            if (this.ColumnIndexes != null && sheetIndex < this.ColumnIndexes.Length)
            {
                sheet.SheetTabId = this.ColumnIndexes[sheetIndex];
                this.Worksheets.MaxTabId = this.ActiveLevel;
            }
            this.BitFlagStack.Add(BitConverter.ToInt32(this.RecordData, 0));
            sheet.SetVisibilityByte(this.RecordData[4]);
            // Type byte 0 is a worksheet, 1 a BIFF4 macro sheet, 2 a chart and 6 a VB sheet. Every
            // other value maps to Other.
            switch (this.RecordData[5])
            {
                case 0:
                    sheet.Type = Aspose.Cells.SheetType.Worksheet;
                    break;
                case 1:
                    sheet.Type = Aspose.Cells.SheetType.BIFF4Macro;
                    break;
                case 2:
                    sheet.Type = Aspose.Cells.SheetType.Chart;
                    break;
                case 6:
                    sheet.Type = Aspose.Cells.SheetType.VB;
                    break;
                default:
                    sheet.Type = Aspose.Cells.SheetType.Other;
                    break;
            }
        }
        catch
        {
            // Any failure above, such as a record too short for the offsets read, is turned into
            // one InvalidData exception.
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "Invalid data in boundsheet.");
        }
    }

    [BoolFlagAttribute(true)]
    void ReadSharedStrings(BinaryStreamReader reader)
    {
        // When shared strings are loaded, the first record (at least 8 bytes) and every directly
        // following record with id 60 are gathered as separate byte arrays. They are then parsed
        // together by SharedStringTable3, so a string split across records can be joined.
        if (this.LoadSharedStrings)
        {
            ArrayList records = new ArrayList();
            this.ReadRecordData(reader, 8);
            records.Add(this.RecordData);
            while (true)
            {
                this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
                if (this.CurrentRecordId != 60)
                {
                    break;
                }
                this.ReadRecordData(reader, 0);
                records.Add(this.RecordData);
            }
            // The id that ended the run is handed back to the main loop.
            reader.SeekRelative(-2);
            SharedStringTable3 table = new SharedStringTable3(records, this.Worksheets);
            table.Parse();
            return;
        }
        // When shared strings are not loaded, the same records are consumed and dropped, so the
        // stream still ends up at the next unrelated record.
        this.SkipRecord(reader);
        while (true)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId != 60)
            {
                break;
            }
            this.SkipRecord(reader);
        }
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Skips every record until id 10. It then steps over only that record's two-byte length field,
    /// leaving the stream just after it.
    /// </summary>
    void SkipToEof(BinaryStreamReader reader)
    {
        while (true)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId == 10)
            {
                break;
            }
            this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
            reader.SeekRelative((int)this.RecordLength);
        }
        reader.SeekRelative(2);
    }

    /// <summary>
    /// Parses workbook-global records from the current position. It returns true when record 10 is
    /// reached and the workbook has been finished. It returns false if the stream ends first or if
    /// reading the file password record returns false.
    /// </summary>
    [BoolFlagAttribute(true)]
    internal bool ReadWorkbookRecords(BinaryStreamReader reader)
    {
        this.ValidateBof(reader);
        // DrawingContext reads from the same underlying stream. It is created once and reused by
        // later calls.
        if (this.DrawingContext == null)
        {
            this.DrawingContext = new BiffReader(reader.stream, this.workbook);
        }
        while (true)
        {
            // Returning false here means the data ran out before record 10 was seen.
            if (reader.endOfStream)
            {
                return false;
            }
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            ushort recordId = this.CurrentRecordId;
            int tabIndex;
            int sheetIndex;
            ushort passwordHash;
            int calcId;
            switch (recordId)
            {
                case 23:
                    this.ReadColumnInfo2(reader);
                    continue;
                case 24:
                    this.ReadDefinedNamesBlock(reader);
                    continue;
                case 2196:
                    this.ReadDefinedNameComment(reader);
                    continue;
                case 49:
                case 561:
                    this.ReadDeferredFormatRecords(reader);
                    continue;
                case 61:
                    this.ReadWindowSettings(reader);
                    continue;
                case 133:
                    this.ReadNoteRecords(reader);
                    continue;
                case 140:
                    this.ReadLanguageSettings(reader);
                    continue;
                case 146:
                    this.ReadCustomPalette(reader);
                    continue;
                case 211:
                        // The body is skipped whether or not it has any bytes. The VBA flag is set
                        // only when the load filter asks for VBA.
                        this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
                        if (this.RecordLength != 0)
                        {
                            reader.SeekRelative((int)this.RecordLength);
                        }
                        if ((this.LoadFilter & Aspose.Cells.LoadDataFilterOptions.VBA) == 0)
                        {
                            continue;
                        }
                        this.Worksheets.SetHasVbaProject(true);
                        continue;
                case 445:
                    this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
                    if (this.RecordLength != 0)
                    {
                        reader.SeekRelative((int)this.RecordLength);
                    }
                    this.Worksheets.SetNoMacros(true);
                    continue;
                case 218:
                    // The first two bytes, read as a signed short, go straight to a workbook
                    // setting.
                    this.ReadRecordData(reader, 2);
                    this.workbook.Settings.SetBookBool(BitConverter.ToInt16(this.RecordData, 0));
                    continue;
                case 67:
                case 224:
                case 579:
                case 1091:
                    this.ReadStyleRecords(reader);
                    continue;
                case 2172:
                    this.ValidateStyleCount(reader);
                    continue;
                case 2173:
                    this.ReadStyleRecord(reader);
                    continue;
                case 2189:
                    this.ReadDifferentialFormat(reader);
                    continue;
                case 235:
                    if ((this.LoadFilter & Aspose.Cells.LoadDataFilterOptions.Drawing) != 0)
                    {
                        // With drawings enabled, the record run is read into the drawing group.
                        // Otherwise only this record is skipped.
                        this.ReadCellRowBlocks(reader, this.Worksheets.GetDrawingGroup());
                        continue;
                    }
                    this.SkipRecord(reader);
                    continue;
                case 252:
                    this.ReadSharedStrings(reader);
                    continue;
                case 352:
                    // When both bytes are zero nothing changes. Any other pair, such as 0x01 0x00,
                    // turns on SetUseSelfs.
                    this.ReadRecordData(reader, 2);
                    if (this.RecordData[0] == 0)
                    {
                        if (this.RecordData[1] == 0)
                        {
                            continue;
                        }
                    }
                    this.Worksheets.SetUseSelfs(true);
                    continue;
                case 425:
                    this.ReadBookView(reader);
                    continue;
                case 430:
                    this.ReadSupBookRecord(reader);
                    continue;
                case 442:
                    // The code name string starts at offset 0 of a body of at least 3 bytes.
                    this.ReadRecordData(reader, 3);
                    this.ReadOffsets[0] = 0;
                    this.Worksheets.SetCodeName(this.ReadString(this.RecordData, this.ReadOffsets));
                    continue;
                case 659:
                    this.ReadDeferredStyleRecords(reader);
                    continue;
                case 2190:
                    this.ReadTableStyles(reader);
                    continue;
                case 30:
                case 1054:
                    this.ReadRecordBlock(reader);
                    continue;
                case 10:
                    // The two bytes skipped are this record's length field, so the stream is left
                    // just past it.
                    reader.SeekRelative(2);
                    // If style records were not applied earlier, they are applied now when
                    // deferred format records exist. Otherwise the style collection falls back to
                    // its default styles.
                    if (!this.StylesApplied)
                    {
                        if (this.DeferredFormatRecords != null)
                        {
                            this.ApplyPendingStyles();
                        }
                        else
                        {
                            ((StyleCollection2)this.Worksheets.GetStyles()).InitDefaultStyles();
                        }
                    }
                        // Standard column width factor shared by all sheets: MaxDigitWidth times 8
                        // plus padding is rounded to a multiple of 8, then the padding is removed
                        // and the result divided by the digit width. With integer fields, width 7
                        // and padding 5: (56+5)/8 = 7, (7+1)*8 = 64, 64-5 = 59, and 59/7 gives
                        // about 8.43.
                        double widthFactor = (double)(((this.Worksheets.MaxDigitWidth * 8 + this.Worksheets.CellPadding) / 8 + 1) * 8 - this.Worksheets.CellPadding) / (double)this.Worksheets.MaxDigitWidth;
                        for (sheetIndex = 0; sheetIndex < this.Worksheets.Count; sheetIndex++)
                        {
                            this.Worksheets[sheetIndex].Cells.Columns.StandardWidthFactor = widthFactor;
                        }
                        
                        // The workbook script hook runs only after every sheet has its width
                        // factor, just before parsing reports success.
                        WorkbookInvoker.RunScript(this.workbook);
                    
                        return true;
                case 222:
                        {
                            // The body must be at least 8 bytes. Bytes 0-1 are not used. Bytes 2-3
                            // and 4-5 are the start and end rows, and bytes 6 and 7 the start and
                            // end columns.
                            this.ReadRecordData(reader, 8);
                            int startRow = BitConverter.ToUInt16(this.RecordData, 2);
                            int endRow = BitConverter.ToUInt16(this.RecordData, 4);
                            int startColumn = this.RecordData[6];
                            int endColumn = this.RecordData[7];
                            this.Worksheets.SetOleSize(startRow, endRow, startColumn, endColumn);
                            continue;
                        }
                case 25:
                    // The body may be empty. Windows protection is set only when the first byte is
                    // exactly 1, so a byte of 2 leaves it off.
                    this.ReadRecordData(reader, 0);
                    if (this.RecordLength == 0)
                    {
                        continue;
                    }
                    if (this.RecordData[0] != 1)
                    {
                        continue;
                    }
                    this.Worksheets.GetWorkbookProtection().IsWindowsProtected = true;
                    continue;
                case 18:
                    // Same rule as record 25: an empty body or a first byte other than 1 leaves
                    // structure protection off.
                    this.ReadRecordData(reader, 0);
                    if (this.RecordLength == 0)
                    {
                        continue;
                    }
                    if (this.RecordData[0] != 1)
                    {
                        continue;
                    }
                    this.Worksheets.GetWorkbookProtection().IsStructureProtected = true;
                    continue;
                case 19:
                    this.ReadRecordData(reader, 2);
                    // A hash of zero is treated as no password, so the protection keeps whatever
                    // hash it already had.
                    passwordHash = BitConverter.ToUInt16(this.RecordData, 0);
                    if (passwordHash == 0)
                    {
                        continue;
                    }
                    this.Worksheets.GetWorkbookProtection().SetPasswordHash(passwordHash);
                    continue;
                case 14:
                    this.ReadRecordData(reader, 2);
                    // PrecisionAsDisplayed is turned on only when the first byte is 0. Any nonzero
                    // value leaves the setting unchanged.
                    if (this.RecordData[0] != 0)
                    {
                        continue;
                    }
                    this.workbook.InternalSettings.CalcSettings.PrecisionAsDisplayed = true;
                    continue;
                case 34:
                    // An empty body leaves RecordData null. It is checked before indexing, and
                    // only a nonzero first byte switches to the 1904 date system.
                    this.ReadRecordData(reader, 0);
                    if (this.RecordData == null)
                    {
                        continue;
                    }
                    if (this.RecordData[0] == 0)
                    {
                        continue;
                    }
                    this.workbook.Settings.Date1904 = true;
                    continue;
                case 141:
                    this.ReadRecordData(reader, 2);
                    // Byte 0 values 0, 1 and 2 pick shapes, placeholders or hide. Other values
                    // leave the setting as it was.
                    switch (this.RecordData[0])
                    {
                    case 0:
                        this.workbook.Settings.DisplayDrawingObjects = Aspose.Cells.DisplayDrawingObjects.DisplayShapes;
                        continue;
                    case 1:
                        this.workbook.Settings.DisplayDrawingObjects = Aspose.Cells.DisplayDrawingObjects.Placeholders;
                        continue;
                    case 2:
                        this.workbook.Settings.DisplayDrawingObjects = Aspose.Cells.DisplayDrawingObjects.Hide;
                        continue;
                    default:
                        continue;
                    }
                case 134:
                    // The body is read and then dropped. Nothing from it is kept.
                    this.ReadRecordData(reader, 0);
                    continue;
                case 91:
                    // Byte 0 equal to 1 sets recommend read-only. Bytes 2-3 hold the write
                    // protection password hash and byte 1 is not used.
                    this.ReadRecordData(reader, 4);
                    Aspose.Cells.WriteProtection writeProtection = this.workbook.Settings.WriteProtection;
                    writeProtection.RecommendReadOnly = this.RecordData[0] == 1;
                    writeProtection.SetPasswordHash(BitConverter.ToUInt16(this.RecordData, 2));
                    continue;
                case 47:
                    // A false result from the password reader stops parsing, and the whole call
                    // returns false.
                    if (this.ReadFilePassword(reader))
                    {
                        continue;
                    }
                    return false;
                case 317:
                    // The body is a list of ushorts, so a 6-byte body gives 3 entries. The largest
                    // entry raises ActiveLevel, but only when it exceeds the current value. If any
                    // entry is 0, the list is dropped and ActiveLevel reset to 1, so
                    // ReadBoundSheet keeps the default tab ids. For example, 1, 3, 2 leaves
                    // ActiveLevel at least 3.
                    this.ReadRecordData(reader, 0);
                    if (this.RecordLength <= 0)
                    {
                        continue;
                    }
                    this.ColumnIndexes = new int[this.RecordLength / 2];
                    for (tabIndex = 0; tabIndex < this.ColumnIndexes.Length; tabIndex++)
                    {
                        this.ColumnIndexes[tabIndex] = BitConverter.ToUInt16(this.RecordData, tabIndex * 2);
                        if (this.ColumnIndexes[tabIndex] == 0)
                        {
                            this.ColumnIndexes = null;
                            this.ActiveLevel = 1;
                            break;
                        }
                        if (this.ColumnIndexes[tabIndex] > this.ActiveLevel)
                        {
                            this.ActiveLevel = this.ColumnIndexes[tabIndex];
                        }
                    }
                    continue;
                case 156:
                    this.ReadRecordData(reader, 2);
                    // The first two bytes are kept as a count in the preserved records, to be
                    // written back later.
                    this.Worksheets.GetPreservedRecords().SetFunctionGroupCount(BitConverter.ToUInt16(this.RecordData, 0));
                    continue;
                case 431:
                    this.ReadRecordData(reader, 2);
                    // The body is kept as raw bytes. It is not decoded here.
                    this.Worksheets.GetPreservedRecords().SetProtectionRevision(this.RecordData);
                    continue;
                case 444:
                    this.ReadRecordData(reader, 2);
                    this.Worksheets.GetPreservedRecords().SetProtectionRevisionPassword(this.RecordData);
                    continue;
                case 213:
                    this.ReadPivotCaches(reader);
                    continue;
                case 92:
                case 193:
                case 194:
                case 195:
                case 225:
                case 226:
                    this.ReadCustomRecord(reader);
                    continue;
                case 66:
                    this.ReadZoom(reader);
                    continue;
                case 2147:
                    if ((this.LoadFilter & Aspose.Cells.LoadDataFilterOptions.BookSettings) != 0)
                    {
                        // With book settings enabled, the body must be at least 20 bytes and is
                        // read by the book extension. Otherwise it is skipped.
                        this.ReadRecordData(reader, 20);
                        this.workbook.Settings.GetBookExtension().Read(this.RecordData);
                        continue;
                    }
                    this.SkipRecord(reader);
                    continue;
                case 2198:
                    this.ReadPackedPart(reader);
                    continue;
                case 2148:
                    if ((this.LoadFilter & Aspose.Cells.LoadDataFilterOptions.BookSettings) != 0)
                    {
                        this.ReadRecordData(reader, 0);
                        // Kept as raw bytes in the preserved future records list only when book
                        // settings are loaded.
                        this.Worksheets.GetPreservedRecords().GetFutureRecords().Add(this.RecordData);
                        continue;
                    }
                    this.SkipRecord(reader);
                    continue;
                case 2150:
                    if ((this.LoadFilter & Aspose.Cells.LoadDataFilterOptions.Drawing) != 0)
                    {
                        // Header and footer pictures go through the same block reader as the
                        // drawing group and share the Drawing filter.
                        this.ReadCellRowBlocks(reader, this.Worksheets.GetHeaderFooterPictures());
                        continue;
                    }
                    this.SkipRecord(reader);
                    continue;
                case 2188:
                    // The body must be at least 13 bytes. CheckCompatibility is on only when byte
                    // 12 is zero.
                    this.ReadRecordData(reader, 13);
                    this.workbook.Settings.CheckCompatibility = this.RecordData[12] == 0;
                    continue;
                case 60:
                    // A record with id 60 reaching the main loop on its own has no owner, so it is
                    // skipped.
                    this.SkipRecord(reader);
                    continue;
                case 96:
                    // The presence of this record alone marks the source as a template. Its body
                    // is skipped.
                    this.workbook.SourceFileFormat = Aspose.Cells.FileFormatType.Xlt;
                    this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
                    reader.SeekRelative((int)this.RecordLength);
                    continue;
                case 2166:
                    this.ReadExternalConnection(reader);
                    continue;
                case 449:
                    this.ReadRecordData(reader, 8);
                    // Bytes 4-7 hold a signed int. Only a positive value is stored, as text, in
                    // the calculation id.
                    calcId = BitConverter.ToInt32(this.RecordData, 4);
                    if (calcId <= 0)
                    {
                        continue;
                    }
                    this.workbook.InternalSettings.CalcSettings.CalculationId = NumberFormatter.ToText(calcId);
                    continue;
                case 2180:
                    this.ReadExtendedList(reader);
                    continue;
            }
            // Any id without a case falls through to here and is skipped by its length.
            this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
            reader.SeekRelative((int)this.RecordLength);
        }
    }

    /// <summary>
    /// Checks an XOR-protected file. A two-byte key is at offset and a two-byte hash at offset+2 in
    /// RecordData. With no password set, a fixed built-in password is tried instead. A failed check
    /// throws IncorrectPassword. On success the encryption type is recorded and the summary
    /// properties are handled with a KeyCodec built from the same password.
    /// </summary>
    internal void VerifyPassword(BinaryStreamReader reader, int offset)
    {
        string password = this.workbook.Settings.Password;
        if (this.workbook.Settings.Password == null || this.workbook.Settings.Password == string.Empty)
        {
            password = "VelvetSweatshop";
        }
        ushort key = BitConverter.ToUInt16(this.RecordData, offset);
        ushort hash = BitConverter.ToUInt16(this.RecordData, offset + 2);
        if (!KeyCodec.Verify(password, hash, key))
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IncorrectPassword, "The document is encrypted with password. Please specify correct password to open it.");
        }
        else
        {
            this.workbook.Settings.SetEncryptionType(Aspose.Cells.EncryptionType.XOR);
            this.SaveSummaryProperties(reader.stream, this.ReadState, new KeyCodec(password));
        }
    }

    /// <summary>
    /// Stores a run of records with id 2175 or 2180 through 2186 in the preserved ExtendedRecords
    /// list, entered with the first id already read. Each element is RecordData as filled by
    /// PrependRecordHeader. The list is created on first use and reused after that.
    /// </summary>
    void ReadExtendedList(BinaryStreamReader reader)
    {
        ushort recordId;
        do
        {
            this.PrependRecordHeader(reader, CurrentRecordId);
            if (this.Worksheets.GetPreservedRecords().ExtendedRecords == null)
            {
                this.Worksheets.GetPreservedRecords().ExtendedRecords = new List<byte[]>();
            }
            this.Worksheets.GetPreservedRecords().ExtendedRecords.Add(this.RecordData);
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            recordId = this.CurrentRecordId;
        }
        while (recordId == 2175 || (recordId >= 2180 && recordId <= 2186));
        // The id that ended the run goes back to the main loop.
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Builds one external data connection from the current record through DrawingContext, in a
    /// fixed field order: type and flags, the five-string header, parameters, type-specific data,
    /// command strings and source. The connection is added to the workbook first, so its InternalId
    /// is its one-based position. For example, the third connection read gets 3.
    /// </summary>
    void ReadExternalConnection(BinaryStreamReader reader)
    {
        this.DrawingContext.ReadRecordData();
        // The first four bytes of the body are skipped before the connection type.
        this.DrawingContext.AdvanceOffset(4);
        Aspose.Cells.ExternalConnections.ExternalConnection connection;
        int connectionType=this.DrawingContext.ReadInt16();
        connection = Aspose.Cells.ExternalConnections.ExternalConnectionCollection.CreateConnection(connectionType, this.workbook);
        this.workbook.DataConnections.AddConnection(connection);
        connection.InternalId = this.workbook.DataConnections.Count;
        Aspose.Cells.ExternalConnections.ConnectionParameter parameter;
        // Flag bits: 1 save password, 2 HTML tables and 4 table names present (both web query
        // only), 8 deleted, 16 standalone, 32 only use connection file, 64 background refresh, 128
        // refresh on load, 256 save data. For example, 0x0181 sets save password, refresh on load
        // and save data.
        int flags = this.DrawingContext.ReadUInt16();
        connection.SavePassword = (flags & 1) != 0;
        int valueIndex, extraFlags, propertyCount, propertyIndex;
        short dbFlags;
        int parameterIndex;
        bool hasTableNames = false;
        if (connectionType == 4)
        {
            
            ((Aspose.Cells.ExternalConnections.WebQueryConnection)connection).IsHtmlTables = (flags & 2) != 0;
            hasTableNames = (flags & 4) != 0;
        }
        connection.IsDeleted = (flags & 8) != 0;
        connection.SetStandAlone((flags & 16) != 0);
        connection.OnlyUseConnectionFile = (flags & 32) != 0;
        connection.BackgroundRefresh = (flags & 64) != 0;
        connection.RefreshOnLoad = (flags & 128) != 0;
        connection.SaveData = (flags & 256) != 0;
        // The parameter count is read here, but the parameters themselves come later, after the
        // header strings.
        int parameterCount = this.DrawingContext.ReadUInt16();
        this.DrawingContext.AdvanceOffset(2);
        // Second flag word: bit 1 keep alive, 2 new, 16 reinitialize cache. For web queries, bit 4
        // marks XML source data and bit 128 XML.
        extraFlags = this.DrawingContext.ReadUInt16();
        connection.KeepAlive = (extraFlags & 1) != 0;
        connection.IsNew = (extraFlags & 2) != 0;
        if (connectionType == 4)
        {
            Aspose.Cells.ExternalConnections.WebQueryConnection webConnection = (Aspose.Cells.ExternalConnections.WebQueryConnection)connection;
            webConnection.IsXmlSourceData = (extraFlags & 4) != 0;
            webConnection.IsXml = (extraFlags & 128) != 0;
        }
        connection.ReinitializeCache = (extraFlags & 16) != 0;
        dbFlags = this.DrawingContext.ReadInt16();
        // This signed short holds database flags. It is read for every type but only applied for
        // types 4, 5 and 7, the last two differing by the final argument.
        switch (connectionType)
        {
        case 4:
            QueryTableReader.ApplyWebQueryFlags(connection, dbFlags);
            break;
        case 5:
            QueryTableReader.ApplyConnectionFlags(connection, dbFlags, false);
            break;
        case 7:
            QueryTableReader.ApplyConnectionFlags(connection, dbFlags, true);
            break;
        }
        connection.EditVersionByte = this.DrawingContext.ReadByte();
        connection.RefreshedVersionByte = this.DrawingContext.ReadByte();
        connection.MinRefreshableVersionByte = this.DrawingContext.ReadByte();
        connection.RefreshIntervalValue = this.DrawingContext.ReadUInt16();
        int parameterKind, valueType;
        int[] propertyIds;
        string[] propertyValues;
        string savedCommand;
        byte sourceKind;
        int sourceId;
        // Values 1 to 3 pick none, RTF or all. Any other value leaves the default.
        int htmlFormat = this.DrawingContext.ReadUInt16();
        switch (htmlFormat)
        {
        case 1:
            connection.HtmlFormatHandling = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.None;
            break;
        case 2:
            connection.HtmlFormatHandling = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.Rtf;
            break;
        case 3:
            connection.HtmlFormatHandling = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.All;
            break;
        }
        // A four-byte value where 0, 1 and 2 map to required, always and never. Other values leave
        // the method unset.
        int reconnectMethod = this.DrawingContext.ReadInt32();
        switch (reconnectMethod)
        {
        case 0:
            connection.ReconnectionMethod = Aspose.Cells.ExternalConnections.ReConnectionMethodType.Required;
            break;
        case 1:
            connection.ReconnectionMethod = Aspose.Cells.ExternalConnections.ReConnectionMethodType.Always;
            break;
        case 2:
            connection.ReconnectionMethod = Aspose.Cells.ExternalConnections.ReConnectionMethodType.Never;
            break;
        }
        // One byte of credentials method followed by one padding byte. Values 0 to 3 map to
        // integrated, none, stored and prompt.
        byte credentialsMethod=this.DrawingContext.ReadByte();
        this.DrawingContext.AdvanceOffset(1);
        switch (credentialsMethod)
        {
        case 0:
            connection.CredentialsMethodType = Aspose.Cells.ExternalConnections.CredentialsMethodType.Integrated;
            break;
        case 1:
            connection.CredentialsMethodType = Aspose.Cells.ExternalConnections.CredentialsMethodType.None;
            break;
        case 2:
            connection.CredentialsMethodType = Aspose.Cells.ExternalConnections.CredentialsMethodType.Stored;
            break;
        case 3:
            connection.CredentialsMethodType = Aspose.Cells.ExternalConnections.CredentialsMethodType.Prompt;
            break;
        }
        // Five strings always follow in this order, each in ReadString layout: source data file,
        // source connection file, name, description and SSO id.
        string sourceDataFile = this.ReadString();
        connection.SourceDataFile = sourceDataFile;
        string sourceConnectionFile = this.ReadString();
        connection.SourceConnectionFile = sourceConnectionFile;
        string connectionName = this.ReadString();
        connection.ConnectionNameText = connectionName;
        string description = this.ReadString();
        connection.ConnectionDescription = description;
        connection.SSOId = this.ReadString();
        string tableNames;
        // The table names string is present only when flag bit 4 was set.
        if (hasTableNames)
        {
            tableNames = this.ReadString();
            if (connectionType == 4)
            {
                ((Aspose.Cells.ExternalConnections.WebQueryConnection)connection).HtmlTableNames=tableNames;
            }
        }
        Aspose.Cells.ExternalConnections.ConnectionParameterCollection parameters;
        string promptText, stringValue;
        // Each parameter holds a name string, a byte whose low three bits give the kind, a padding
        // byte, an unused ushort, a byte whose bit 0 is refresh on change, and a padding byte.
        // Kind 0 is followed by a prompt string. Kind 1 is followed by a typed value. Other kinds
        // have nothing more.
        if (parameterCount > 0 && connection.SupportsParameters())
        {
            parameters = connection.Parameters;
            parameter = null;
            for (parameterIndex = 0; parameterIndex < parameterCount; parameterIndex++)
            {
                parameter = new Aspose.Cells.ExternalConnections.ConnectionParameter(connection);
                parameters.AddParameter(parameter);
                parameter.NameText = this.ReadString();
                parameterKind = this.DrawingContext.ReadByteRefill() & 7;
                this.DrawingContext.AdvanceOffset(1);
                this.DrawingContext.ReadUInt16Safe();
                parameter.RefreshOnChangeFlag = (this.DrawingContext.ReadByteRefill() & 1) != 0;
                this.DrawingContext.AdvanceOffset(1);
                switch (parameterKind)
                {
                case 0:
                    parameter.ParameterKind = Aspose.Cells.ExternalConnections.ConnectionParameterType.Prompt;
                    promptText = this.ReadString();
                    parameter.Value = promptText;
                    continue;
                case 1:
                    break;
                default:
                    continue;
                }
                parameter.ParameterKind = Aspose.Cells.ExternalConnections.ConnectionParameterType.Value;
                valueType = this.DrawingContext.ReadInt16Safe();
                // The value types fill an eight-byte slot. Type 1 is a double, type 2 skips 8
                // bytes and then reads a string, type 4 is a bool from the low four bits plus 7
                // padding bytes, and type 2048 is an int plus 4 padding bytes. Type 3 and unknown
                // types read nothing more.
                switch (valueType)
                {
                case 3:
                    continue;
                case 1:
                    parameter.Value = this.DrawingContext.ReadDouble();
                    continue;
                case 2:
                    this.DrawingContext.SkipBytes(8);
                    stringValue = this.ReadString();
                    parameter.Value = stringValue;
                    continue;
                case 4:
                    parameter.Value = (this.DrawingContext.ReadByteRefill() & 15) != 0;
                    this.DrawingContext.SkipBytes(7);
                    continue;
                case 2048:
                    break;
                default:
                    continue;
                }
                parameter.Value = this.DrawingContext.ReadInt32Safe();
                this.DrawingContext.SkipBytes(4);
            }
        }
        string connectionText;
        Aspose.Cells.ExternalConnections.DBConnection dbConnection;
        switch (connectionType)
        {
        case 1:
            // Type 1 carries a single connection string.
            connectionText = this.ReadString();
            ((Aspose.Cells.ExternalConnections.DBConnection)connection).ConnectionText = connectionText;
            break;
        case 4:
            Aspose.Cells.ExternalConnections.WebQueryConnection webQuery = (Aspose.Cells.ExternalConnections.WebQueryConnection)connection;
            // Web queries carry the URL and the POST data, each in ReadLongString layout.
            webQuery.Url = this.ReadLongString();
            webQuery.Post = this.ReadLongString();
            break;
        case 5:
            dbConnection = (Aspose.Cells.ExternalConnections.DBConnection)connection;
            // OLE DB data: a property mask, a count, and then that many ushort property ids in a
            // four-slot area.
            connection.GetOleDbProperties().PropertyMask = this.DrawingContext.ReadInt32Safe();
            propertyCount = this.DrawingContext.ReadUInt16Safe();
            propertyIds = new int[propertyCount];
            for (propertyIndex = 0; propertyIndex < propertyCount; propertyIndex++)
            {
                propertyIds[propertyIndex] = this.DrawingContext.ReadUInt16Safe();
            }
            // The skip covers the unused id slots plus two more bytes. For example, with 2
            // properties it skips 2*(4-2)+2 = 6 bytes.
            this.DrawingContext.AdvanceOffset(2 * (4 - propertyCount) + 2);
            propertyValues = new string[propertyCount];
            for (valueIndex = 0; valueIndex < propertyCount; valueIndex++)
            {
                propertyValues[valueIndex] = this.ReadString();
                // The value whose property id is 0 becomes the connection string.
                if (propertyIds[valueIndex] == 0)
                {
                    dbConnection.ConnectionText = propertyValues[valueIndex];
                }
            }
            break;
        case 6:
            QueryTableReader.ReadConnectionFromStream((ConnectionDefinition)connection, this.DrawingContext);
            break;
        }
        // The command string follows for every type, but it is kept only for types 1 and 5.
        string command = this.ReadLongString();
        if (connectionType == 1 || connectionType == 5)
        {
            ((Aspose.Cells.ExternalConnections.DBConnection)connection).Command = command;
        }
        savedCommand = this.ReadLongString();
        // For type 1, a non-empty saved command replaces the connection string read earlier.
        if (connectionType == 1 && !string.IsNullOrEmpty(savedCommand))
        {
            ((Aspose.Cells.ExternalConnections.DBConnection)connection).ConnectionText = savedCommand;
        }
        string editWebPage = this.ReadLongString();
        if (connectionType == 4)
        {
            ((Aspose.Cells.ExternalConnections.WebQueryConnection)connection).EditWebPage = editWebPage;
        }
        // Source kind 1 is followed by a name string. Kind 2 is followed by a ushort pivot cache
        // id, which also links the connection to that cache. Other kinds read nothing more.
        sourceKind = this.DrawingContext.ReadByteRefill();
        switch (sourceKind)
        {
        case 1:
            string sourceName = this.ReadString();
            connection.SourceReference = sourceName;
            break;
        case 2:
            sourceId = this.DrawingContext.ReadUInt16Safe();
            connection.SourceReference = sourceId;
            this.LinkPivotCacheConnection(connection, sourceId, connectionType);
            break;
        }
    }

    /// <summary>
    /// Finds the first external pivot cache whose StreamId equals cacheId and points it at the
    /// connection through InternalId. For database connections of type 1 or 5, that cache's source
    /// name and connection name are copied into the connection string and command. Nothing happens
    /// if the workbook has no pivot cache list or no cache matches.
    /// </summary>
    void LinkPivotCacheConnection(Aspose.Cells.ExternalConnections.ExternalConnection connection, int cacheId, int connectionType)
    {
        if (this.workbook.Worksheets.PivotCacheList == null)
        {
            return;
        }
        foreach (Aspose.Cells.Pivot.PivotCache cache in this.workbook.Worksheets.PivotCacheList)
        {
            if (cache.StreamId == cacheId && cache.SourceInfo.GetSourceType() == Aspose.Cells.Pivot.PivotTableSourceType.External)
            {
                ((PivotSourceInfo)cache.SourceInfo).CacheIndex = connection.InternalId;
                // Connections of other types keep only the cache index link. The loop stops at the
                // first matching cache either way.
                if (!(connection is Aspose.Cells.ExternalConnections.DBConnection) || connectionType != 1 && connectionType != 5)
                {
                    break;
                }
                ((Aspose.Cells.ExternalConnections.DBConnection)connection).ConnectionText = ((PivotSourceInfo)cache.SourceInfo).SourceName;
                ((Aspose.Cells.ExternalConnections.DBConnection)connection).Command = ((PivotSourceInfo)cache.SourceInfo).ConnectionName;
                return;
            }
        }
    }

    /// <summary>
    /// Reads one string in the length-then-chunks layout that AppendStringChunks decodes.
    /// </summary>
    string ReadString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        this.AppendStringChunks(builder);
        return builder.ToString();
    }

    /// <summary>
    /// A four-byte total character count is followed by Unicode pieces, which are read until the
    /// count is used up. For example, a count of 10 read as pieces of 6 and 4 gives one
    /// 10-character string. A count of zero or less gives an empty string.
    /// </summary>
    void AppendStringChunks(System.Text.StringBuilder builder)
    {
        int remaining = this.DrawingContext.ReadInt32Safe();
        while (remaining > 0)
        {
            string chunk = this.DrawingContext.ReadUnicodeString();
            remaining -= chunk.Length;
            builder.Append(chunk);
        }
    }

    /// <summary>
    /// A two-byte segment count is followed by that many strings in ReadString layout, joined with
    /// no separator. A count of zero gives an empty string.
    /// </summary>
    internal string ReadLongString()
    {
        int segmentCount = this.DrawingContext.ReadInt16Safe();
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int segment = 0; segment < segmentCount; segment++)
        {
            this.AppendStringChunks(builder);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Handles the color theme part, which is split across this record and any directly following
    /// records with id 2175. Without the BookSettings filter, only this record is skipped and the
    /// 2175 records are left for the main loop.
    /// </summary>
    void ReadPackedPart(BinaryStreamReader reader)
    {
        if ((this.LoadFilter & Aspose.Cells.LoadDataFilterOptions.BookSettings) == 0)
        {
            this.SkipRecord(reader);
        }
        else
        {
            this.ReadRecordData(reader, 0);
            int themeVersion = 0;
            // Bytes 12-15 of the first record hold the value stored as the theme color index. Its
            // payload starts at offset 16, while each later record's payload starts at offset 12.
            if (this.RecordLength >= 16)
            {
                themeVersion = BitConverter.ToInt32(this.RecordData,12);
                this.workbook.GetColorTheme().colorIndex=themeVersion;
            }
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            // The payloads are joined in stream order so the zip archive can be read from one
            // buffer.
            buffer.Write(this.RecordData, 16, this.RecordLength - 16);
            while (true)
            {
                this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
                if (this.CurrentRecordId != 2175)
                {
                    reader.SeekRelative(-2);
                    break;
                }
                this.ReadRecordData(reader, 0);
                buffer.Write(this.RecordData, 12, this.RecordLength - 12);
            }
            byte[] partBytes = null;
            try
            {
                bool hasXml = false;
                Hashtable relations = null;
                // Data present means a zip package, and one named entry is taken from it as the
                // theme XML. With no data, only one exact theme value leads to a generated default
                // XML, which also marks the theme as modified.
                if (buffer.Length != 0)
                {
                    buffer.Position = 0;
                    partBytes = PackageEntryHelper.ReadEntryBytesByName(ZipArchive.Open(buffer), "Guru.Software.Engineer", false);
                    if (partBytes != null)
                    {
                        hasXml = true;
                    }
                }
                else if (themeVersion == 124226)
                {
                    partBytes = System.Text.Encoding.UTF8.GetBytes(ChartPartWriter.BuildHeaderXml());
                    hasXml = true;
                    this.workbook.GetColorTheme().isModified = true;
                }
                if (partBytes != null)
                {
                    DrawingFormatReader drawingReader = new DrawingFormatReader(this.workbook.GetColorTheme(), this.workbook);
                    drawingReader.Load(partBytes, hasXml, relations);
                    // PendingStyleRecords being null means style records were not kept for later.
                    // The theme's major and minor font names for the workbook's locale are then
                    // applied directly to existing styles whose fonts use the matching scheme.
                    if (this.PendingStyleRecords == null)
                    {
                        this.LoadFontSchemeNames();
                        if (this.DefaultSheetName != null || this.DefaultSheetCode != null)
                        {
                            foreach (object item in (StyleCollection2)this.Worksheets.GetStyles())
                            {
                                if (item != null)
                                {
                                    Aspose.Cells.Font font = ((Aspose.Cells.Style)item).GetFontOrNull();
                                    if (font != null)
                                    {
                                        if (font.SchemeType == Aspose.Cells.FontSchemeType.Major)
                                        {
                                            if (this.DefaultSheetName != null)
                                            {
                                                font.SetSchemeFontName(this.DefaultSheetName);
                                            }
                                        }
                                        else if (font.SchemeType == Aspose.Cells.FontSchemeType.Minor && this.DefaultSheetCode != null)
                                        {
                                            font.SetSchemeFontName(this.DefaultSheetCode);
                                        }
                                    }
                                }
                            }
                            // The warning callback from the load options, or null when there are
                            // none, is passed on after the font names are set.
                            this.Worksheets.ApplyWarningCallback(this.loadOptions == null ? null : this.loadOptions.WarningCallback);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Picks a locale id from the workbook's Region setting, using the current culture when Region
    /// is 0. It stores the theme's major font name in DefaultSheetName and the minor font name in
    /// DefaultSheetCode, as ReadPackedPart uses them.
    /// </summary>
    void LoadFontSchemeNames()
    {
        int lcid;
        if (this.workbook.Settings.Region == 0)
        {
            lcid = System.Globalization.CultureInfo.CurrentCulture.LCID;
        }
        else
        {
            lcid = LocaleCodeMapper.CountryToLcid(this.workbook.Settings.Region);
        }
        ColorTheme theme = this.workbook.GetColorTheme();
        this.DefaultSheetName=theme.propertyBag.GetSchemeFontName(lcid, true);
        this.DefaultSheetCode=theme.propertyBag.GetSchemeFontName(lcid, false);
    }

    /// <summary>
    /// Reads the run of pivot cache records that begins with id 213. The id is rewound first so
    /// PeekRecord sees the 213 again. Without the PivotTable filter, records are skipped until
    /// PeekRecord meets one of its stop ids, which ends the run.
    /// </summary>
    void ReadPivotCaches(BinaryStreamReader reader)
    {
        reader.SeekRelative(-2);
        if ((this.LoadFilter & Aspose.Cells.LoadDataFilterOptions.PivotTable) == 0)
        {
            while (this.PeekRecord(reader, false))
            {
                this.SkipRecord(reader);
            }
            return;
        }
        Aspose.Cells.Pivot.PivotCache cache = null;
        // External sources get cache indexes 1, 2, 3 in the order they appear within this run.
        int externalIndex = 1;
        Aspose.Cells.Pivot.PivotTableSourceType sourceType = Aspose.Cells.Pivot.PivotTableSourceType.Sheet;
        while (this.PeekRecord(reader, false))
        {
            switch (this.CurrentRecordId)
            {
            case 213:
                // Record 213 starts a new cache. Bytes 0-1 are its stream id, and MaxStreamId
                // tracks the largest id seen.
                this.ReadRecordData(reader, 0);
                cache = new PivotCacheData(this.Worksheets.PivotCaches);
                this.Worksheets.PivotCaches.AddCache(cache);
                cache.StreamId = BitConverter.ToUInt16(this.RecordData, 0);
                if (cache.StreamId > this.Worksheets.PivotCaches.MaxStreamId)
                {
                    this.Worksheets.PivotCaches.MaxStreamId = (ushort)cache.StreamId;
                }
                break;
            case 227:
                this.ReadRecordData(reader, 0);
                // Record 227 sets the source type of the most recent cache. The matching reader
                // then consumes the following records up to the next 213 or stop id.
                sourceType = (Aspose.Cells.Pivot.PivotTableSourceType)AlignmentCode.ToPivotSourceType((int)BitConverter.ToUInt16(this.RecordData, 0));
                cache.SourceInfo = PivotSource.CreateSource(cache, sourceType);
                switch (sourceType)
                {
                case Aspose.Cells.Pivot.PivotTableSourceType.Sheet:
                    this.ReadFormulaRecords(reader, (PivotCacheSheetSource)cache.SourceInfo);
                    continue;
                case Aspose.Cells.Pivot.PivotTableSourceType.Consolidation:
                    this.ReadConsolidationRanges(reader, (PivotFieldSet)cache.SourceInfo);
                    continue;
                case Aspose.Cells.Pivot.PivotTableSourceType.Scenario:
                    this.ReadPivotSourceData(reader, cache);
                    continue;
                case Aspose.Cells.Pivot.PivotTableSourceType.External:
                    ((PivotSourceInfo)cache.SourceInfo).CacheIndex = externalIndex++;
                    this.ReadPivotSourceData(reader, cache);
                    break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Reads the next id into CurrentRecordId and says whether it belongs to the current pivot
    /// block. Ids 133, 140, 146, 235, 352, 425 and 2198 always end the block. Id 213 ends it only
    /// when stopAtCache is true, which sub-readers use to stop at the next cache. When the block
    /// ends, the id is rewound for the caller. Otherwise only the id has been consumed and the
    /// caller must handle the length and body.
    /// </summary>
    bool PeekRecord(BinaryStreamReader reader, bool stopAtCache)
    {
        this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
        switch (this.CurrentRecordId)
        {
        case 213:
            if (stopAtCache)
            {
                reader.SeekRelative(-2);
                return false;
            }
            return true;
        default:
            return true;
        case 133:
        case 140:
        case 146:
        case 235:
        case 352:
        case 425:
        case 2198:
            reader.SeekRelative(-2);
            return false;
        }
    }

    /// <summary>
    /// A range source: bytes 0-1 and 2-3 are the first and last rows, and bytes 4 and 5 the first
    /// and last columns. An optional sheet name follows at offset 6. The address is built against
    /// limits of 65535 rows and 255 columns, and the false flag marks it as a plain range.
    /// </summary>
    void ReadNameReference(BinaryStreamReader reader, PivotCacheSheetSource source)
    {
        this.ReadRecordData(reader, 6);
        int offset = 0;
        int firstRow = BitConverter.ToUInt16(this.RecordData, offset);
        int lastRow = BitConverter.ToUInt16(this.RecordData, offset + 2);
        int firstColumn = this.RecordData[offset + 4];
        int lastColumn = this.RecordData[offset + 5];
        offset += 6;
        string sheetName = this.ReadOptionalString(this.RecordData, offset);
        source.SetReferenceParts(sheetName, CellAreaOps.ToSheetRangeAddress(firstRow, firstColumn, lastRow, lastColumn, 65535, 255), false);
    }

    void ReadNamedRange(BinaryStreamReader reader, PivotCacheSheetSource source)
    {
        // Byte 0 is a built-in name index turned into its text, and the optional sheet name starts
        // at offset 2. The true flag marks the reference as a name.
        this.ReadRecordData(reader, 2);
        int offset = 0;
        string builtInName = Aspose.Cells.Name.GetBuiltInNameText(this.RecordData[offset]);
        offset += 2;
        string sheetName = this.ReadOptionalString(this.RecordData, offset);
        source.SetReferenceParts(sheetName, builtInName, true);
    }

    void ReadPivotCacheStream(BinaryStreamReader reader, Aspose.Cells.Pivot.PivotCache cache)
    {
        // The first four bytes are dropped and the rest goes to the cache's extension data. The
        // minimum of 4 keeps RecordData non-null, so a 4-byte body passes an empty array.
        this.ReadRecordData(reader, 4);
        byte[] data = new byte[this.RecordData.Length - 4];
        System.Array.Copy(this.RecordData, 4, data, 0, data.Length);
        cache.ExtensionData.Load(data);
    }

    /// <summary>
    /// Handles a worksheet source's records until the next cache or stop id. Range, name and
    /// built-in name records set the reference, 2148 feeds extension data, and everything else is
    /// skipped.
    /// </summary>
    void ReadFormulaRecords(BinaryStreamReader reader, PivotCacheSheetSource source)
    {
        while (this.PeekRecord(reader, true))
        {
            switch (this.CurrentRecordId)
            {
            case 81:
                this.ReadNameReference(reader, source);
                break;
            case 82:
                this.ReadDefinedName(reader, source);
                break;
            case 437:
                this.ReadNamedRange(reader, source);
                break;
            case 2148:
                this.ReadPivotCacheStream(reader, source.PivotCache);
                break;
            default:
                this.SkipRecord(reader);
                break;
            }
        }
    }

    /// <summary>
    /// Builds a consolidation source from an ordered run. A 208 header sizes the range items and
    /// page name lists. Range, name and built-in name records then fill the items in turn, 210
    /// gives page indexes for the next item, and 209 starts a new page name list that following 205
    /// records fill. Every slot is checked first, so a record before the 208 header or beyond its
    /// counts throws InvalidData.
    /// </summary>
    void ReadConsolidationRanges(BinaryStreamReader reader, PivotFieldSet fieldSet)
    {
        int rangeIndex = 0;
        ushort recordId;
        int position, nameIndex, itemIndex;
        int pageIndex = 0;
        string[] names = null;
        int pageFieldIndex = 0;
        nameIndex = 0;
        while (this.PeekRecord(reader, true))
        {
            recordId = this.CurrentRecordId;
            switch (recordId)
            {
            case 208:
                this.ReadRecordData(reader, 6);
                // Bytes 0-1 are the range count and bytes 4-5 the page field count, both signed
                // and rejected if negative. Bytes 2-3 are passed to each item, and bit 7 of byte 5
                // marks auto page, which gives a single page name list.
                if (BitConverter.ToInt16(this.RecordData, 0) < 0 || BitConverter.ToInt16(this.RecordData, 4) < 0)
                {
                    throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "Invalid data in pivot cache source.");
                }
                fieldSet.Items = new ConsolidationItem[BitConverter.ToInt16(this.RecordData, 0)];
                fieldSet.IsAutoPage = (this.RecordData[5] & 128) != 0;
                if (!fieldSet.IsAutoPage)
                {
                    fieldSet.PageItemNames = new string[BitConverter.ToInt16(this.RecordData, 4)][];
                }
                else
                {
                    fieldSet.PageItemNames = new string[1][];
                }
                for (itemIndex = 0; itemIndex < fieldSet.Items.Length; itemIndex++)
                {
                    fieldSet.Items[itemIndex] = new ConsolidationItem(fieldSet, BitConverter.ToInt16(this.RecordData, 2));
                }
                break;
            case 81:
                CheckConsolidationIndex(fieldSet.Items, rangeIndex);
                this.ReadNameReference(reader, fieldSet.Items[rangeIndex].SheetSource);
                rangeIndex++;
                break;
            case 82:
                CheckConsolidationIndex(fieldSet.Items, rangeIndex);
                this.ReadDefinedName(reader, fieldSet.Items[rangeIndex].SheetSource);
                rangeIndex++;
                break;
            case 437:
                CheckConsolidationIndex(fieldSet.Items, rangeIndex);
                this.ReadNamedRange(reader, fieldSet.Items[rangeIndex].SheetSource);
                rangeIndex++;
                break;
            case 210:
                {
                    this.ReadRecordData(reader, 0);
                    // The body is a list of ushorts, so a 6-byte body gives 3 page item indexes.
                    // They go to the next item in order, counted separately from the range
                    // records.
                    int[] indexes = new int[this.RecordData.Length / 2];
                    for (position = 0; position < indexes.Length; position++)
                    {
                        indexes[position] = BitConverter.ToUInt16(this.RecordData, position * 2);
                    }
                    CheckConsolidationIndex(fieldSet.Items, pageIndex);
                    fieldSet.Items[pageIndex].PageItemIndexes = indexes;
                    pageIndex++;
                    break;
                }
            case 209:
                this.ReadRecordData(reader, 2);
                // The first two bytes give the size of a new name list. Following 205 records fill
                // it from index 0.
                names = new string[BitConverter.ToUInt16(this.RecordData, 0)];
                CheckConsolidationIndex(fieldSet.PageItemNames, pageFieldIndex);
                fieldSet.PageItemNames[pageFieldIndex] = names;
                pageFieldIndex++;
                nameIndex = 0;
                break;
            case 205:
                {
                    this.ReadRecordData(reader, 2);
                    // Decoded names go into the list most recently started by record 209.
                    string name = StringCodec.Decode(this.RecordData, 0);
                    CheckConsolidationIndex(names, nameIndex);
                    names[nameIndex] = name;
                    nameIndex++;
                    break;
                }
            case 2148:
                this.ReadPivotCacheStream(reader, fieldSet.OwnerCache);
                break;
            }
        }
    }

    /// <summary>
    /// Throws InvalidData when the array is null or the index falls outside it. Counts taken from
    /// the data are checked here before any array slot is written.
    /// </summary>
    private static void CheckConsolidationIndex(Array items, int index)
    {
        if (items == null || index < 0 || index >= items.Length)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "Invalid data in pivot cache source.");
        }
    }

    /// <summary>
    /// Gathers every record up to the next cache or stop id into one buffer, each with its header,
    /// as PrependRecordHeader lays it out. For external caches, each record is also passed to
    /// ReadPivotCacheSource as it is read. The joined bytes are stored as the source data.
    /// </summary>
    void ReadPivotSourceData(BinaryStreamReader reader, Aspose.Cells.Pivot.PivotCache cache)
    {
        System.IO.MemoryStream buffer = new System.IO.MemoryStream();
        while (this.PeekRecord(reader, true))
        {
            this.PrependRecordHeader(reader, this.CurrentRecordId);
            buffer.Write(this.RecordData, 0, this.RecordData.Length);
            if (cache.SourceType == Aspose.Cells.Pivot.PivotTableSourceType.External)
            {
                this.ReadPivotCacheSource(cache);
            }
        }
        buffer.Flush();
        ((PivotSourceInfo)cache.SourceInfo).SourceData = buffer.ToArray();
    }
}
