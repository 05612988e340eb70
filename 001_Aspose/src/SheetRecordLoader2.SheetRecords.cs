/*
 * Loads a binary spreadsheet stream's defined names, window settings and per-sheet records into
 * the workbook model. ReadSheets chooses where each sheet starts, either from the load filter's
 * requested order or by walking the stream, and hands each position to ReadSheet. ReadSheet sets
 * per-sheet state and routes the sheet to a chart reader or to ReadWorksheetRecords.
 * ReadWorksheetRecords repeatedly reads a 16-bit record type into bwwe; handlers usually pull the
 * body into bwwg through ReadRecordData and consume it, while unknown types are skipped by their
 * 16-bit length. SeekRow and SeekRowForward move a cursor through a row index that ResetRowIndex
 * empties before each sheet and again once a sheet's rows have been drained.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Cells=Aspose.Cells;
internal partial class SheetRecordLoader2 : BaseRecordReader
{
    /// <summary>
    /// Parses one window record into a WorksheetViewSettings. The first call on the loader reuses
    /// civf[0] and sets bwww, so each later call appends a new entry instead. Example: a flags byte
    /// of 0x38 sets ShowHeaders, ShowFormulas and ShowGridlines, sets IsHidden to false and leaves
    /// Visibility unchanged.
    /// </summary>
    internal virtual void ReadWindowSettings(BinaryStreamReader reader)
    {
        // With the BookSettings filter bit clear, the record is consumed without being parsed, so
        // the caller's next read still lands on a record type.
        if ((bwvo & LoadDataFilterOptions.BookSettings) == 0)
        {
            SkipRecord(reader);
            return;
        }
        WorksheetViewSettings viewSettings;
        // bwww stays false until the first window record has been applied; that record overwrites
        // the existing first entry rather than adding a duplicate.
        if (bwww)
        {
            viewSettings = new WorksheetViewSettings();
            bwvq.Settings.civf.Add(viewSettings);
        }
        else
        {
            viewSettings = bwvq.Settings.civf[0];
            bwww = true;
        }
        // The fields read below reach byte offset 17 (ZoomScale at 16-17), hence the 18 passed
        // here. Bytes 9 and 14-15 are not read.
        ReadRecordData(reader, 18);
        viewSettings.Spacing = System.BitConverter.ToUInt16(bwwg, 0);
        viewSettings.Padding = System.BitConverter.ToUInt16(bwwg, 2);
        viewSettings.RowHeight = System.BitConverter.ToUInt16(bwwg, 4);
        viewSettings.ColumnWidth = System.BitConverter.ToUInt16(bwwg, 6);
        // Each flag bit is tested on its own: 1 marks Visibility as Hidden, 2 drives IsHidden, 8
        // ShowHeaders, 0x10 ShowFormulas and 0x20 ShowGridlines.
        byte flags = bwwg[8];
        byte bit = (byte)(flags & 1);
        // Only a set bit changes Visibility; a clear bit leaves whatever value was there before.
        if (bit != 0)
        {
            viewSettings.Visibility = VisibilityType.Hidden;
        }
        bit = (byte)(flags & 2);
        viewSettings.IsHidden = (bit != 0);
        bit = (byte)(flags & 8);
        viewSettings.ShowHeaders = (bit != 0);
        bit = (byte)(flags & 0x10);
        viewSettings.ShowFormulas = (bit != 0);
        bit = (byte)(flags & 0x20);
        viewSettings.ShowGridlines = (bit != 0);
        viewSettings.Left = System.BitConverter.ToUInt16(bwwg, 10);
        viewSettings.Top = System.BitConverter.ToUInt16(bwwg, 12);
        viewSettings.ZoomScale = System.BitConverter.ToUInt16(bwwg, 16);
    }
    /// <summary>
    /// defined name
    /// </summary>
    private void ReadDefinedNameComment(BinaryStreamReader reader)
    {
        // Attaches a comment string to the most recently added defined name. Bytes 12 and 14 hold
        // the name and comment lengths in characters. Byte 16 gives the width of the name
        // characters: one byte when it is 0, two otherwise. Another flag byte follows the name and
        // sets the comment's encoding in the same way. Every check below simply returns and leaves
        // Comment unset when its condition fails.
        if ((bwvo & LoadDataFilterOptions.DefinedNames) == 0)
        {
            SkipRecord(reader);
            return;
        }
        ReadRecordData(reader, 16);
        Cells.Name name = null;
        // The comment belongs to the last entry in cjcq; with no names loaded there is nothing to
        // attach it to.
        if (bwvm.cjcq.Count > 0)
        {
            name = bwvm.cjcq[bwvm.cjcq.Count - 1];
        }
        else
        {
            return;
        }
        int nameLength = System.BitConverter.ToUInt16(bwwg, 12);
        int commentLength = System.BitConverter.ToUInt16(bwwg, 14);
        // A zero-length comment is treated as no comment at all.
        if (commentLength == 0)
        {
            return;
        }
        if (bwwg.Length < 17)
        {
            return;
        }
        int offset = 0;
        // The name text starts at 17. Example: nameLength 5 with byte 16 nonzero gives offset 17 +
        // 10 = 27, which is where the comment's flag byte sits.
        if (bwwg[16] == 0)
        {
            offset = 17 + nameLength;
        }
        else
        {
            offset = 17 + nameLength * 2;
        }
        if (offset >= bwwg.Length)
        {
            return;
        }
        // A zero flag means one byte per character, read as ASCII; otherwise Encoding.Unicode
        // reads UTF-16 little-endian. Example: offset 27, commentLength 4, flag nonzero: 8 bytes
        // are needed after the flag, so Length must be at least 36, and bytes 28-35 are decoded.
        if (bwwg[offset] == 0)
        {
            if (commentLength > bwwg.Length - offset - 1)
            {
                return;
            }
            name.Comment = System.Text.Encoding.ASCII.GetString(bwwg, offset + 1, commentLength);
        }
        else
        {
            if (commentLength * 2 > bwwg.Length - offset - 1)
            {
                return;
            }
            name.Comment = System.Text.Encoding.Unicode.GetString(bwwg, offset + 1, commentLength * 2);
        }
    }
    /// <summary>
    /// Consumes a run of consecutive type-24 records. The caller must already have read the first
    /// record's type. Each record is parsed, or skipped when the DefinedNames filter bit is clear.
    /// The loop reads the next 16-bit type and stops at the first type that is not 24. Seeking back
    /// two bytes leaves that type unread, so the caller's loop sees it again.
    /// </summary>
    private void ReadDefinedNamesBlock(BinaryStreamReader reader)
    {
        do
        {
            if ((bwvo & LoadDataFilterOptions.DefinedNames) == 0)
            {
                SkipRecord(reader);
            }
            else
            {
                ReadDefinedName(reader);
            }
            bwwe = reader.ReadUInt16(bwvs);
        }
        while (bwwe == 24);
        reader.SeekRelative(-2);
    }
    /// <summary>
    /// defined name
    /// </summary>
    private void ReadDefinedName(BinaryStreamReader reader)
    {
        // Builds one defined name from a 14-byte header: bytes 0-1 and byte 2 go to the two cfzb
        // overloads, byte 3 is the name length, bytes 4-5 the formula length, bytes 8-9 a sheet
        // index, and bytes 10-13 the lengths of four optional trailing strings. The name text
        // follows at 14, then the formula bytes, then those strings. The name is added to cjcq
        // only at the very end, and an early return drops it completely.
        ReadRecordData(reader, 14);
        Cells.Name name = new Cells.Name(bwvm);
        name.cfzb((ushort)System.BitConverter.ToUInt16(bwwg, 0));
        name.cfzb((byte)bwwg[2]);
        int sheetIndex = System.BitConverter.ToUInt16(bwwg, 8);
        // A sheet index above bwvm.Count leaves alzi at whatever the Name constructor set.
        if (sheetIndex >= 0 && sheetIndex <= bwvm.Count)
        {
            name.cfyr.alzi = sheetIndex;
        }
        OnBeginRecords();
        int offset = 14;
        byte nameLength = bwwg[3];
        // When cfzs() returns 0, the name is identified by a code byte at the end of the fixed
        // area. That byte is stored in cfyy and mapped to text by cfzd.
        if (name.cfzs() == 0)
        {
            offset = 14 + GetFixedSize();
            name.cfyy = bwwg[offset - 1];
            name.cfyr.alzh = Cells.Name.cfzd(bwwg[offset - 1]);
            // When bwvl is below 8 and nameLength is above 1, the text stored after the code byte
            // replaces the mapped text. ReadStringAt starts at bwwi[0], and offset is taken back
            // from it afterward so the formula copy begins after the string.
            if (bwvl < 8 && nameLength > 1)
            {
                bwwi[0] = offset;
                string locName = ReadStringAt(nameLength - 1);
                name.cfyr.alzh = locName;
                offset = bwwi[0];
            }
            // If neither step produced text, a string-table prefix joined to the decimal code
            // gives the name its text.
            if (name.cfyr.alzh == null)
            {
                name.cfyr.alzh = StringTable.xjd(-301928136) + name.cfyy.ToString();
            }
        }
        else
        {
            bwwi[0] = 14;
            // If the stated name would run past the record length bwwf, the method returns and the
            // name is never added.
            if (14 + nameLength > bwwf)
            {
                return;
            }
            string locName = ReadStringAt((int)nameLength);
            offset = bwwi[0];
            // The IndexOf test only decides whether the Replace call runs; Replace removes every
            // occurrence of the table string.
            if (locName != null && locName.IndexOf(' ') != -1)
            {
                locName = locName.Replace(StringTable.xjd(-301352415), string.Empty);
            }
            name.cfyr.alzh = locName;
            if (name.cfyr.alzh != null)
            {
                // When cfzf finds the text at some index other than -1, the name is stored in code
                // form: cfyy takes the index, the text is normalised through cfzd, and the scope
                // becomes NameScope.None.
                int builtInIndex = Name.cfzf(name.cfyr.alzh);
                if (builtInIndex != -1)
                {
                    name.cfyy = (byte)builtInIndex;
                    name.cfyr.alzh = Cells.Name.cfzd(name.cfyy);
                    name.cfzb(NameScope.None);
                }
            }
        }
        int formulaLength = System.BitConverter.ToUInt16(bwwg, 4);
        // If all four optional-string lengths are zero, the formula is taken from the bytes
        // remaining in the record.
        if (bwwg[10] + bwwg[11] + bwwg[12] + bwwg[13] == 0)
        {
            if (formulaLength != 0 && offset < bwwg.Length)
            {
                // With code 1, a stated formula length that differs from the remaining byte count
                // means the formula is taken from bwxq() minus formulaLength. Example:
                // formulaLength 11 builds a 13-byte array: bytes 0-1 copy bytes 4-5 of the header,
                // and bytes 2-12 are the formula.
                if (name.cfyy == 1 && formulaLength != bwwg.Length - offset)
                {
                    offset = bwxq() - formulaLength;
                    name.cfyr.alzg = new byte[formulaLength + 2];
                    System.Array.Copy((System.Array)bwwg, 4, (System.Array)name.cfyr.alzg, 0, 2);
                    System.Array.Copy((System.Array)bwwg, offset, (System.Array)name.cfyr.alzg, 2, name.cfyr.alzg.Length - 2);
                    offset += name.cfyr.alzg.Length - 2;
                    name.cfyr.alzg = ReadRawBytes(name.cfyr.alzg);
                }
                else
                {
                    // Otherwise every remaining byte is used, whatever formulaLength says.
                    // Example: offset 20 and Length 31 give 11 formula bytes plus the 2-byte
                    // length prefix.
                    name.cfyr.alzg = new byte[bwwg.Length - offset + 2];
                    System.Array.Copy((System.Array)bwwg, 4, (System.Array)name.cfyr.alzg, 0, 2);
                    System.Array.Copy((System.Array)bwwg, offset, (System.Array)name.cfyr.alzg, 2, name.cfyr.alzg.Length - 2);
                    name.cfyr.alzg = ReadRawBytes(name.cfyr.alzg);
                }
            }
        }
        else
        {
            // When strings follow, the formula has exactly formulaLength bytes. If those bytes
            // would overrun bwwf, no formula is kept, and offset is set to bwwf so the string
            // reads below are skipped too.
            if (formulaLength != 0)
            {
                if (offset + formulaLength > bwwf)
                {
                    offset = bwwf;
                }
                else
                {
                    name.cfyr.alzg = new byte[formulaLength + 2];
                    System.Array.Copy((System.Array)bwwg, 4, (System.Array)name.cfyr.alzg, 0, 2);
                    System.Array.Copy((System.Array)bwwg, offset, (System.Array)name.cfyr.alzg, 2, name.cfyr.alzg.Length - 2);
                    offset += name.cfyr.alzg.Length - 2;
                    name.cfyr.alzg = ReadRawBytes(name.cfyr.alzg);
                }
            }
            // The four strings are stored back to back in the order of header bytes 10, 11, 12 and
            // 13. Each ReadStringAt call advances bwwi[0], so the calls must keep this order.
            if (offset < bwwf)
            {
                bwwi[0] = offset;
                if (bwwg[10] != 0)
                {
                    name.cfzb(ReadStringAt((int)bwwg[10]));
                }
                if (bwwg[11] != 0)
                {
                    name.cfzc(ReadStringAt((int)bwwg[11]));
                }
                if (bwwg[12] != 0)
                {
                    name.cfzd(ReadStringAt((int)bwwg[12]));
                }
                if (bwwg[13] != 0)
                {
                    name.cfzj(ReadStringAt((int)bwwg[13]));
                }
            }
        }
        // Only runs when CheckDataValid is set. cfzc returns a message for invalid text and null
        // otherwise. The message goes to the warning callback, and a CorrectedObject left by the
        // callback replaces the name text; a non-string object yields null text.
        if (bwvp != null && bwvp.CheckDataValid)
        {
            string text = Cells.Name.cfzc(name.Text, bwvq.Worksheets);
            if (text != null)
            {
                WarningInfo warningInfo = new WarningInfo(ExceptionType.DefinedName, text);
                warningInfo.ciqb = name.Text;
                bwvq.cirt.WarningCallback.Warning(warningInfo);
                object correctedObject = warningInfo.CorrectedObject;
                if (correctedObject != null)
                {
                    name.cfyr.alzh = (correctedObject as string);
                }
            }
        }
        // ReadDefinedNameComment takes the last entry of cjcq, so a comment record that follows
        // can reach this name.
        bwvm.cjcq.cgam(name, false);
    }
    /// <summary>
    /// Reads every sheet's records. When the load filter lists SheetsInLoadingOrder and each listed
    /// index below bwwo.lxt() has a non-negative position in bwwo, the method seeks to each
    /// position in the listed order. Listed indices at or beyond that count are skipped. A negative
    /// position anywhere makes the method fall back to a sequential scan of the stream.
    /// </summary>
    internal void ReadSheets(BinaryStreamReader reader)
    {
        if (bwvp != null)
        {
            int[] sheetsInLoadingOrder = bwvp.LoadFilter.SheetsInLoadingOrder;
            if (sheetsInLoadingOrder != null)
            {
                bool allPositionsKnown = true;
                int knownCount = bwwo.lxt();
                foreach (int sheetIndex in sheetsInLoadingOrder)
                {
                    if (sheetIndex < knownCount && bwwo[sheetIndex] < 0)
                    {
                        allPositionsKnown = false;
                        break;
                    }
                }
                if (allPositionsKnown)
                {
                    int[] loadingOrder = sheetsInLoadingOrder;
                    foreach (int sheetIndex in loadingOrder)
                    {
                        if (sheetIndex < knownCount)
                        {
                            reader.stream.Position = bwwo[sheetIndex];
                            bwvu = bwvm[sheetIndex];
                            ReadSheet(reader);
                        }
                    }
                    return;
                }
            }
        }
        // The fallback marks each sheet in loadedSheets as it is read. It stops when every sheet
        // is marked, when fewer than 12 bytes remain, or when the loop runs past the sheet count.
        FlagSet2 loadedSheets = FlagSet2.ajss(bwvm.Count);
        int current = 0;
        {
            int lastPosition = (int)reader.stream.Length - 12;
            while (current < loadedSheets.ajsv())
            {
                int position = (int)reader.Position();
                if (position > lastPosition)
                {
                    break;
                }
                // If the current sheet was already read out of order, the loop advances to the
                // next unread one and stops when none is left.
                if (loadedSheets[current])
                {
                    current++;
                    for (; current < loadedSheets.ajsv(); current++)
                    {
                        if (!loadedSheets[current])
                        {
                            break;
                        }
                    }
                    if (current == loadedSheets.ajsv())
                    {
                        break;
                    }
                }
                // When the stream position is not the current sheet's recorded start, bwwo is
                // searched from the last entry down for a sheet starting here. Example: bwwo {100,
                // 500, 300} with sheets laid end to end reads sheet 0 at 100, sheet 2 at 300, then
                // sheet 1 at 500, and then finds sheet 2 already marked and stops.
                if (current < bwwo.lxt() && bwwo[current] != position)
                {
                    bool found = false;
                    for (int index = bwwo.lxt() - 1; index > -1; index--)
                    {
                        if (bwwo[index] == position)
                        {
                            found = true;
                            loadedSheets[index] = true;
                            bwvu = bwvm[index];
                            ReadSheet(reader);
                            break;
                        }
                    }
                    if (found)
                    {
                        continue;
                    }
                }
                // With no matching recorded position, the data at this position is read as sheet
                // current.
                loadedSheets[current] = true;
                bwvu = bwvm[current];
                ReadSheet(reader);
                current++;
            }
        }
    }
    /// <summary>
    /// Prepares per-sheet state and reads one sheet. bwvo is refreshed from bwvn for each sheet, so
    /// every filter test in the record handlers uses this sheet's options. With the SheetData bit
    /// clear, the stream is skipped to a type-10 record and past its two following bytes, which is
    /// the same step the type-10 case in ReadWorksheetRecords takes.
    /// </summary>
    private void ReadSheet(BinaryStreamReader reader)
    {
        bwvy = null;
        bwvm.cjet().cisg.aocx();
        bwvn.StartSheet(bwvu);
        bwvo = bwvn.LoadDataFilterOptions;
        if ((bwvo & LoadDataFilterOptions.SheetData) == 0)
        {
            SkipUntilRecord((ushort)10, reader);
            reader.SeekRelative(2);
        }
        else
        {
            cavt = bwvu.Cells;
            bwvv = false;
            if (bwvu.Type == SheetType.Chart)
            {
                // The seek back leaves the 2057 type unread so the chart reader starts on that
                // record. bwvl equal to 8 selects ChartReaderV8.
                SkipUntilRecord((ushort)2057, reader);
                reader.SeekRelative(-2);
                if ((bwvo & LoadDataFilterOptions.Chart) != 0)
                {
                    Cells.Charts.Chart chart = new Cells.Charts.Chart(bwvu);
                    bwvu.ciyl.cbxx(chart);
                    if (bwvl == 8)
                    {
                        new ChartReaderV8(this, reader, bwvm, bwvu, chart).bjou();
                    }
                    else
                    {
                        new ScatterChartSheet(this, reader, bwvm, bwvu, chart).bjou();
                    }
                }
                else
                {
                    // When charts are filtered out, the sheet is turned into a worksheet and its
                    // records are skipped.
                    bwvu.Type = SheetType.Worksheet;
                    SkipUntilRecord((ushort)10, reader);
                    reader.SeekRelative(2);
                }
            }
            else
            {
                // cavm selects the smaller cbmz sizes and sets bwvv, which makes the first
                // type-520 record call cawo once.
                if (cavm)
                {
                    cavt.cbmz(128, 128, 16);
                    bwvv = true;
                }
                else
                {
                    cavt.cbmz(4096, 4096, 64);
                }
                ReadWorksheetRecords(reader);
                cawp();
            }
        }
    }
    /// <summary>
    /// Main record loop for one worksheet. Each handled case consumes its record and continues. An
    /// unhandled type falls out of the switch and is skipped by its length. The loop ends at a
    /// type-10 record, when TryReadRecord returns true, or at end of stream after an unhandled
    /// type.
    /// </summary>
    private void ReadWorksheetRecords(BinaryStreamReader reader)
    {
        SheetViewState viewState = cavt.cbmq.cizw();
        FormulaSettings formulaSettings;
        double standardWidth = 0.0;
        byte[] buffer = null;
        bool autoFitPending = true;
        bwwl = 0;
        // 256 column entries, each starting at 15, are shared by ReadColumnWidths and
        // ReadColumnFlags.
        ushort[] columnWidths = new ushort[256];
        for (int i = 0; i < columnWidths.Length; i++)
        {
            columnWidths[i] = 15;
        }
        uup(cavt, bwvo);
        // Clears the row index so SeekRow starts from an empty index for this sheet.
        ResetRowIndex();
        bwxb = false;
        bwvz = new Hashtable();
        bool zoomSet = false;
        // formulaSettings belongs to the workbook, so calculation records from later sheets
        // overwrite values set by earlier ones.
        formulaSettings = bwvq.cirt.ciuu;
        while (true)
        {
            bwwe = reader.ReadUInt16(bwvs);
            switch (bwwe)
            {
                case 2057:
                    ReadRecordData(reader, 0);
                    // Byte 13 is kept only when the record is long enough; otherwise 0 is stored.
                    bwwy = ((bwwg.Length > 13) ? bwwg[13] : 0);
                    continue;
                case 66:
                    ReadZoom(reader);
                    continue;
                case 12:
                    ReadRecordData(reader, 2);
                    formulaSettings.MaxIteration = System.BitConverter.ToUInt16(bwwg, 0);
                    continue;
                case 13:
                    ReadRecordData(reader, 2);
                    // A continue inside this nested switch continues the outer while loop. Any
                    // value other than 0 or 1 selects AutomaticExceptTable.
                    switch (System.BitConverter.ToUInt16(bwwg, 0))
                    {
                        case 0:
                            formulaSettings.CalculationMode = CalcModeType.Manual;
                            continue;
                        case 1:
                            formulaSettings.CalculationMode = CalcModeType.Automatic;
                            continue;
                        default:
                            formulaSettings.CalculationMode = CalcModeType.AutomaticExceptTable;
                            continue;
                    }
                case 15:
                    ReadRecordData(reader, 2);
                    // cfkh receives true when the stored value is zero.
                    formulaSettings.cfkh(System.BitConverter.ToUInt16(bwwg, 0) == 0);
                    continue;
                case 16:
                    ReadRecordData(reader, 8);
                    formulaSettings.MaxChange = System.BitConverter.ToDouble(bwwg, 0);
                    continue;
                case 17:
                    ReadRecordData(reader, 2);
                    // Only a byte equal to exactly 1 enables iterative calculation; 2 leaves it
                    // disabled.
                    formulaSettings.EnableIterativeCalculation = (bwwg[0] == 1);
                    continue;
                case 94:
                    ReadRecordData(reader, 0);
                    formulaSettings.cfkl(true);
                    continue;
                case 95:
                    ReadRecordData(reader, 2);
                    formulaSettings.CalculateOnSave = (bwwg[0] == 1);
                    continue;
                case 20:
                    ReadHeaderFooter(reader, cavt.cbnj(), true);
                    continue;
                case 21:
                    ReadHeaderFooter(reader, cavt.cbnj(), false);
                    continue;
                case 26:
                    ReadPageBreaks(reader, null, bwvu.cjae());
                    continue;
                case 27:
                    ReadPageBreaks(reader, bwvu.cjad(), null);
                    continue;
                case 28:
                    ReadComment(reader);
                    continue;
                case 29:
                    if (viewState.Selections == null)
                    {
                        viewState.Selections = new CellReferenceCollection(bwvu.cizw());
                    }
                    ReadSelectionAreas(reader, viewState.Panes != null, viewState.Selections);
                    continue;
                case 38:
                    {
                        ReadRecordData(reader, 8);
                        double margin = System.BitConverter.ToDouble(bwwg, 0);
                        // Margins outside 0 to 49 are replaced by 0: -0.5 and 50 both become 0,
                        // while 49 is kept. NaN fails both comparisons and is stored as read.
                        if (margin < 0d || margin > 49d)
                        {
                            margin = 0d;
                        }
                        cavt.cbnj().LeftMarginInch = margin;
                        continue;
                    }
                case 39:
                    {
                        ReadRecordData(reader, 8);
                        double margin = System.BitConverter.ToDouble(bwwg, 0);
                        if (margin < 0d || margin > 49d)
                        {
                            margin = 0d;
                        }
                        cavt.cbnj().RightMarginInch = margin;
                        continue;
                    }
                case 40:
                    {
                        ReadRecordData(reader, 8);
                        double margin = System.BitConverter.ToDouble(bwwg, 0);
                        if (margin < 0d || margin > 49d)
                        {
                            margin = 0d;
                        }
                        cavt.cbnj().TopMarginInch = margin;
                        continue;
                    }
                case 41:
                    {
                        ReadRecordData(reader, 8);
                        double margin = System.BitConverter.ToDouble(bwwg, 0);
                        if (margin < 0d || margin > 49d)
                        {
                            margin = 0d;
                        }
                        cavt.cbnj().BottomMarginInch = margin;
                        continue;
                    }
                case 42:
                    ReadPrintHeadings(reader);
                    continue;
                case 43:
                    ReadPrintGridlines(reader);
                    continue;
                case 77:
                    ReadPrinterSettings(reader);
                    continue;
                case 23:
                    OnIgnoredRecord(reader);
                    continue;
                case 549:
                    // The row-height and column-width cases clear bwvx, so the next drawing block
                    // (type 236) builds a fresh ColumnIndex.
                    bwvx = null;
                    ReadRowHeight(reader);
                    continue;
                case 85:
                    bwvx = null;
                    ReadColumnWidth(reader);
                    continue;
                case 125:
                    bwvx = null;
                    ReadColumnWidths(reader, columnWidths);
                    continue;
                case 174:
                    ReadScenarios(reader);
                    continue;
                case 129:
                    ReadRecordData(reader, 2);
                    // Bit 16 turns the sheet into a Dialog. Bit 256 clear means percent scaling.
                    // Clear bits 64 and 128 set cgcn and cgco to false, while set bits leave those
                    // two values unchanged. Example: 0x0110 gives a Dialog sheet with
                    // IsPercentScale false.
                    bwvu.ciyg = System.BitConverter.ToInt16(bwwg, 0);
                    if ((bwvu.ciyg & 16) != 0)
                    {
                        bwvu.Type = SheetType.Dialog;
                    }
                    if ((bwvu.ciyg & 256) == 0)
                    {
                        cavt.cbnj().IsPercentScale = true;
                    }
                    else
                    {
                        cavt.cbnj().IsPercentScale = false;
                    }
                    if ((bwvu.ciyg & 64) == 0)
                    {
                        bwvu.ciyz.cgcn = false;
                    }
                    if ((bwvu.ciyg & 128) == 0)
                    {
                        bwvu.ciyz.cgco = false;
                    }
                    continue;
                case 131:
                    ReadRecordData(reader, 2);
                    // Any nonzero byte in the two-byte value turns centering on.
                    if (bwwg[0] == 0 && bwwg[1] == 0)
                    {
                        cavt.cbnj().CenterHorizontally = false;
                        continue;
                    }
                    cavt.cbnj().CenterHorizontally = true;
                    continue;
                case 132:
                    ReadRecordData(reader, 2);
                    if (bwwg[0] == 0 && bwwg[1] == 0)
                    {
                        cavt.cbnj().CenterVertically = false;
                        continue;
                    }
                    cavt.cbnj().CenterVertically = true;
                    continue;
                case 144:
                    ReadSortSettings(reader);
                    continue;
                case 153:
                    {
                        bwvx = null;
                        ReadRecordData(reader, 2);
                        // With k = PixelsToWidthUnits(bwvm), a raw value below 256 + k is divided
                        // by 256 + k; otherwise the result is (raw - k) / 256. Example with k =
                        // 20: 2580 gives 10, and 100 gives about 0.36. Negative results become 0.
                        ushort defaultWidth = System.BitConverter.ToUInt16(bwwg, 0);
                        standardWidth = 0d;
                        if (256 + ColumnWidthConverter.PixelsToWidthUnits(bwvm) > defaultWidth)
                        {
                            standardWidth = defaultWidth / (256d + ColumnWidthConverter.PixelsToWidthUnits(bwvm));
                        }
                        else
                        {
                            standardWidth = (defaultWidth - ColumnWidthConverter.PixelsToWidthUnits(bwvm)) / 256d;
                        }
                        if (standardWidth < 0d)
                        {
                            standardWidth = 0d;
                        }
                        cavt.Columns.ccvz(standardWidth);
                        continue;
                    }
                case 157:
                    {
                        ReadRecordData(reader, 0);
                        // The filter range comes from a sheet-scoped name found by a string-table
                        // key. If its 13-byte formula has 59 at byte 2 and 255 at bytes 3 and 4,
                        // bytes 3-4 are overwritten with amyl's 16-bit result. A missing name or
                        // range leaves AutoFilter untouched.
                        Cells.Name filterName = bwvm.cjcq.cgam(StringTable.xjd(-301089900), bwvu.Index);
                        if (filterName == null)
                        {
                            continue;
                        }
                        buffer = filterName.cfze();
                        if (buffer.Length == 13 && buffer[2] == 59 && buffer[3] == 255 && buffer[4] == 255)
                        {
                            System.Array.Copy((System.Array)System.BitConverter.GetBytes(bwvm.cjev().amyl(bwvm.cjey(), bwvu.Index)), 0, (System.Array)buffer, 3, 2);
                        }
                        Range filterRange = filterName.GetRange();
                        if (filterRange == null)
                        {
                            continue;
                        }
                        bwvu.AutoFilter.cbgx(filterRange);
                        continue;
                    }
                case 155:
                    // Only the two bytes after the type are skipped here.
                    reader.SeekRelative(2);
                    continue;
                case 158:
                    ReadRecordData(reader, 0);
                    ReadFilterCriteria(0, bwvu.AutoFilter);
                    // ReadFilterCriteria parses the body from offset 0 into this sheet's
                    // AutoFilter.
                    continue;
                case 2174:
                    ReadAutoFilter(reader);
                    continue;
                case 160:
                    {
                        ReadRecordData(reader, 4);
                        zoomSet = true;
                        // The zoom is numerator * 100 / denominator in integer arithmetic, so 3/4
                        // gives 75. A zero denominator sets no zoom, but zoomSet is still true.
                        ushort numerator = System.BitConverter.ToUInt16(bwwg, 0);
                        ushort denominator = System.BitConverter.ToUInt16(bwwg, 2);
                        if (denominator != 0)
                        {
                            viewState.SetZoom(numerator * 100 / denominator);
                        }
                        continue;
                    }
                case 161:
                    if ((bwvo & LoadDataFilterOptions.SheetSettings) == 0)
                    {
                        SkipRecord(reader);
                        continue;
                    }
                    ReadRecordData(reader, 0);
                    cavt.cbnj().cgeg(bwwg);
                    // The next type is read ahead: a 2204 record is read as header/footer data for
                    // the same page setup, and any other type is stepped back so the loop reads it
                    // normally.
                    bwwe = reader.ReadUInt16(bwvs);
                    if (bwwe == 2204)
                    {
                        ReadHeaderFooter(cavt.cbnj(), reader, null);
                        continue;
                    }
                    reader.SeekRelative(-2);
                    continue;
                case 176:
                    ReadPivotTables(reader);
                    continue;
                case 233:
                    ReadMultiPartRecords(reader);
                    continue;
                case 440:
                    ReadHyperlinkRecord(reader);
                    continue;
                case 426:
                    ReadWorksheetView(reader);
                    continue;
                case 215:
                    // Drains the rows still pending: SeekRowForward(int.MaxValue) walks every
                    // remaining index entry, and ResetRowIndex then empties the index before the
                    // record is skipped.
                    bwvq.cisg.aocx();
                    cawr();
                    SeekRowForward(int.MaxValue);
                    ResetRowIndex();
                    SkipRecord(reader);
                    continue;
                case 36:
                    SkipRecord2(reader);
                    continue;
                case 6:
                case 1030:
                    if (!cawb && (cawa || cavz))
                    {
                        ReadCellValue(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 513:
                    if (cavu)
                    {
                        ReadColumnVisibility(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 516:
                    if (cavv)
                    {
                        ReadStringCell(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 214:
                    if (cavv)
                    {
                        ReadStringArrayCell(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 520:
                    bwvy = null;
                    // bwvv is set only by the cavm path of ReadSheet, so cawo runs at most once
                    // per sheet. bwvy is cleared so the next drawing block rebuilds its row state.
                    if (bwvv)
                    {
                        bwvv = false;
                        cawo(bwvu);
                    }
                    if (cavz)
                    {
                        ReadColumnInfo(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 7:
                    // TryReadRecord returning true ends this sheet's loop at once, without the
                    // type-10 finishing steps.
                    if (TryReadRecord(reader))
                    {
                        return;
                    }
                    continue;
                case 515:
                    if (cavw)
                    {
                        ReadDoubleCell(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 517:
                    if (cavx || cavy)
                    {
                        ReadColumnStyle(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 638:
                    if (cavw)
                    {
                        ReadIntegerCell(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 189:
                    if (cavw)
                    {
                        ReadIntegerCells(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 190:
                    if (cavu)
                    {
                        ReadColumnFlags(reader, columnWidths);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 2146:
                    ReadSheetInfo(reader, null);
                    continue;
                case 2150:
                    ReadDrawingObjects(reader, bwvu.cjaf());
                    continue;
                case 229:
                    ReadMergedAreas2(reader);
                    continue;
                case 93:
                    SkipRecordBody(reader);
                    continue;
                case 236:
                    // AutoFitRows runs at most once per sheet, at the first drawing block or at
                    // the type-10 record, whichever comes first, and only when AutoFitterOptions
                    // is set.
                    if (autoFitPending)
                    {
                        if (bwvp != null && bwvp.AutoFitterOptions != null)
                        {
                            bwvu.AutoFitRows(bwvp.AutoFitterOptions);
                        }
                        autoFitPending = false;
                    }
                    if ((bwvo & LoadDataFilterOptions.Drawing) != 0)
                    {
                        // The cached column index and row state are reused across drawing blocks
                        // until a width or column record clears them.
                        if (bwvx == null)
                        {
                            bwvx = new ColumnIndex(cavt, 255);
                        }
                        else
                        {
                            cavt.cbmh = bwvx;
                        }
                        if (bwvy == null)
                        {
                            cavt.Rows.chos(RowFlags.None);
                            bwvy = cavt.Rows.chon;
                        }
                        else
                        {
                            cavt.Rows.chon = bwvy;
                        }
                        ShapeRecordLoader shapeLoader = new ShapeRecordLoader(this, reader, bwvm, bwvu, bwvu);
                        shapeLoader.caev();
                        bwwx = shapeLoader.caes;
                        cavt.cbnl();
                        cavt.Rows.chot();
                        continue;
                    }
                    // With the Drawing filter bit clear, ReadScenarioBlock consumes the record
                    // instead.
                    ReadScenarioBlock(reader);
                    continue;
                case 253:
                    if (cavv)
                    {
                        ReadNumberCell(reader);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 65:
                    // When ReadPane returns true, the pane settings just created are discarded.
                    if (ReadPane(reader, viewState.EnsurePanes()))
                    {
                        viewState.Panes = null;
                    }
                    continue;
                case 60:
                    SkipRecord(reader);
                    continue;
                case 10:
                    // Closing record: after its two bytes, pending row work is flushed, the
                    // deferred auto-fit runs, and the view is finalised with zoomSet before
                    // returning.
                    reader.SeekRelative(2);
                    cawr();
                    SeekRowForward(int.MaxValue);
                    if (autoFitPending)
                    {
                        if (bwvp != null && bwvp.AutoFitterOptions != null)
                        {
                            bwvu.AutoFitRows(bwvp.AutoFitterOptions);
                        }
                        autoFitPending = false;
                    }
                    FinalizeWorksheetView(zoomSet);
                    return;
                case 432:
                    ReadConditionalFormattingCollection(reader);
                    continue;
                case 2169:
                    ReadConditionalFormatting(reader);
                    continue;
                case 2171:
                    ReadConditionalFormatting2(reader);
                    continue;
                case 18:
                    ReadRecordData(reader, 2);
                    // A zero byte allows editing, so any nonzero value marks content as protected.
                    // Cases 221 and 99 use the same rule.
                    bwvu.cizp().AllowEditingContent = (bwwg[0] == 0);
                    continue;
                case 221:
                    ReadRecordData(reader, 2);
                    bwvu.cizp().AllowEditingScenario = (bwwg[0] == 0);
                    continue;
                case 99:
                    ReadRecordData(reader, 2);
                    bwvu.cizp().AllowEditingObject = (bwwg[0] == 0);
                    continue;
                case 19:
                    ReadRecordData(reader, 0);
                    // Bodies shorter than two bytes are ignored.
                    if (bwwf < 2)
                    {
                        continue;
                    }
                    bwvu.cizp().cgvu(System.BitConverter.ToUInt16(bwwg, 0));
                    continue;
                case 429:
                    ReadObjects(reader);
                    continue;
                case 434:
                    {
                        // The header record is followed by validationCount records, with the count
                        // taken from offset 14 when at least 18 bytes are present. Each following
                        // record's two type bytes are skipped, then the record is parsed or
                        // skipped so the stream stays aligned whether or not validations are
                        // loaded.
                        bool loadValidations = (bwvo & LoadDataFilterOptions.DataValidation) != 0;
                        ReadRecordData(reader, 4);
                        if (loadValidations)
                        {
                            bwvu.ciyw.cimr(bwwg);
                        }
                        int validationCount = (bwwg.Length >= 18) ? System.BitConverter.ToInt32(bwwg, 14) : 0;
                        for (int index = 0; index < validationCount; index++)
                        {
                            reader.SeekRelative(2);
                            if (loadValidations)
                            {
                                ReadRecordData(reader, 0);
                                DataValidationRecord validationRecord = new DataValidationRecord(bwvu);
                                Validation validation = validationRecord.ReadValidation(bwwg, (int)bwwf);
                                if (validation != null)
                                {
                                    bwvu.ciyw.cimr(validation);
                                }
                            }
                            else
                            {
                                SkipRecord(reader);
                            }
                        }
                        continue;
                    }
                case 442:
                    ReadSheetName(reader);
                    continue;
                case 2151:
                    ReadRecordData(reader, 13);
                    if (bwwg[12] != 2)
                    {
                        continue;
                    }
                    bwvu.cizp().cgvu(bwwg);
                    continue;
                case 2152:
                    ReadProtectedRanges(reader);
                    continue;
                case 574:
                    viewState = ReadSheetView2(reader, viewState);
                    continue;
                case 2187:
                    ReadSheetView(reader, viewState);
                    continue;
                case 2161:
                    {
                        ReadRecordData(reader, 13);
                        // A 2161 record with byte 12 equal to 5 starts a table block, and cjbx
                        // keeps the largest table id seen. Any other 2161 record is stored raw, as
                        // 2 type bytes and 2 length bytes followed by the body: bwwf 20 gives a
                        // 24-byte array.
                        if (bwwg[12] == 5)
                        {
                            if (bwwg.Length >= 27)
                            {
                                int tableId = System.BitConverter.ToInt32(bwwg, 23);
                                if (tableId > bwvm.cjbx)
                                {
                                    bwvm.cjbx = tableId;
                                }
                            }
                            ReadTableRecords(reader);
                            continue;
                        }
                        if (bwvu.cjbl() == null)
                        {
                            bwvu.cizs(new ArrayList());
                        }
                        byte[] recordBytes = new byte[bwwf + 4];
                        System.Array.Copy((System.Array)System.BitConverter.GetBytes(bwwe), 0, (System.Array)recordBytes, 0, 2);
                        System.Array.Copy((System.Array)System.BitConverter.GetBytes(bwwf), 0, (System.Array)recordBytes, 2, 2);
                        System.Array.Copy((System.Array)bwwg, 0, (System.Array)recordBytes, 4, bwwg.Length);
                        bwvu.cjbl().Add(recordBytes);
                        continue;
                    }
                case 2167:
                    ReadTableProperties(reader);
                    continue;
                case 2162:
                case 2168:
                    ReadTable(reader);
                    continue;
                case 2165:
                    if ((bwvo & LoadDataFilterOptions.Table) != 0)
                    {
                        if (bwvu.cjbl() == null)
                        {
                            bwvu.cizs(new ArrayList());
                        }
                        // PrependRecordHeader is called before bwwg is stored; the list then holds
                        // bwwg as it stands after that call.
                        PrependRecordHeader(reader, (int)bwwe);
                        bwvu.cjbl().Add(bwwg);
                        continue;
                    }
                    SkipRecord(reader);
                    continue;
                case 1048:
                    ReadNamedBlob(reader);
                    continue;
                case 2197:
                    {
                        ReadRecordData(reader, 13);
                        DataSorter sorter = null;
                        // The sort kind is bits 3-5 of byte 12: 0x10 gives 2, the AutoFilter's
                        // sorter, and 0 gives the sheet-level sorter. Other kinds leave the record
                        // read but unused.
                        int sorterKind = bwwg[12] >> 3 & 7;
                        if (sorterKind == 2)
                        {
                            sorter = bwvu.AutoFilter.Sorter;
                        }
                        else if (sorterKind == 0)
                        {
                            sorter = bwvu.cjak();
                        }
                        if (sorter == null)
                        {
                            continue;
                        }
                        bwxj(sorter, reader);
                        continue;
                    }
                case 239:
                    ReadMergedAreas(reader);
                    continue;
            }
            if (reader.endOfStream)
            {
                return;
            }
            // Default path for unhandled types: the 16-bit length is read and the body is skipped
            // by that many bytes.
            bwwf = reader.ReadUInt16(bwvs);
            reader.SeekRelative((int)bwwf);
        }
    }
    protected override object ReadRecordKey(FormulaCell cell)
    {
        // Puts avdb above a low byte holding avdc: avdb 5 and avdc 3 give 1283.
        return cell.avdb << 8 | cell.avdc;
    }
    protected override object ReadRecordKeyFromBytes(byte[] data)
    {
        // Bytes 3 and 4 fill bits 8-15 and 16-23, and byte 5 fills bits 0-7. If WriteInt16 stores
        // the low byte first, row 300 with column 7 gives 300 << 8 | 7 = 76807, the same value
        // ReadRecordKey builds from a 300 and a 7.
        return data[3] << 8 | (data[4] << 16) | data[5];
    }
    protected override void WriteRecordHeader(byte[] data, int row, int column)
    {
        // The row is cast to a 16-bit value at offset 3. The column is cast to a byte, so only its
        // low 8 bits are kept: 257 becomes 1.
        ValueConverter.WriteInt16(data, 3, (short)row);
        data[5] = (byte)column;
    }
    /// <summary>
    /// Positions the loader on a row and returns whether it can be processed. cawd ends up as the
    /// matching index entry, or as the scratch entry cavo carrying the requested row. Requesting
    /// the current row again returns the negation of cawc, without moving. Forward requests go
    /// through SeekRowForward; backward requests walk the index down from bwxd. Example: index rows
    /// {2, 5, 9} with the cursor on 9, request 4: steps down to 5, then to 2, then moves the cursor
    /// back to 1 and uses cavo.
    /// </summary>
    internal override bool SeekRow(int row)
    {
        bwxb = true;
        if (bwxa == row)
        {
            if (cawc)
            {
                return false;
            }
            return true;
        }
        // Work for the previous row is completed with cawr before the cursor moves.
        cawr();
        if (bwxc > 0)
        {
            if (row > bwxa)
            {
                if (!SeekRowForward(row))
                {
                    bwxa = row;
                    cavo.yyf = row;
                    cawd = cavo;
                }
            }
            else
            {
                // Clamps a cursor left past the end by SeekRowForward back to the last entry.
                if (bwxd >= bwxc)
                {
                    bwxd = bwxc - 1;
                }
                cawd = bwvt[bwxd];
                bwxa = cawd.yyf;
                if (row < bwxa)
                {
                    if (bwxd > 0)
                    {
                        bwxd--;
                        while (true)
                        {
                            cawd = bwvt[bwxd];
                            bwxa = cawd.yyf;
                            if (bwxa == row)
                            {
                                break;
                            }
                            if (bwxa < row)
                            {
                                bwxd++;
                                bwxa = row;
                                cavo.yyf = row;
                                cawd = cavo;
                                break;
                            }
                            if (bwxd == 0)
                            {
                                bwxa = row;
                                cavo.yyf = row;
                                cawd = cavo;
                                break;
                            }
                            bwxd--;
                        }
                    }
                    else
                    {
                        bwxa = row;
                        cavo.yyf = row;
                        cawd = cavo;
                    }
                }
                else if (row > bwxa)
                {
                    bwxd++;
                    bwxa = row;
                    cavo.yyf = row;
                    cawd = cavo;
                }
            }
        }
        else
        {
            bwxa = row;
            cavo.yyf = row;
            cawd = cavo;
        }
        // When cavm is set, cavn.StartRow can refuse the row; cawc then records the refusal, and a
        // repeated request for the same row returns false without retrying.
        if (cavm && !cavn.StartRow(row))
        {
            cawc = true;
            return false;
        }
        return cawq();
    }
    /// <summary>
    /// Advances the cursor toward row and returns true only when an index entry for exactly that
    /// row is reached, leaving cawd and bwxa on it. An entry equal to the current row is stepped
    /// past first. Entries below row are processed on the way (cawq, then cawr when it succeeds),
    /// subject to StartRow when cavm is set. Example: index {2, 5, 9} after a reset, row 9: rows 2
    /// and 5 are processed and true is returned on 9, which is left to the caller.
    /// </summary>
    private bool SeekRowForward(int row)
    {
        if (bwxd >= bwxc)
        {
            return false;
        }
        cawd = bwvt[bwxd];
        if (cawd.yyf == bwxa)
        {
            bwxd++;
            if (bwxd == bwxc)
            {
                return false;
            }
            cawd = bwvt[bwxd];
        }
        bwxa = cawd.yyf;
        if (bwxa == row)
        {
            return true;
        }
        if (bwxa > row)
        {
            return false;
        }
        while (true)
        {
            // Passing int.MaxValue, as the type-10 and type-215 cases do, processes every
            // remaining entry and returns false.
            if (!cavm || cavn.StartRow(bwxa))
            {
                if (cawq())
                {
                    cawr();
                }
            }
            bwxd++;
            if (bwxd == bwxc)
            {
                break;
            }
            cawd = bwvt[bwxd];
            bwxa = cawd.yyf;
            if (bwxa == row)
            {
                return true;
            }
            if (bwxa > row)
            {
                break;
            }
        }
        return false;
    }
    private void ResetRowIndex()
    {
        // An empty index makes SeekRow use the scratch entry. int.MinValue ensures no requested
        // row matches the current one.
        bwxc = 0;
        bwxd = 0;
        bwxa = int.MinValue;
    }
    /// <summary>
    /// Handles type-36 records; the method is virtual, so a derived loader can override what
    /// happens to them.
    /// </summary>
    internal virtual void SkipRecord2(BinaryStreamReader reader)
    {
        SkipRecord(reader);
    }
}
