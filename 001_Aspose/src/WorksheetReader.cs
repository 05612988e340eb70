/*
 * Turns one worksheet's binary record stream into the in-memory worksheet. ReadWorksheet reads
 * record type ids one at a time, hands each known id to a reader, and skips any other record by
 * its length. Nested structures such as views, filters, conditional formats, validations,
 * sparklines and scenarios are read by methods that loop over child records until their own end
 * marker and then return to the caller's loop. Every reader shares the stream and the scratch
 * fields data, recordType and recordLength, so a body must be decoded before the next read
 * replaces it. Cell records go through ReadSheetData into the SetCell overrides.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Reads one sheet's records on top of BaseRecordReader. Cell-level state such as cavt, cawc, cawd,
/// cawf and bfwf comes from the base class. The overrides below supply the key scheme for formula
/// cells and decide where cell values go before the base class stores them.
/// </summary>
internal sealed class WorksheetReader : BaseRecordReader
{
    /// <summary>
    /// Record 35 sets this from its two-byte body, and record 36 sets it to -1 while its body is
    /// skipped. ReadLinkedFile compares it with 3586 and 3843 to choose the file name it stores, so
    /// those records must come before the linked-file record to have any effect.
    /// </summary>
    internal int RecordVariant;

    /// <summary>
    /// Connection passed to the constructor. The workbook and load context below are taken from its
    /// bjvc and bjvd members, and ReadWorksheet gives its bspg member the current stream when bspg
    /// is set.
    /// </summary>
    [FieldFlag]
    private readonly ConnectionSource source;

    /// <summary>
    /// Workbook whose Worksheets collection supplies the Dxfs list, defined names, rich values and
    /// the size metrics used by several readers.
    /// </summary>
    [FieldFlag]
    private readonly Workbook workbook;

    /// <summary>
    /// Load context. Its DataFilter decides which cell kinds are kept, and its GetSheetIndex maps
    /// the raw style ids found in cell, row and column records.
    /// </summary>
    [FieldFlag]
    private readonly WorkbookLoadContext loadContext;

    /// <summary>
    /// Current worksheet, record stream and sheet context. They are assigned at the top of each
    /// ReadWorksheet call, so every private reader assumes a ReadWorksheet call is in progress.
    /// </summary>
    [FieldFlag]
    private Worksheet worksheet;

    [FieldFlag]
    private RecordStream stream;

    [FieldFlag]
    private SheetContext3 sheetContext;

    /// <summary>
    /// Scratch state shared by every reader: recordType holds the last id from agfr, data the last
    /// body read, and recordLength the last length read for skipping. Nested readers overwrite
    /// data, so a caller must finish with a body before it calls another reader.
    /// </summary>
    private int recordType;

    private byte[] data;

    private int recordLength;

    /// <summary>
    /// Set by the sheet-properties record (147). ReadPageSetup uses it to choose between
    /// fit-to-page counts and a plain zoom, so the properties record has to be read before page
    /// setup for the fit values to be kept.
    /// </summary>
    private bool fitToPages;

    /// <summary>
    /// Count of anchored areas from record 428 that are still waiting for cell values.
    /// ReadSheetData increments it and TryAssignToPendingArea decrements it. While it is zero, the
    /// SetCell overrides skip the area search entirely.
    /// </summary>
    private int pendingAreaCount;

    /// <summary>
    /// Rich value announced by record 50 for the next cell. TrySetRichValue or SetFormulaCell
    /// consume it, and a shared-string index cell (record 7) clears it, so it applies to at most
    /// one cell.
    /// </summary>
    private CellRichValue richValue;

    /// <summary>
    /// The base class receives the workbook's Worksheets collection and the load settings from the
    /// same connection, so this reader and its base work on one workbook.
    /// </summary>
    internal WorksheetReader(ConnectionSource connection) : base(connection.bjvc.Worksheets, connection.bjvd.LoadSettings)
    {
        source = connection;
        workbook = connection.bjvc;
        loadContext = connection.bjvd;
    }

    ///<summary>
	///Worksheet 流读取
	///</summary>
    internal void ReadWorksheet(SheetContext3 context, RecordStream recordStream)
    {
        // The stream is handed to bspg only when that member exists, so that helper reads from the
        // same position as this reader.
        if (source.bspg != null)
        {
            source.bspg.blgn = recordStream;
        }

        // The worksheet comes from the context's mac member, and the base field cavt is pointed at
        // its Cells so that cell records land in this sheet.
        sheetContext = context;
        worksheet = context.mac;
        cavt = worksheet.Cells;
        stream = recordStream;
        // Stays true until the first sheet-data begin record (145). The one-time cell setup below
        // runs only at that point, and the end-of-sheet branch calls cawp() only if that setup has
        // happened.
        bool firstSheetData = true;
        while (true)
        {
            // Each pass reads one record id. Readers that return leave the stream at the next id,
            // so the loop can always start with agfr.
            recordType = stream.agfr();
            switch (recordType)
            {
                // End of the worksheet and one of the normal exits. The marker is stepped over
                // with agfs(1) instead of a length read.
                case 0x82:
                    if (!firstSheetData && !cawb)
                    {
                        cawp();
                    }

                    stream.agfs(1);
                    return;
                case 147:
                    ReadSheetProperties();
                    continue;
                case 133:
                    ReadWorksheetViews();
                    continue;
                case 0x1A6:
                    ReadSheetViews();
                    continue;
                case 485:
                    ReadSheetFormatProperties();
                    continue;
                case 60:
                    ReadColumnInfo();
                    continue;
                case 145:
                    // The storage setup runs once per sheet. With cavm set, it depends on
                    // cawo(worksheet) and uses smaller initial sizes (128, 128, 16) than the
                    // default path (4096, 4096, 64). Both paths then pass the load filter to uup.
                    if (firstSheetData)
                    {
                        firstSheetData = false;
                        if (cavm)
                        {
                            if (cawo(worksheet))
                            {
                                cavt.cbmz(128, 128, 16);
                                this.uup(cavt, loadContext.DataFilter);
                            }
                        }
                        else
                        {
                            cavt.cbmz(4096, 4096, 64);
                            this.uup(cavt, loadContext.DataFilter);
                        }
                    }

                    stream.agfs(1);
                    // With cawb set, the sheet data is not parsed here. The loop continues, and
                    // each cell record falls to the default branch, which skips it by length.
                    if (cawb)
                    {
                        continue;
                    }

                    // ReadSheetData returns true when it meets the sheet-data end record (146),
                    // and the outer loop continues. False means a row or cell record was too
                    // short, and the whole worksheet read stops. cawr runs in both cases.
                    bool hasMore = ReadSheetData();
                    cawr();
                    if (hasMore)
                    {
                        continue;
                    }

                    return;
                case 0xA1:
                    ReadAutoFilter();
                    continue;
                case 678:
                    ReadProtectionPassword();
                    continue;
                case 535:
                    ReadSheetProtection();
                    continue;
                case 680:
                    ReadProtectedRangeIso();
                    continue;
                case 536:
                    ReadProtectedRange();
                    continue;
                case 177:
                    ReadMergedCells();
                    continue;
                case 392:
                    this.ReadHorizontalPageBreaks(worksheet.cjad());
                    continue;
                case 394:
                    this.ReadVerticalPageBreaks(worksheet.cjae());
                    continue;
                case 476:
                    this.ReadPageMargins(worksheet.cjaf());
                    continue;
                case 477:
                    this.ReadPrintOptions(worksheet.cjaf());
                    continue;
                case 478:
                    this.ReadPageSetup(worksheet.cjaf(), null);
                    continue;
                case 479:
                    this.ReadHeaderFooter(worksheet.cjaf());
                    continue;
                case 494:
                    ReadHyperlink();
                    continue;
                // ReadConditionalFormatting returns true only when it meets record id 0 inside its
                // block. The worksheet read then ends here; otherwise the outer loop resumes.
                case 461:
                    if (!ReadConditionalFormatting())
                    {
                        continue;
                    }

                    return;
                case 1135:
                    ReadExtendedConditionalFormatting();
                    continue;
                case 573:
                    ReadDataValidations();
                    continue;
                // Records 550, 551, 552 and 0x232 each hold a single counted string at offset 0,
                // stored on the sheet context in mah, maf, mag and mai respectively.
                case 550:
                    data = stream.agfz();
                    context.mah = BinaryRecordCodec.ReadStringAt(data, 0);
                    continue;
                case 551:
                    data = stream.agfz();
                    context.maf = BinaryRecordCodec.ReadStringAt(data, 0);
                    continue;
                case 552:
                    data = stream.agfz();
                    context.mag = BinaryRecordCodec.ReadStringAt(data, 0);
                    continue;
                case 0x232:
                    data = stream.agfz();
                    context.mai = BinaryRecordCodec.ReadStringAt(data, 0);
                    continue;
                case 625:
                    this.ReadStringPair();
                    continue;
                case 639:
                    ReadDataSourceEntry();
                    continue;
                case 644:
                    ReadControlShape();
                    continue;
                case 1054:
                    ReadExtendedDataValidations();
                    continue;
                case 1041:
                    ReadSparklineGroup();
                    continue;
                case 500:
                    ReadScenarios();
                    continue;
                // Record 35 carries a two-byte value for RecordVariant. Record 36 resets it to -1,
                // and its body is skipped.
                case 35:
                    data = stream.agfz();
                    this.RecordVariant = BitConverter.ToUInt16(data, 0);
                    continue;
                case 36:
                    this.RecordVariant = -1;
                    recordLength = stream.agft();
                    stream.agfs(recordLength);
                    continue;
                case 0x439:
                    this.ReadLinkedFile();
                    continue;
                case 0xC00:
                    this.ReadSheetGuid();
                    continue;
            }

            // Any id not handled above is skipped by reading its length and jumping over that many
            // bytes, so an unknown record never stops the read.
            recordLength = stream.agft();
            stream.agfs(recordLength);
        }
    }

    /// <summary>
    /// Looks up a FilePathInfo in the context's mae table, keyed by the short string at offset 4.
    /// Only a found entry is touched. Its fileName is replaced from the string table when
    /// RecordVariant is 3586 or 3843 and left as is otherwise. The entry is then appended to mal,
    /// which is created on first use, so a repeated record appends the same entry again.
    /// </summary>
    private void ReadLinkedFile()
    {
        this.data = this.stream.agfz();
        string key = BinaryRecordCodec.ReadShortString(this.data, 4);
        FilePathInfo info = (FilePathInfo)this.sheetContext.mae[key];
        if (info != null)
        {
            switch (this.RecordVariant)
            {
                case 3586:
                    info.fileName = StringTable.xjd(-301089762);
                    break;
                case 3843:
                    info.fileName = StringTable.xjd(-301089687);
                    break;
            }

            if (this.sheetContext.mal == null)
            {
                this.sheetContext.mal = new ArrayList();
            }

            this.sheetContext.mal.Add(info);
        }
    }

    /// <summary>
    /// Reads two counted strings back to back. Each takes a 4-byte count plus two bytes per
    /// character, so a key "abc" moves the offset from 0 to 10 before the value is read. A null
    /// string advances only past the 4 count bytes. The pair goes into mak, created on first use,
    /// and a repeated key replaces the earlier value.
    /// </summary>
    private void ReadStringPair()
    {
        this.data = this.stream.agfz();
        int offset = 0;
        string key = BinaryRecordCodec.ReadStringAt(this.data, offset);
        offset += 4 + (key == null ? 0 : key.Length * 2);
        string value = BinaryRecordCodec.ReadStringAt(this.data, offset);
        offset += 4 + (value == null ? 0 : value.Length * 2);
        if (this.sheetContext.mak == null)
        {
            this.sheetContext.mak = new Hashtable();
        }

        this.sheetContext.mak[key] = value;
    }

    /// <summary>
    /// Only a body of exactly 16 bytes is accepted. It is converted by Base64Helper2.bvvb,
    /// upper-cased and stored in cixs; any other length leaves cixs unchanged.
    /// </summary>
    private void ReadSheetGuid()
    {
        this.data = this.stream.agfz();
        if (this.data.Length == 16)
        {
            this.worksheet.cixs = Base64Helper2.bvvb(this.data).ToUpper();
        }
    }

    /// <summary>
    /// Builds one sparkline group from the group record, then reads its child sparkline records
    /// until id 1059. The group is registered with the worksheet through ciyk.ccql before any field
    /// is set. Line type with zero plotting of empty cells is the default if the type byte holds
    /// another value.
    /// </summary>
    private void ReadSparklineGroup()
    {
        this.data = this.stream.agfz();
        Sparkline sparkline;
        CellArea area;
        SparklineGroup group = new SparklineGroup(this.worksheet.cjam());
        this.worksheet.ciyk.ccql(group);
        group.Type = SparklineType.Line;
        group.PlotEmptyCellsType = PlotEmptyCellsType.Zero;
        int offset = 0;
        FormulaHeaderReader header = new FormulaHeaderReader();
        // bapx parses the formula header at the start of the body and returns the offset just past
        // it. Every later field is read relative to that offset.
        offset = header.bapx(this.data, offset);
        group.ccpm = BitConverter.ToInt16(this.data, offset);
        offset += 2;
        // The first header formula becomes ccpy only when bit 0 of the flags word ccpm is set and
        // the header actually produced a formula.
        if ((group.ccpm & 1) != 0 && header.bapv != null && header.bapv.Length > 0)
        {
            group.ccpy = header.bapv[0];
        }

        // Eight colors follow, 8 bytes each, in the order series, negative, horizontal axis,
        // markers, first, last, high and low point. The offset moves by 8 for each one even when
        // blgz reports it missing; a missing color only leaves that property unset.
        bool seriesMissing = false;
        CellColor2 seriesColor = ColorReader2.blgz(this.data, offset, false, out seriesMissing);
        offset += 8;
        if (!seriesMissing)
        {
            group.SeriesColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, seriesColor);
        }

        bool negativeMissing = false;
        CellColor2 negativeColor = ColorReader2.blgz(this.data, offset, false, out negativeMissing);
        offset += 8;
        if (!negativeMissing)
        {
            group.NegativePointsColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, negativeColor);
        }

        bool axisMissing = false;
        CellColor2 axisColor = ColorReader2.blgz(this.data, offset, false, out axisMissing);
        offset += 8;
        if (!axisMissing)
        {
            group.HorizontalAxisColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, axisColor);
        }

        bool markersMissing = false;
        CellColor2 markersColor = ColorReader2.blgz(this.data, offset, false, out markersMissing);
        offset += 8;
        if (!markersMissing)
        {
            group.MarkersColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, markersColor);
        }

        bool firstMissing = false;
        CellColor2 firstColor = ColorReader2.blgz(this.data, offset, false, out firstMissing);
        offset += 8;
        if (!firstMissing)
        {
            group.FirstPointColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, firstColor);
        }

        bool lastMissing = false;
        CellColor2 lastColor = ColorReader2.blgz(this.data, offset, false, out lastMissing);
        offset += 8;
        if (!lastMissing)
        {
            group.LastPointColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, lastColor);
        }

        bool highMissing = false;
        CellColor2 highColor = ColorReader2.blgz(this.data, offset, false, out highMissing);
        offset += 8;
        if (!highMissing)
        {
            group.HighPointColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, highColor);
        }

        bool lowMissing = false;
        CellColor2 lowColor = ColorReader2.blgz(this.data, offset, false, out lowMissing);
        offset += 8;
        if (!lowMissing)
        {
            group.LowPointColor = new CellsColor(this.sheetContext.mao.SourceWorkbook, lowColor);
        }

        // The two axis limits take 8 bytes each and are consumed whether or not they are used.
        // Each is stored only when the group's current axis type for that limit is Custom.
        if (group.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Custom)
        {
            group.ccpz = BitConverter.ToDouble(this.data, offset);
        }

        offset += 8;
        if (group.VerticalAxisMinValueType == SparklineAxisMinMaxType.Custom)
        {
            group.ccqa = BitConverter.ToDouble(this.data, offset);
        }

        offset += 8;
        group.LineWeight = BitConverter.ToDouble(this.data, offset);
        offset += 8;
        // The type byte follows the line weight: 0, 1 and 2 select line, column and stacked, and
        // any other value keeps the Line default set above.
        switch (this.data[offset])
        {
            case 0:
                group.Type = SparklineType.Line;
                break;
            case 1:
                group.Type = SparklineType.Column;
                break;
            case 2:
                group.Type = SparklineType.Stacked;
                break;
        }

        while (true)
        {
            this.recordType = this.stream.agfr();
            switch (this.recordType)
            {
                // Each 1043 record adds one sparkline. Its location is the start row and column of
                // the first area in its header, and its data formula is the first header formula
                // when one exists.
                case 1043:
                    this.data = this.stream.agfz();
                    sparkline = new Sparkline(group.Sparklines);
                    group.Sparklines.ccpi(sparkline);
                    offset = 0;
                    header = new FormulaHeaderReader();
                    offset = header.bapx(this.data, offset);
                    area = header.bapx()[0];
                    sparkline.ccpa(area.StartRow);
                    sparkline.ccpb(area.StartColumn);
                    if (header.bapv != null)
                    {
                        sparkline.ccox = header.bapv[0];
                    }

                    continue;
                // The end record is skipped by its length, and then control returns to
                // ReadWorksheet.
                case 1059:
                    this.recordLength = this.stream.agft();
                    this.stream.agfs(this.recordLength);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Reads the scenario block. The header holds two 16-bit values (chqw, chqx) and an area list.
    /// Child records then open a scenario (502), add input cells to it (504), close it (503) or end
    /// the block (501).
    /// </summary>
    internal void ReadScenarios()
    {
        this.data = this.stream.agfz();
        ScenarioCollection scenarios = this.worksheet.Scenarios;
        scenarios.chqw = BitConverter.ToInt16(this.data, 0);
        scenarios.chqx = BitConverter.ToInt16(this.data, 2);
        scenarios.chqy = BinaryRecordCodec.ReadCellAreaList(this.data, 4);
        Scenario scenario = null;
        while (true)
        {
            this.recordType = this.stream.agfr();
            switch (this.recordType)
            {
                case 502:
                    this.data = this.stream.agfz();
                    scenario = new Scenario();
                    scenarios.chra(scenario);
                    // Scenario layout: flag bytes at offsets 2 and 6, each compared with 1, then
                    // three counted strings from offset 10. Each string advances the offset by 4
                    // plus two bytes per character.
                    int offset = 2;
                    scenario.chqu = this.data[offset] == 1;
                    offset += 4;
                    scenario.chqt = this.data[offset] == 1;
                    offset += 4;
                    scenario.chqr = BinaryRecordCodec.ReadStringAt(this.data, offset);
                    offset += 4 + (scenario.chqr == null ? 0 : scenario.chqr.Length * 2);
                    scenario.chqq = BinaryRecordCodec.ReadStringAt(this.data, offset);
                    offset += 4 + (scenario.Comment == null ? 0 : scenario.Comment.Length * 2);
                    scenario.chqs = BinaryRecordCodec.ReadStringAt(this.data, offset);
                    offset += 4 + (scenario.User == null ? 0 : scenario.User.Length * 2);
                    continue;
                case 504:
                    this.data = this.stream.agfz();
                    // An input cell is decoded even when no scenario is open, but it is attached
                    // only to the open scenario.
                    ScenarioInputCell inputCell = new ScenarioInputCell();
                    if (scenario != null)
                    {
                        scenario.InputCells.chrj(inputCell);
                    }

                    // Input-cell layout: two 32-bit values at 0 and 4, eight bytes that are not
                    // read, a 16-bit value at 16 and a counted string at 18.
                    int position = 0;
                    inputCell.chrb = BitConverter.ToInt32(this.data, position);
                    position += 4;
                    inputCell.chrc = BitConverter.ToInt32(this.data, position);
                    position += 12;
                    inputCell.chre = BitConverter.ToInt16(this.data, position);
                    position += 2;
                    inputCell.chrd = BinaryRecordCodec.ReadStringAt(this.data, position);
                    continue;
                case 503:
                    this.stream.agfs(1);
                    // After a 503 record, further input cells have no scenario to join until the
                    // next 502 record.
                    scenario = null;
                    continue;
                case 501:
                    this.stream.agfs(1);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Reads a block of view entries, each an AutoFilterEntry, until record 425. Child records for
    /// panes, selections, page breaks and print settings apply to whichever entry record 423 opened
    /// last.
    /// </summary>
    internal void ReadSheetViews()
    {
        this.stream.agfs(1);
        // The entry made before any 423 record is never added to the worksheet. Child records that
        // arrive before the first 423 change only this unattached object.
        AutoFilterEntry entry = new AutoFilterEntry(this.worksheet);
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 423:
                    // A 423 record creates an entry and adds it through cjbq().abxd before
                    // decoding it, so the entry is kept whatever its fields hold.
                    entry = new AutoFilterEntry(this.worksheet);
                    this.worksheet.cjbq().abxd(entry);
                    this.data = this.stream.agfz();
                    // Layout: a 16-byte GUID, three 32-bit values, a 32-bit flag word, then the
                    // top-left cell area. The offset advances in that order.
                    int offset = 0;
                    byte[] guidBytes = new byte[16];
                    Array.Copy(this.data, offset, guidBytes, 0, 16);
                    entry.avgc = new Guid(guidBytes);
                    offset += 16;
                    entry.avgj = BitConverter.ToInt32(this.data, offset);
                    offset += 4;
                    entry.avgw(BitConverter.ToInt32(this.data, offset));
                    offset += 4;
                    entry.avhd(BitConverter.ToInt32(this.data, offset));
                    offset += 4;
                    // Single bits of the flag word up to bit 21, plus bits 25 and 29, map to
                    // boolean setters or print options. For instance, bit 6 (64) sets
                    // CenterHorizontally and bit 9 (512) sets PrintGridlines on the entry's page
                    // setup.
                    int flags = BitConverter.ToInt32(this.data, offset);
                    offset += 4;
                    entry.avgx((flags & 1) != 0);
                    entry.avgs((flags & 2) != 0);
                    entry.avgt((flags & 4) != 0);
                    entry.avgu((flags & 8) != 0);
                    entry.avhb((flags & 16) != 0);
                    entry.avgz((flags & 32) != 0);
                    entry.avgr().CenterHorizontally = (flags & 64) != 0;
                    entry.avgr().CenterVertically = (flags & 128) != 0;
                    entry.avgr().PrintHeadings = (flags & 256) != 0;
                    entry.avgr().PrintGridlines = (flags & 512) != 0;
                    entry.avgr().IsPercentScale = (flags & 1024) != 0;
                    entry.avgo((flags & 2048) != 0);
                    entry.avgp((flags & 4096) != 0);
                    entry.avhf((flags & 8192) != 0);
                    entry.avhd((flags & 16384) != 0);
                    entry.avgr((flags & 131072) != 0);
                    entry.avgq((flags & 262144) != 0);
                    entry.avgm((flags & 524288) != 0);
                    entry.avgn((flags & 2097152) != 0);
                    // Bits 22 and 23 (mask 0xC00000) give the visibility: 0 is visible, 0x400000
                    // hidden and 0x800000 very hidden. With both bits set the value 0xC00000
                    // matches no case, and the visibility is left unchanged.
                    int mode = flags & 12582912;
                    switch (mode)
                    {
                        case 0:
                            entry.avgm(VisibilityType.Visible);
                            break;
                        case 0x400000:
                            entry.avgm(VisibilityType.Hidden);
                            break;
                        case 0x800000:
                            entry.avgm(VisibilityType.VeryHidden);
                            break;
                    }

                    entry.avhh((flags & 33554432) != 0);
                    // Bits 26 and 27 (mask 0xC000000) choose the view type the same way: normal,
                    // page-break preview or page layout. With both bits set, the view type is left
                    // unchanged.
                    mode = flags & 201326592;
                    switch (mode)
                    {
                        case 0:
                            entry.avgm(ViewType.NormalView);
                            break;
                        case 0x4000000:
                            entry.avgm(ViewType.PageBreakPreview);
                            break;
                        case 0x8000000:
                            entry.avgm(ViewType.PageLayoutView);
                            break;
                    }

                    entry.avhi((flags & 536870912) != 0);
                    // Only the start row and start column of the trailing area are kept, as the
                    // entry's top-left cell.
                    CellArea topLeft = BinaryRecordCodec.ReadCellArea(this.data, offset);
                    entry.avgm(topLeft.StartRow);
                    entry.avgn(topLeft.StartColumn);
                    continue;
                case 151:
                    this.ReadPane(entry.avgp());
                    continue;
                case 152:
                    this.ReadSelection(entry.avfx);
                    continue;
                case 392:
                    this.ReadHorizontalPageBreaks(entry.avgs());
                    continue;
                case 394:
                    this.ReadVerticalPageBreaks(entry.avgt());
                    continue;
                case 476:
                    this.ReadPageMargins(entry.avgr());
                    continue;
                case 477:
                    this.ReadPrintOptions(entry.avgr());
                    continue;
                case 478:
                    this.ReadPageSetup(entry.avgr(), entry);
                    continue;
                case 479:
                    this.ReadHeaderFooter(entry.avgr());
                    continue;
                // Record 5134 sets the visible flag of the entry's view settings from its first
                // byte.
                case 5134:
                    this.data = this.stream.agfz();
                    entry.avfx.VisibleFlag = this.data[0] != 0;
                    continue;
                // Record 424 closes the current entry by replacing it with a fresh unattached one.
                // Stray child records after it therefore change nothing the worksheet keeps.
                case 424:
                    this.stream.agfs(1);
                    entry = new AutoFilterEntry(this.worksheet);
                    continue;
                case 425:
                    this.stream.agfs(1);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Decodes one data-source entry and stores it in the context's mar table, under a string-table
    /// prefix joined with its key awbl. The fixed head holds a 32-bit value at 0 (acwb is true
    /// unless it equals 1), flag bytes at 4 and 12, and the key code at 8. Strings start at offset
    /// 14.
    /// </summary>
    private void ReadDataSourceEntry()
    {
        this.data = this.stream.agfz();
        DataSourceEntry entry = new DataSourceEntry(false);
        int offset = 14;
        entry.acwb = BitConverter.ToInt32(this.data, 0) != 1;
        entry.acwa = (this.data[4] & 1) == 1;
        entry.awbl = EnumStringConverter.adba(BitConverter.ToInt32(this.data, 8));
        entry.acwd = (this.data[12] & 1) == 1;
        entry.acwc = (this.data[12] & 2) == 2;
        entry.acvy = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        // When bit 0 of byte 12 is set, the entry carries an embedded block: a 32-bit length at
        // the offset, followed by the block. length + 8 bytes, starting at that length field, are
        // copied into acwe only if IsBlockInRecord confirms they fit. Otherwise a path string
        // follows, resolved through the context's mat lookup.
        if (entry.acwd)
        {
            int length = BitConverter.ToInt32(this.data, offset);
            if (IsBlockInRecord(this.data, offset, length))
            {
                entry.acwe = new byte[length + 8];
                Array.Copy(this.data, offset, entry.acwe, 0, entry.acwe.Length);
            }
        }
        else
        {
            string path = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
            FilePathInfo info = this.sheetContext.mat(path);
            if (info != null)
            {
                entry.awbm = info.resolvedPath;
            }
        }

        // Indexer assignment means a later entry with the same key replaces an earlier one.
        this.sheetContext.mar[StringTable.xjd(-301429044) + entry.awbl] = entry;
    }

    /// <summary>
    /// Reads a key code at 0, a path resolved through the context's mas method, and a second
    /// string. The shape is added to mar under the same prefix scheme as data-source entries, using
    /// Add rather than the indexer.
    /// </summary>
    private void ReadControlShape()
    {
        ControlShapeInfo shape = new ControlShapeInfo(false);
        this.data = this.stream.agfz();
        int offset = 4;
        shape.awbl = EnumStringConverter.adba(BitConverter.ToInt32(this.data, 0));
        string path = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        shape.awbm = this.sheetContext.mas(path);
        shape.awbk = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        this.sheetContext.mar.Add(StringTable.xjd(-301429044) + shape.awbl, shape);
    }

    /// <summary>
    /// Reads the page-break header, then passes each 396 record to ReadPageBreak. The loop ends on
    /// record id 393, not after a fixed number of breaks.
    /// </summary>
    private void ReadHorizontalPageBreaks(HorizontalPageBreakCollection breaks)
    {
        this.data = this.stream.agfz();
        int count = BitConverter.ToInt32(this.data, 0);
        while (true)
        {
            this.recordType = this.stream.agfr();
            switch (this.recordType)
            {
                case 393:
                    this.stream.agfs(1);
                    return;
                case 396:
                    this.ReadPageBreak(false, null, breaks);
                    continue;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Vertical counterpart of the horizontal reader. It gathers 396 records until the end record
    /// 395.
    /// </summary>
    private void ReadVerticalPageBreaks(VerticalPageBreakCollection breaks)
    {
        this.data = this.stream.agfz();
        int count = BitConverter.ToInt32(this.data, 0);
        while (true)
        {
            this.recordType = this.stream.agfr();
            switch (this.recordType)
            {
                case 395:
                    this.stream.agfs(1);
                    return;
                case 396:
                    this.ReadPageBreak(true, breaks, null);
                    continue;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Reads an id and two bounds at offsets 0, 4 and 8. Reversed bounds are swapped so start is
    /// never greater than end: start 20 and end 5 become 5 and 20. The vertical and horizontal
    /// collections take the same values in different argument orders.
    /// </summary>
    private void ReadPageBreak(bool vertical, VerticalPageBreakCollection verticalBreaks, HorizontalPageBreakCollection horizontalBreaks)
    {
        this.data = this.stream.agfz();
        int id = BitConverter.ToInt32(this.data, 0);
        int start = BitConverter.ToInt32(this.data, 4);
        int end = BitConverter.ToInt32(this.data, 8);
        if (end < start)
        {
            int swap = start;
            start = end;
            end = swap;
        }

        if (vertical)
        {
            verticalBreaks.cipx(start, end, id);
            return;
        }

        horizontalBreaks.cflc(id, start, end);
    }

    /// <summary>
    /// If the workbook has a defined name from the string table scoped to this sheet's index, its
    /// range is applied first. ReadAutoFilterRecords then applies the filter record's own bounds
    /// and reads its filter columns.
    /// </summary>
    private void ReadAutoFilter()
    {
        AutoFilter autoFilter = this.worksheet.AutoFilter;
        Name filterName = this.workbook.Worksheets.cjcq.cgam(StringTable.xjd(-301089900), this.worksheet.Index);
        if (filterName != null)
        {
            autoFilter.cbgx(filterName.GetRange());
        }

        ReadAutoFilterRecords(autoFilter, this.stream);
    }

    /// <summary>
    /// Static, so it works with any AutoFilter and stream. The header holds first row, last row,
    /// first column and last column as 32-bit values, and cbgx receives them as row, column, row,
    /// column. Column records (0xA3) follow until the end record 0xA2.
    /// </summary>
    internal static void ReadAutoFilterRecords(AutoFilter autoFilter, RecordStream recordStream)
    {
        byte[] record = recordStream.agfz();
        int firstRow = BitConverter.ToInt32(record, 0);
        int lastRow = BitConverter.ToInt32(record, 4);
        int firstColumn = BitConverter.ToInt32(record, 8);
        int lastColumn = BitConverter.ToInt32(record, 12);
        autoFilter.cbgx(firstRow, firstColumn, lastRow, lastColumn, false, false);
        while (true)
        {
            switch (recordStream.agfr())
            {
                case 0xA2:
                    recordStream.agfs(1);
                    return;
                case 0xA3:
                    ReadFilterColumn(autoFilter, recordStream);
                    continue;
            }

            recordStream.agfs(recordStream.agft());
        }
    }

    /// <summary>
    /// Reads one filter column. Its index is at 0; bit 0 of byte 4 hides the arrow, and a clear bit
    /// 1 of byte 4 shows the button. Each filter record that follows builds a new FilterColumn with
    /// one filter kind, so if several appear only the last is added.
    /// </summary>
    private static void ReadFilterColumn(AutoFilter autoFilter, RecordStream recordStream)
    {
        byte[] record = recordStream.agfz();
        int columnIndex = BitConverter.ToInt32(record, 0);
        bool hideArrow = (record[4] & 1) == 1;
        bool showButton = (record[4] & 2) == 0;
        FilterColumn column = null;
        while (true)
        {
            int type = recordStream.agfr();
            switch (type)
            {
                // At the end record, a column that has a filter is added. A column without a
                // filter is added only when it changes the button defaults, that is when the arrow
                // is hidden or the button is not shown; otherwise nothing is stored.
                case 0xA4:
                    recordStream.agfs(1);
                    if (column != null)
                    {
                        autoFilter.cbgt.cfdb(column);
                        return;
                    }

                    if (hideArrow || !showButton)
                    {
                        column = new FilterColumn(autoFilter.cbgt, columnIndex, hideArrow, showButton);
                        autoFilter.cbgt.cfdb(column);
                    }

                    return;
                // Dynamic filter layout: type code at 0, then a flag byte at 4 whose bit 0 says a
                // maximum is present. The value double is at 5 and the maximum double at 13. Value
                // is always set; MaxValue is set only with the flag.
                case 0xAB:
                    record = recordStream.agfz();
                    column = new FilterColumn(autoFilter.cbgt, columnIndex, hideArrow, showButton);
                    DynamicFilter dynamicFilter = new DynamicFilter(column);
                    column.cfcw(FilterType.DynamicFilter, dynamicFilter);
                    int dynamicType = BitConverter.ToInt32(record, 0);
                    dynamicFilter.ceyd = FormatCodeConverter.DynamicFilterFromCode(dynamicType);
                    bool hasMaxValue = (record[4] & 1) == 1;
                    double value = BitConverter.ToDouble(record, 5);
                    double maxValue = BitConverter.ToDouble(record, 13);
                    if (hasMaxValue)
                    {
                        dynamicFilter.MaxValue = (object)maxValue;
                    }

                    dynamicFilter.Value = (object)value;
                    continue;
                // Top-10 layout: a flag byte with bit 0 for top, bit 1 for percent and bit 2 for
                // an explicit count, then doubles at 1 and 9. Without bit 2 the item count stays
                // 10; with it, a stored 5.0 gives 5 items.
                case 0xAA:
                    record = recordStream.agfz();
                    column = new FilterColumn(autoFilter.cbgt, columnIndex, hideArrow, showButton);
                    bool isTop = (record[0] & 1) != 0;
                    bool isPercent = (record[0] & 2) != 0;
                    bool hasItemCount = (record[0] & 4) != 0;
                    double countValue = BitConverter.ToDouble(record, 1);
                    double filterValue = BitConverter.ToDouble(record, 9);
                    int itemCount = 10;
                    if (hasItemCount)
                    {
                        itemCount = (int)countValue;
                    }

                    Top10Filter top10 = new Top10Filter(column, isTop, isPercent, itemCount);
                    column.cfcw(FilterType.Top10, top10);
                    top10.cijk = filterValue;
                    continue;
                // Color filter: byte 4 equal to 1 means filter by fill color, and the 32-bit value
                // at 0 goes to ccut.
                case 0xA8:
                    record = recordStream.agfz();
                    column = new FilterColumn(autoFilter.cbgt, columnIndex, hideArrow, showButton);
                    ColorFilter colorFilter = new ColorFilter(column);
                    column.cfcw(FilterType.ColorFilter, colorFilter);
                    colorFilter.FilterByFillColor = record[4] == 1;
                    colorFilter.ccut(BitConverter.ToInt32(record, 0));
                    continue;
                // An icon-set code of -1 skips the record without creating a column. Otherwise the
                // set type and the icon id at 4 are stored.
                case 0xA9:
                    record = recordStream.agfz();
                    int iconSet = BitConverter.ToInt32(record, 0);
                    if (iconSet == -1)
                    {
                        continue;
                    }

                    int iconId = BitConverter.ToInt32(record, 4);
                    column = new FilterColumn(autoFilter.cbgt, columnIndex, hideArrow, showButton);
                    IconFilter iconFilter = new IconFilter(column);
                    column.cfcw(FilterType.IconFilter, iconFilter);
                    iconFilter.IconSetType = FormatCodeConverter.IconSetFromCode(iconSet);
                    iconFilter.IconId = iconId;
                    continue;
                // Value-list and custom filters have their own child records. The helpers read
                // those before this loop resumes.
                case 0xA5:
                    column = new FilterColumn(autoFilter.cbgt, columnIndex, hideArrow, showButton);
                    FilterValueCollection values = new FilterValueCollection(column);
                    column.cfcw(FilterType.MultipleFilters, values);
                    ReadFilterValues(values, recordStream);
                    continue;
                case 0xAC:
                    column = new FilterColumn(autoFilter.cbgt, columnIndex, hideArrow, showButton);
                    CustomFilterCollection customFilters = new CustomFilterCollection(column);
                    column.cfcw(FilterType.CustomFilters, customFilters);
                    ReadCustomFilters(column, customFilters, recordStream);
                    continue;
            }

            recordStream.agfs(recordStream.agft());
        }
    }

    /// <summary>
    /// The header's first byte sets cdba when it equals 1. Each 0xAE record breaks out of the
    /// switch to the code below it, other ids are skipped, and 0xAD ends the list.
    /// </summary>
    private static void ReadCustomFilters(FilterColumn column, CustomFilterCollection filters, RecordStream recordStream)
    {
        byte[] record = recordStream.agfz();
        filters.cdba = record[0] == 1;
        while (true)
        {
            int type = recordStream.agfr();
            switch (type)
            {
                case 0xAD:
                    recordStream.agfs(1);
                    return;
                case 0xAE:
                    break;
                default:
                    recordStream.agfs(recordStream.agft());
                    continue;
            }

            // Condition layout: value-type byte at 0 and operator code at 1. Type 6 stores a
            // string read at offset 10; every other type stores the double at offset 2.
            record = recordStream.agfz();
            byte valueType = record[0];
            byte operatorCode = record[1];
            CustomFilter filter = new CustomFilter(column);
            filters.cdbc(filter);
            if (valueType == 6)
            {
                filter.cdaw(FormatCodeConverter.FilterOperatorFromCode(operatorCode), ValueKind5.String, BinaryRecordCodec.ReadStringAt(record, 10));
            }
            else
            {
                filter.cdaw(FormatCodeConverter.FilterOperatorFromCode(operatorCode), ValueKind5.Double, BitConverter.ToDouble(record, 2));
            }
        }
    }

    /// <summary>
    /// Header: byte 0 equal to 1 sets cfdg, and the 32-bit code at 4 is turned into text for cfdh.
    /// Children are plain strings (0xA7) and date-group items (0xAF), read until 0xA6.
    /// </summary>
    private static void ReadFilterValues(FilterValueCollection values, RecordStream recordStream)
    {
        byte[] record = recordStream.agfz();
        values.cfdg = record[0] == 1;
        int calendarType = BitConverter.ToInt32(record, 4);
        values.cfdh = FormatCodeConverter.RuleNameText(calendarType);
        while (true)
        {
            int type = recordStream.agfr();
            switch (type)
            {
                case 0xA6:
                    recordStream.agfs(1);
                    return;
                case 0xA7:
                    record = recordStream.agfz();
                    values.cfdj(BinaryRecordCodec.ReadStringAt(record, 0));
                    continue;
                case 0xAF:
                    record = recordStream.agfz();
                    // Date-group layout: 16-bit year and month at 0 and 2, a 32-bit day at 4,
                    // 16-bit hour, minute and second at 8, 10 and 12, and the grouping code at 20.
                    DateTimeGroupItem item = new DateTimeGroupItem();
                    values.cfdi(item);
                    item.Year = BitConverter.ToInt16(record, 0);
                    item.Month = BitConverter.ToInt16(record, 2);
                    item.Day = BitConverter.ToInt32(record, 4);
                    item.Hour = BitConverter.ToInt16(record, 8);
                    item.Minute = BitConverter.ToInt16(record, 10);
                    item.Second = BitConverter.ToInt16(record, 12);
                    item.DateTimeGroupingType = FormatCodeConverter.DateGroupingFromCode(BitConverter.ToInt32(record, 20));
                    continue;
            }

            recordStream.agfs(recordStream.agft());
        }
    }

    /// <summary>
    /// Reads the extended conditional-format block until 1136. Record 1046 opens a collection, 1048
    /// reads a rule into it, 1049 closes the rule and 1047 closes the collection. Color, icon-set,
    /// color-scale and data-bar records in between attach to whichever rule is open.
    /// </summary>
    private void ReadExtendedConditionalFormatting()
    {
        this.stream.agfs(1);
        FormatConditionCollection conditions = null;
        int offset;
        FormatCondition condition = null;
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 1136:
                    this.stream.agfs(1);
                    return;
                case 1046:
                    int rangeOffset = 0;
                    this.data = this.stream.agfz();
                    // The collection takes its ranges from the formula header, and the byte four
                    // bytes past the header sets cfib when it equals 1. The collection is not yet
                    // added to the worksheet.
                    conditions = new FormatConditionCollection(this.worksheet.cjbj());
                    FormulaHeaderReader rangeHeader = new FormulaHeaderReader();
                    rangeOffset = rangeHeader.bapx(this.data, rangeOffset);
                    conditions.cfib = this.data[rangeOffset + 4] == 1;
                    conditions.cfhz = rangeHeader.bapx();
                    continue;
                case 1047:
                    condition = null;
                    // Only collections that received at least one new rule are added to the
                    // worksheet's cizf.
                    if (conditions.Count > 0)
                    {
                        this.worksheet.cizf.ccxb(conditions);
                    }

                    conditions = null;
                    this.stream.agfs(1);
                    continue;
                case 1048:
                    condition = null;
                    bool isNew = true;
                    this.data = this.stream.agfz();
                    offset = 0;
                    FormulaHeaderReader ruleHeader = new FormulaHeaderReader();
                    offset = ruleHeader.bapx(this.data, offset);
                    // A rule may carry a 16-byte GUID 46 bytes past the header, flagged by the
                    // byte after it (offset + 62). When cjbi() is true, a rule already on the
                    // worksheet with that id is reused: its fields are overwritten below and it is
                    // not added again.
                    if (this.data[offset + 46 + 16] == 1)
                    {
                        byte[] guidBytes = new byte[16];
                        Array.Copy(this.data, offset + 46, guidBytes, 0, 16);
                        Guid ruleId = new Guid(guidBytes);
                        if (this.worksheet.cjbi())
                        {
                            foreach (FormatConditionCollection existing in this.worksheet.cizf)
                            {
                                for (int index = 0; index < existing.Count; index++)
                                {
                                    FormatCondition candidate = existing[index];
                                    if (ruleId.Equals(candidate.cfhk()))
                                    {
                                        isNew = false;
                                        condition = candidate;
                                        break;
                                    }
                                }

                                if (condition != null)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (condition == null)
                    {
                        condition = new FormatCondition(conditions);
                    }

                    // Fixed rule fields, relative to the header end: type byte at 0, template at
                    // 4, format index at 8, 16-bit priority at 12, operator at 16, flags at 28
                    // (bit 1 is stop-if-true), and three formula lengths at 30, 34 and 38.
                    int ruleType = this.data[offset];
                    int template = BitConverter.ToInt32(this.data, offset + 4);
                    int dxfIndex = BitConverter.ToInt32(this.data, offset + 8);
                    int priority = BitConverter.ToInt16(this.data, offset + 12);
                    // A priority of -1 leaves the reused or default priority untouched.
                    if (priority != -1)
                    {
                        condition.cfgy = priority;
                    }

                    int operatorCode = BitConverter.ToInt32(this.data, offset + 16);
                    FormatCodeConverter.ApplyConditionRecord(this.data, ruleType, template, operatorCode, condition);
                    condition.Operator = FormatCodeConverter.OperatorFromCode(operatorCode);
                    // The format index is applied only when it is a valid index into the
                    // workbook's Dxfs list. Negative or out-of-range values leave the style as it
                    // is.
                    if (dxfIndex >= 0 && dxfIndex < this.workbook.Worksheets.Dxfs.Count)
                    {
                        condition.Style.chyq(this.workbook.Worksheets.Dxfs[dxfIndex], null);
                    }

                    condition.StopIfTrue = (this.data[offset + 28] & 2) != 0;
                    int formula1Length = BitConverter.ToInt32(this.data, offset + 30);
                    int formula2Length = BitConverter.ToInt32(this.data, offset + 34);
                    int formula3Length = BitConverter.ToInt32(this.data, offset + 38);
                    // The formulas come from the header, not from the lengths above. The first
                    // goes to cfhg and each later one to cfhh.
                    if (ruleHeader.bapv != null)
                    {
                        for (int formulaIndex = 0; formulaIndex < ruleHeader.bapv.Length; formulaIndex++)
                        {
                            if (formulaIndex == 0)
                            {
                                condition.cfhg(ruleHeader.bapv[0]);
                            }
                            else
                            {
                                condition.cfhh(ruleHeader.bapv[formulaIndex]);
                            }
                        }
                    }

                    // The optional text starts 66 bytes past the header: 46 fixed bytes plus the
                    // 20 bytes holding the GUID and its flag. It is read only if at least its
                    // 4-byte count remains.
                    offset += 46;
                    offset += 20;
                    if (offset + 4 <= this.data.Length)
                    {
                        condition.Text = BinaryRecordCodec.ReadOptionalString(this.data, offset, true);
                    }

                    if (!isNew)
                    {
                        continue;
                    }

                    conditions.cfig(condition);
                    continue;
                case 1049:
                    condition = null;
                    this.stream.agfs(1);
                    continue;
                // Records 507 and 1171 read a color at offset 4 and set the open rule's cfgs. With
                // no rule open, the color is read and dropped.
                case 507:
                    this.data = this.stream.agfz();
                    fco colorInfo = ColorReader2.blgz(this.data, 4, this.worksheet.cixw);
                    if (condition == null)
                    {
                        continue;
                    }

                    condition.cfgs = colorInfo.avwt;
                    continue;
                case 1171:
                    this.data = this.stream.agfz();
                    fco extendedColorInfo = ColorReader2.blgz(this.data, 4, this.worksheet.cixw);
                    if (condition == null)
                    {
                        continue;
                    }

                    condition.cfgs = extendedColorInfo.avwt;
                    continue;
                // Sub-structure records are handed the open rule. Each runs its own loop and
                // returns here after its end record.
                case 1052:
                    this.ReadExtendedIconSet(condition);
                    continue;
                case 1157:
                    this.ReadExtendedColorScale(condition);
                    continue;
                case 1051:
                    this.ReadExtendedDataBar(condition);
                    continue;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Reads one rule record into the given condition. It returns false when it replaced an
    /// existing rule and true otherwise. When the record carries a GUID and cjbi() is true, an
    /// existing rule with the same id is swapped out of its collection at the same index. If the
    /// new rule's priority is -1 at that point, it takes the old rule's priority, and decoding
    /// stops there.
    /// </summary>
    private bool ReadConditionRule(FormatCondition condition)
    {
        this.data = this.stream.agfz();
        int offset = 0;
        FormulaHeaderReader header = new FormulaHeaderReader();
        offset = header.bapx(this.data, offset);
        if (this.data[offset + 46 + 16] == 1)
        {
            byte[] guidBytes = new byte[16];
            Array.Copy(this.data, offset + 46, guidBytes, 0, 16);
            condition.cfhg(new Guid(guidBytes));
            if (this.worksheet.cjbi())
            {
                foreach (FormatConditionCollection existing in this.worksheet.cizf)
                {
                    for (int index = 0; index < existing.Count; index++)
                    {
                        FormatCondition candidate = existing[index];
                        if (condition.cfhk().Equals(candidate.cfhk()))
                        {
                            if (condition.cfgy == -1)
                            {
                                condition.cfgy = candidate.cfgy;
                            }

                            existing.cfif(index, condition);
                            return false;
                        }
                    }
                }
            }
        }

        // The rest matches the extended reader: the same offsets relative to the header, the Dxfs
        // index checked against the list, and formulas from the header. The text is read with
        // ReadStringAt when any byte remains past offset + 66.
        int ruleType = this.data[offset];
        int template = BitConverter.ToInt32(this.data, offset + 4);
        int dxfIndex = BitConverter.ToInt32(this.data, offset + 8);
        condition.Priority = BitConverter.ToInt16(this.data, offset + 12);
        int operatorCode = BitConverter.ToInt32(this.data, offset + 16);
        FormatCodeConverter.ApplyConditionRecord(this.data, ruleType, template, operatorCode, condition);
        condition.Operator = FormatCodeConverter.OperatorFromCode(operatorCode);
        if (dxfIndex >= 0 && dxfIndex < this.workbook.Worksheets.Dxfs.Count)
        {
            condition.Style.chyq(this.workbook.Worksheets.Dxfs[dxfIndex], null);
        }

        condition.StopIfTrue = (this.data[offset + 28] & 2) != 0;
        int formula1Length = BitConverter.ToInt32(this.data, offset + 30);
        int formula2Length = BitConverter.ToInt32(this.data, offset + 34);
        int formula3Length = BitConverter.ToInt32(this.data, offset + 38);
        if (header.bapv != null)
        {
            for (int formulaIndex = 0; formulaIndex < header.bapv.Length; formulaIndex++)
            {
                if (formulaIndex == 0)
                {
                    condition.cfhg(header.bapv[0]);
                }
                else
                {
                    condition.cfhh(header.bapv[formulaIndex]);
                }
            }
        }

        offset += 46;
        offset += 20;
        if (offset < this.data.Length)
        {
            condition.Text = BinaryRecordCodec.ReadStringAt(this.data, offset);
        }

        return true;
    }

    /// <summary>
    /// Adds a new collection to the worksheet before anything else, so even a block without rules
    /// leaves an empty collection behind. Byte 4 equal to 1 sets cfib, and the ranges start at
    /// offset 8. Rules (463) with their icon sets, color scales, data bars and GUIDs follow until
    /// 462.
    /// </summary>
    private bool ReadConditionalFormatting()
    {
        this.data = this.stream.agfz();
        FormatCondition condition;
        int offset;
        int formula1Length;
        FormatConditionCollection conditions;
        int collectionIndex = this.worksheet.cjbj().Add();
        conditions = this.worksheet.cizf[collectionIndex];
        conditions.cfib = this.data[4] == 1;
        condition = null;
        conditions.cfhz = BinaryRecordCodec.ReadCellAreaCollection(this.data, 8);
        while (true)
        {
            this.recordType = this.stream.agfr();
            switch (this.recordType)
            {
                // Record id 0 ends the block and reports true, which makes ReadWorksheet stop.
                // Record 462 is the normal end and reports false.
                case 0:
                    return true;
                case 462:
                    this.stream.agfs(1);
                    return false;
                case 463:
                    this.data = this.stream.agfz();
                    // The legacy rule layout has no formula header: type byte at 0, template at 4,
                    // format index at 8, 16-bit priority at 12, operator at 16, flags at 28, and
                    // formula lengths at 30, 34 and 38. The rule is added to the collection before
                    // its formulas are read.
                    condition = new FormatCondition(conditions);
                    int ruleType = this.data[0];
                    int template = BitConverter.ToInt32(this.data, 4);
                    int operatorCode = BitConverter.ToInt32(this.data, 16);
                    FormatCodeConverter.ApplyConditionRecord(this.data, ruleType, template, operatorCode, condition);
                    condition.Operator = FormatCodeConverter.OperatorFromCode(BitConverter.ToInt32(this.data, 16));
                    int dxfIndex = BitConverter.ToInt32(this.data, 8);
                    // An index of -1 means no format, and any index at or past the Dxfs count is
                    // ignored too.
                    if (dxfIndex != -1 && dxfIndex < this.workbook.Worksheets.Dxfs.Count)
                    {
                        condition.Style.chyq(this.workbook.Worksheets.Dxfs[dxfIndex], null);
                    }

                    condition.StopIfTrue = (this.data[28] & 2) != 0;
                    condition.cfgy = BitConverter.ToInt16(this.data, 12);
                    conditions.cfig(condition);
                    formula1Length = BitConverter.ToInt32(this.data, 30);
                    int formula2Length = BitConverter.ToInt32(this.data, 34);
                    int formula3Length = BitConverter.ToInt32(this.data, 38);
                    // The text is a counted string at 42, so the formulas begin at 46 plus two
                    // bytes per character. Text "abc" puts them at 52, and no text keeps them at
                    // 46.
                    condition.Text = BinaryRecordCodec.ReadStringAt(this.data, 42);
                    offset = 46;
                    if (condition.Text != null)
                    {
                        offset = 46 + condition.Text.Length * 2;
                    }

                    // Each formula block starts with its own 32-bit length, and length + 8 bytes,
                    // including that length field, are copied. A nonzero length in the fixed part
                    // only says the block exists. If a block does not fit, the rest of this rule's
                    // formulas are skipped and the loop moves on.
                    if (formula1Length != 0)
                    {
                        formula1Length = BitConverter.ToInt32(this.data, offset);
                        if (!IsBlockInRecord(this.data, offset, formula1Length))
                        {
                            continue;
                        }

                        condition.cfhg(new byte[formula1Length + 8]);
                        Array.Copy(this.data, offset, condition.cfhj(), 0, condition.cfhj().Length);
                        offset += condition.cfhj().Length;
                    }

                    if (formula2Length != 0)
                    {
                        formula2Length = BitConverter.ToInt32(this.data, offset);
                        if (!IsBlockInRecord(this.data, offset, formula2Length))
                        {
                            continue;
                        }

                        condition.cfhh(new byte[formula2Length + 8]);
                        Array.Copy(this.data, offset, condition.cfhl(), 0, condition.cfhl().Length);
                        offset += condition.cfhl().Length;
                    }

                    continue;
                case 465:
                    this.ReadIconSet(condition);
                    continue;
                case 469:
                    ReadColorScale(condition);
                    continue;
                case 467:
                    this.ReadDataBar(condition);
                    continue;
                // Record 1146 carries a GUID at offset 4 for the rule read last. With no rule read
                // yet, it is ignored.
                case 1146:
                    this.data = this.stream.agfz();
                    byte[] guidBytes = new byte[16];
                    Array.Copy(this.data, 4, guidBytes, 0, 16);
                    if (condition == null)
                    {
                        continue;
                    }

                    condition.cfhg(new Guid(guidBytes));
                    continue;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Decodes the icon-set header: the set code is at 0, a clear bit 1 of byte 4 means values are
    /// shown, and bit 2 sets cfql. The icon set is attached to the rule before its threshold
    /// records (471) are read, so the thresholds land on the attached object. Record 466 ends it.
    /// </summary>
    private void ReadIconSet(FormatCondition condition)
    {
        IconSet iconSet = new IconSet(condition);
        this.data = this.stream.agfz();
        int iconSetType = BitConverter.ToInt32(this.data, 0);
        iconSet.cfqq(FormatCodeConverter.IconSetFromCode(iconSetType));
        if ((this.data[4] & 2) == 0)
        {
            iconSet.ShowValue = true;
        }
        else
        {
            iconSet.ShowValue = false;
        }

        if ((this.data[4] & 4) != 0)
        {
            iconSet.cfql = true;
        }

        condition.cfhg(iconSet);
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 466:
                    this.stream.agfs(1);
                    return;
                case 471:
                    ConditionalFormattingValue value = this.ReadConditionValue(condition);
                    iconSet.Cfvos.ccxv(value);
                    continue;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Extended variant of the icon-set reader. The header fields are shifted by 4 bytes, and
    /// thresholds come from record 1050. Records 1112 set the icons in CfIcons in arrival order,
    /// each with its own set code at 4 and icon index at 8. Record 1155 ends it.
    /// </summary>
    private void ReadExtendedIconSet(FormatCondition condition)
    {
        IconSet iconSet = new IconSet(condition);
        this.data = this.stream.agfz();
        int offset = 4;
        int iconSetType = BitConverter.ToInt32(this.data, offset);
        iconSet.cfqq(FormatCodeConverter.IconSetFromCode(iconSetType));
        if ((this.data[offset + 4] & 2) == 0)
        {
            iconSet.ShowValue = true;
        }
        else
        {
            iconSet.ShowValue = false;
        }

        if ((this.data[offset + 4] & 4) != 0)
        {
            iconSet.cfql = true;
        }

        condition.cfhg(iconSet);
        int iconIndex = 0;
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 1050:
                    ConditionalFormattingValue value = this.ReadExtendedConditionValue(condition);
                    iconSet.Cfvos.ccxv(value);
                    continue;
                case 1112:
                    this.data = this.stream.agfz();
                    offset = 4;
                    iconSetType = BitConverter.ToInt32(this.data, offset);
                    offset += 4;
                    ConditionalFormattingIcon icon = iconSet.CfIcons[iconIndex++];
                    icon.Type = FormatCodeConverter.IconSetFromCode(iconSetType);
                    icon.Index = BitConverter.ToInt32(this.data, offset);
                    continue;
                case 1155:
                    this.stream.agfs(1);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Reads one threshold: type code at 0 and number at 4. When byte 12 is 1, byte 16 sets IsGTE
    /// (1 gives true, anything else false); otherwise IsGTE keeps its default. A positive 32-bit
    /// value at 20 means a formula follows, and every byte from 24 to the end becomes that formula.
    /// </summary>
    private ConditionalFormattingValue ReadConditionValue(FormatCondition condition)
    {
        ConditionalFormattingValue value = new ConditionalFormattingValue(condition);
        this.data = this.stream.agfz();
        int valueType = BitConverter.ToInt32(this.data, 0);
        value.Type = FormatCodeConverter.ConditionValueTypeFromCode(valueType);
        double number = BitConverter.ToDouble(this.data, 4);
        value.ccxn(number);
        if (this.data[12] == 1)
        {
            if (this.data[16] == 1)
            {
                value.IsGTE = true;
            }
            else
            {
                value.IsGTE = false;
            }
        }

        if (BitConverter.ToInt32(this.data, 20) > 0)
        {
            byte[] formula = new byte[this.data.Length - 24];
            Array.Copy(this.data, 24, formula, 0, formula.Length);
            value.ccxn(formula);
        }

        return value;
    }

    /// <summary>
    /// Extended threshold: the formula header comes first, then the type, the number, a presence
    /// byte and, four bytes past it, the greater-or-equal byte. After 8 more bytes comes a 32-bit
    /// value that, when positive, makes the header's first formula the threshold formula.
    /// </summary>
    private ConditionalFormattingValue ReadExtendedConditionValue(FormatCondition condition)
    {
        ConditionalFormattingValue value = new ConditionalFormattingValue(condition);
        this.data = this.stream.agfz();
        int offset = 0;
        FormulaHeaderReader header = new FormulaHeaderReader();
        offset = header.bapx(this.data, offset);
        int valueType = BitConverter.ToInt32(this.data, offset);
        value.Type = FormatCodeConverter.ConditionValueTypeFromCode(valueType);
        offset += 4;
        double number = BitConverter.ToDouble(this.data, offset);
        value.ccxn(number);
        offset += 8;
        if (this.data[offset] == 1)
        {
            if (this.data[offset + 4] == 1)
            {
                value.IsGTE = true;
            }
            else
            {
                value.IsGTE = false;
            }
        }

        offset += 8;
        if (BitConverter.ToInt32(this.data, offset) > 0)
        {
            value.ccxn(header.bapv[0]);
        }

        return value;
    }

    /// <summary>
    /// Legacy data bar: min and max length bytes at 0 and 1, and the show-value byte at 2. The
    /// first threshold becomes cdbf and every later one cdbg, so a third threshold replaces the
    /// second. The bar is attached to the rule only when the end record 468 arrives.
    /// </summary>
    private void ReadDataBar(FormatCondition condition)
    {
        DataBar dataBar = new DataBar(condition);
        this.data = this.stream.agfz();
        dataBar.MinLength = this.data[0];
        dataBar.MaxLength = this.data[1];
        dataBar.ShowValue = this.data[2] == 1;
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 471:
                    ConditionalFormattingValue value = this.ReadConditionValue(condition);
                    if (dataBar.cdbf == null)
                    {
                        dataBar.cdbf = value;
                        continue;
                    }

                    dataBar.cdbg = value;
                    continue;
                case 564:
                    bool colorMissing = false;
                    this.data = this.stream.agfz();
                    dataBar.cdbs(ColorReader2.blgz(this.data, 0, false, out colorMissing));
                    continue;
                case 468:
                    this.stream.agfs(1);
                    condition.cfhg(dataBar);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Updates the rule's existing DataBar instead of creating one. After 4 leading bytes come min
    /// length, max length, show value, a direction code, an axis position code, and a flag byte.
    /// Bits 0 to 3 of that flag byte set solid border, gradient fill, negative fill color and
    /// negative border color.
    /// </summary>
    private void ReadExtendedDataBar(FormatCondition condition)
    {
        DataBar dataBar = condition.DataBar;
        this.data = this.stream.agfz();
        int offset = 4;
        dataBar.MinLength = this.data[offset];
        dataBar.MaxLength = this.data[offset + 1];
        dataBar.ShowValue = this.data[offset + 2] == 1;
        dataBar.Direction = FormatCodeConverter.TextDirectionFromCode(this.data[offset + 3]);
        dataBar.AxisPosition = FormatCodeConverter.DataBarAxisFromCode(this.data[offset + 4]);
        byte flags = this.data[offset + 5];
        if ((flags & 1) != 0)
        {
            dataBar.BarBorder.Type = DataBarBorderType.Solid;
        }
        else
        {
            dataBar.BarBorder.Type = DataBarBorderType.None;
        }

        if ((flags & 2) != 0)
        {
            dataBar.BarFillType = DataBarFillType.Gradient;
        }
        else
        {
            dataBar.BarFillType = DataBarFillType.Solid;
        }

        if ((flags & 4) != 0)
        {
            dataBar.NegativeBarFormat.ColorType = DataBarNegativeColorType.Color;
        }

        if ((flags & 8) != 0)
        {
            dataBar.NegativeBarFormat.BorderColorType = DataBarNegativeColorType.Color;
        }

        // The color records that follow carry no tag, so slots are listed in a fixed order, each
        // only when its feature is on: border, negative fill, negative border, axis. With only a
        // solid border and no axis, the first color goes to the border and any later ones are
        // counted but dropped.
        int colorIndex = 0;
        ArrayList colors = new ArrayList();
        if (dataBar.BarBorder.Type == DataBarBorderType.Solid)
        {
            colors.Add(dataBar.BarBorder.cdbw());
        }

        if (dataBar.NegativeBarFormat.ColorType == DataBarNegativeColorType.Color)
        {
            colors.Add(dataBar.NegativeBarFormat.cgbd());
        }

        if (dataBar.NegativeBarFormat.BorderColorType == DataBarNegativeColorType.Color)
        {
            colors.Add(dataBar.NegativeBarFormat.cgbc());
        }

        if (dataBar.AxisPosition != DataBarAxisPosition.None)
        {
            colors.Add(dataBar.cdbr());
        }

        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 1050:
                    ConditionalFormattingValue value = this.ReadExtendedConditionValue(condition);
                    if (dataBar.cdbf == null)
                    {
                        dataBar.cdbf = value;
                        continue;
                    }

                    dataBar.cdbg = value;
                    continue;
                case 1055:
                    offset = 4;
                    bool colorMissing = false;
                    this.data = this.stream.agfz();
                    CellColor2 color = ColorReader2.blgz(this.data, offset, false, out colorMissing);
                    // CopyFields copies the color just read into the existing color object, so the
                    // DataBar keeps its own instances.
                    if (colorIndex < colors.Count)
                    {
                        ((CellColor2)colors[colorIndex]).CopyFields(color);
                    }

                    colorIndex++;
                    continue;
                case 1156:
                    this.stream.agfs(1);
                    condition.cfhg(dataBar);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Collects thresholds and colors until 470, then maps them by count. Two thresholds become
    /// minimum and maximum with the first two colors; three become minimum, middle and maximum with
    /// three colors. Any other count leaves the scale without stops, but it is still attached to
    /// the rule.
    /// </summary>
    private void ReadColorScale(FormatCondition condition)
    {
        ColorScale colorScale = new ColorScale(condition);
        ConditionalFormattingValueCollection values = new ConditionalFormattingValueCollection(condition);
        ArrayList colors = new ArrayList(3);
        this.data = this.stream.agfz();
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 471:
                    ConditionalFormattingValue value = this.ReadConditionValue(condition);
                    values.ccxv(value);
                    continue;
                case 564:
                    bool colorMissing = false;
                    this.data = this.stream.agfz();
                    CellColor2 color = ColorReader2.blgz(this.data, 0, false, out colorMissing);
                    colors.Add(color);
                    continue;
                case 470:
                    this.stream.agfs(1);
                    if (values.Count == 2)
                    {
                        colorScale.ccuw = values[0];
                        colorScale.ccuy = values[1];
                        colorScale.ccuz = (CellColor2)colors[0];
                        colorScale.ccve((CellColor2)colors[1]);
                    }
                    else if (values.Count == 3)
                    {
                        colorScale.ccuw = values[0];
                        colorScale.ccux = values[1];
                        colorScale.ccuy = values[2];
                        colorScale.ccvc((CellColor2)colors[0]);
                        colorScale.ccvd((CellColor2)colors[1]);
                        colorScale.ccve((CellColor2)colors[2]);
                    }

                    condition.cfhg(colorScale);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Extended variant of the same collector. Thresholds come from 1050 and colors from 1055, read
    /// at offset 4. Record 1158 ends it with the same two-or-three mapping.
    /// </summary>
    private void ReadExtendedColorScale(FormatCondition condition)
    {
        ColorScale colorScale = new ColorScale(condition);
        ConditionalFormattingValueCollection values = new ConditionalFormattingValueCollection(condition);
        ArrayList colors = new ArrayList(3);
        this.data = this.stream.agfz();
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 1050:
                    ConditionalFormattingValue value = this.ReadExtendedConditionValue(condition);
                    values.ccxv(value);
                    continue;
                case 1055:
                    bool colorMissing = false;
                    this.data = this.stream.agfz();
                    CellColor2 color = ColorReader2.blgz(this.data, 4, false, out colorMissing);
                    colors.Add(color);
                    continue;
                case 1158:
                    this.stream.agfs(1);
                    if (values.Count == 2)
                    {
                        colorScale.ccuw = values[0];
                        colorScale.ccuy = values[1];
                        colorScale.ccuz = (CellColor2)colors[0];
                        colorScale.ccve((CellColor2)colors[1]);
                    }
                    else if (values.Count == 3)
                    {
                        colorScale.ccuw = values[0];
                        colorScale.ccux = values[1];
                        colorScale.ccuy = values[2];
                        colorScale.ccvc((CellColor2)colors[0]);
                        colorScale.ccvd((CellColor2)colors[1]);
                        colorScale.ccve((CellColor2)colors[2]);
                    }

                    condition.cfhg(colorScale);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Reads legacy validation records (64) into the worksheet's ciyw collection until 574. Each
    /// record adds a Validation before decoding it.
    /// </summary>
    private void ReadDataValidations()
    {
        this.data = this.stream.agfz();
        ValidationCollection validations = this.worksheet.ciyw;
        while (true)
        {
            this.recordType = this.stream.agfr();
            switch (this.recordType)
            {
                case 64:
                    {
                        this.data = this.stream.agfz();
                        Validation validation = new Validation(validations);
                        validations.cimt(validation);
                        // Byte 0 packs the type in its low four bits (0 to 7) and the alert style
                        // in bits 4 to 6. The alert style reads as 0, 16 or 32 for stop, warning
                        // and information.
                        int value = this.data[0] & 15;
                        switch (value)
                        {
                            case 0:
                                validation.Type = ValidationType.AnyValue;
                                break;
                            case 1:
                                validation.Type = ValidationType.WholeNumber;
                                break;
                            case 2:
                                validation.Type = ValidationType.Decimal;
                                break;
                            case 3:
                                validation.Type = ValidationType.List;
                                break;
                            case 4:
                                validation.Type = ValidationType.Date;
                                break;
                            case 5:
                                validation.Type = ValidationType.Time;
                                break;
                            case 6:
                                validation.Type = ValidationType.TextLength;
                                break;
                            case 7:
                                validation.Type = ValidationType.Custom;
                                break;
                        }

                        value = this.data[0] & 112;
                        switch (value)
                        {
                            case 0:
                                validation.AlertStyle = ValidationAlertType.Stop;
                                break;
                            case 16:
                                validation.AlertStyle = ValidationAlertType.Warning;
                                break;
                            case 32:
                                validation.AlertStyle = ValidationAlertType.Information;
                                break;
                        }

                        // Bit 0 of byte 1 sets IgnoreBlank, and a clear bit 1 means the in-cell
                        // drop-down is shown.
                        value = this.data[1];
                        validation.IgnoreBlank = (value & 1) != 0;
                        validation.InCellDropDown = (value & 2) == 0;
                        // The IME mode spans the top six bits of byte 1 and the low two bits of
                        // byte 2. With byte 1 = 0x04 and byte 2 = 0, the value is 1 and the mode
                        // is On. Codes 4 to 10 leave the mode unchanged, and any other unknown
                        // code falls back to NoControl.
                        int imeMode = ((this.data[2] & 3) << 6) + ((this.data[1] & 252) >> 2);
                        switch (imeMode)
                        {
                            case 0:
                                validation.cimk(DataValidationFlag.NoControl);
                                break;
                            case 1:
                                validation.cimk(DataValidationFlag.On);
                                break;
                            case 2:
                                validation.cimk(DataValidationFlag.Off);
                                break;
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                                break;
                            default:
                                validation.cimk(DataValidationFlag.NoControl);
                                break;
                        }

                        // Bits 2 and 3 of byte 2 show the input and error messages. Its high four
                        // bits hold the operator in steps of 16, from Between at 0 to LessOrEqual
                        // at 112.
                        value = this.data[2];
                        validation.ShowInput = (value & 4) != 0;
                        validation.ShowError = (value & 8) != 0;
                        int operatorCode = this.data[2] & 240;
                        switch (operatorCode)
                        {
                            case 0:
                                validation.Operator = OperatorType.Between;
                                break;
                            case 16:
                                validation.Operator = OperatorType.NotBetween;
                                break;
                            case 32:
                                validation.Operator = OperatorType.Equal;
                                break;
                            case 48:
                                validation.Operator = OperatorType.NotEqual;
                                break;
                            case 64:
                                validation.Operator = OperatorType.GreaterThan;
                                break;
                            case 80:
                                validation.Operator = OperatorType.LessThan;
                                break;
                            case 96:
                                validation.Operator = OperatorType.GreaterOrEqual;
                                break;
                            case 112:
                                validation.Operator = OperatorType.LessOrEqual;
                                break;
                        }

                        // The area list is a 32-bit count at 4 followed by 16 bytes per area:
                        // start row, end row, start column, end column. Only areas that cblp
                        // accepts, with the limits 1048575 and 16383, are added, but the offset
                        // moves past every area.
                        int offset = 4;
                        int areaCount = BitConverter.ToInt32(this.data, offset);
                        offset += 4;
                        CellArea area;
                        for (int index = 0; index < areaCount; index++)
                        {
                            area = default(CellArea);
                            area.StartRow = BitConverter.ToInt32(this.data, offset);
                            area.EndRow = BitConverter.ToInt32(this.data, offset + 4);
                            area.StartColumn = BitConverter.ToInt32(this.data, offset + 8);
                            area.EndColumn = BitConverter.ToInt32(this.data, offset + 12);
                            if (area.cblp(1048575, 16383))
                            {
                                validation.cils.bzlb(area);
                            }

                            offset += 16;
                        }

                        // Four counted strings follow in fixed order: error title, error message,
                        // input title, input message.
                        validation.ErrorTitle = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
                        validation.ErrorMessage = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
                        validation.InputTitle = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
                        validation.InputMessage = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
                        // Each formula is a length-prefixed block copied with its 8 framing bytes,
                        // the same framing IsBlockInRecord checks. If the first formula does not
                        // fit, the second is not read. The second is read only for a positive
                        // length that fits.
                        int formulaLength = BitConverter.ToInt32(this.data, offset);
                        if (formulaLength > 0)
                        {
                            if (!IsBlockInRecord(this.data, offset, formulaLength))
                            {
                                continue;
                            }

                            validation.cilt = new byte[formulaLength + 8];
                            Array.Copy(this.data, offset, validation.cilt, 0, validation.cilt.Length);
                            offset += validation.cilt.Length;
                        }

                        formulaLength = BitConverter.ToInt32(this.data, offset);
                        if (formulaLength <= 0 || !IsBlockInRecord(this.data, offset, formulaLength))
                        {
                            continue;
                        }

                        validation.cilu = new byte[formulaLength + 8];
                        Array.Copy(this.data, offset, validation.cilu, 0, validation.cilu.Length);
                        continue;
                    }
                case 574:
                    this.stream.agfs(1);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Extended validation: bit 2 of byte 0 says formulas are present. A length at 4 and four more
    /// bytes come before the area count at 12. Areas are 16 bytes each as in the legacy record, but
    /// without the cblp filter.
    /// </summary>
    private void ReadExtendedDataValidations()
    {
        this.data = this.stream.agfz();
        ValidationCollection validations = this.worksheet.ciyw;
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            int offset;
            byte[][] formulas;
            Validation validation;
            switch (type)
            {
                case 1053:
                    this.data = this.stream.agfz();
                    validation = new Validation(validations);
                    validations.cimt(validation);
                    bool hasFormulas = (this.data[0] & 4) != 0;
                    offset = 4;
                    int flagsLength = BitConverter.ToInt32(this.data, offset);
                    offset += 4;
                    offset += 4;
                    int areaCount = BitConverter.ToInt32(this.data, offset);
                    offset += 4;
                    if (areaCount > 0)
                    {
                        for (int index = 0; index < areaCount; index++)
                        {
                            CellArea area = default(CellArea);
                            area.StartRow = BitConverter.ToInt32(this.data, offset);
                            area.EndRow = BitConverter.ToInt32(this.data, offset + 4);
                            area.StartColumn = BitConverter.ToInt32(this.data, offset + 8);
                            area.EndColumn = BitConverter.ToInt32(this.data, offset + 12);
                            validation.cils.bzlb(area);
                            offset += 16;
                        }
                    }

                    if (hasFormulas)
                    {
                        // The one-element array lets ReadByteArrayList report the position after
                        // the formulas, which becomes the offset of the flag bytes. The first
                        // array element is taken as the first formula and the second as the second
                        // formula, each only if present and non-null.
                        int[] position = new int[] { offset };
                        formulas = BinaryRecordCodec.ReadByteArrayList(this.data, position);
                        if (formulas != null)
                        {
                            if (formulas.Length > 0 && formulas[0] != null)
                            {
                                validation.cilt = formulas[0];
                            }

                            if (formulas.Length > 1 && formulas[1] != null)
                            {
                                validation.cilu = formulas[1];
                            }
                        }

                        offset = position[0];
                    }

                    // Without formulas, the flag bytes are read right after the areas.
                    this.ApplyValidationFlags(offset, validation);
                    continue;
                case 1154:
                    this.stream.agfs(1);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// True when a block of length + 8 bytes starting at offset fits in the record: both values are
    /// non-negative, at least 8 bytes are left, and length is no more than what remains after those
    /// 8. A 100-byte record at offset 40 allows lengths up to 52, giving a 60-byte block that ends
    /// exactly at the record end.
    /// </summary>
    private static bool IsBlockInRecord(byte[] record, int offset, int length)
    {
        return length >= 0 && offset >= 0 && record.Length - offset >= 8 && length <= record.Length - offset - 8;
    }

    /// <summary>
    /// Decodes the same three flag bytes as the legacy validation record, but starting at offset
    /// instead of 0. The first byte holds type and alert style. The second holds blank, drop-down
    /// and the low IME bits. The third holds the high IME bits, the message switches and the
    /// operator. Unknown operator codes leave Operator unchanged.
    /// </summary>
    private void ApplyValidationFlags(int offset, Validation validation)
    {
        switch (this.data[offset] & 15)
        {
            case 0:
                validation.Type = ValidationType.AnyValue;
                break;
            case 1:
                validation.Type = ValidationType.WholeNumber;
                break;
            case 2:
                validation.Type = ValidationType.Decimal;
                break;
            case 3:
                validation.Type = ValidationType.List;
                break;
            case 4:
                validation.Type = ValidationType.Date;
                break;
            case 5:
                validation.Type = ValidationType.Time;
                break;
            case 6:
                validation.Type = ValidationType.TextLength;
                break;
            case 7:
                validation.Type = ValidationType.Custom;
                break;
        }

        int alertStyle = this.data[offset] & 112;
        switch (alertStyle)
        {
            case 0:
                validation.AlertStyle = ValidationAlertType.Stop;
                break;
            case 16:
                validation.AlertStyle = ValidationAlertType.Warning;
                break;
            case 32:
                validation.AlertStyle = ValidationAlertType.Information;
                break;
        }

        int flag = this.data[offset + 1] & 1;
        if (flag != 0)
        {
            validation.IgnoreBlank = true;
        }
        else
        {
            validation.IgnoreBlank = false;
        }

        flag = this.data[offset + 1] & 2;
        if (flag == 0)
        {
            validation.InCellDropDown = true;
        }
        else
        {
            validation.InCellDropDown = false;
        }

        // Worked IME example: byte offset+1 = 0x08 and byte offset+2 = 0 give (0x08 & 252) >> 2 =
        // 2, so the mode is Off.
        flag = ((this.data[offset + 2] & 3) << 6) + ((this.data[offset + 1] & 252) >> 2);
        switch (flag)
        {
            case 0:
                validation.cimk(DataValidationFlag.NoControl);
                break;
            case 1:
                validation.cimk(DataValidationFlag.On);
                break;
            case 2:
                validation.cimk(DataValidationFlag.Off);
                break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                break;
            default:
                validation.cimk(DataValidationFlag.NoControl);
                break;
        }

        flag = this.data[offset + 2] & 4;
        if (flag == 0)
        {
            validation.ShowInput = false;
        }
        else
        {
            validation.ShowInput = true;
        }

        flag = this.data[offset + 2] & 8;
        if (flag == 0)
        {
            validation.ShowError = false;
        }
        else
        {
            validation.ShowError = true;
        }

        flag = this.data[offset + 2] & 240;
        switch (flag)
        {
            case 0:
                validation.Operator = OperatorType.Between;
                return;
            case 16:
                validation.Operator = OperatorType.NotBetween;
                return;
            case 32:
                validation.Operator = OperatorType.Equal;
                return;
            case 48:
                validation.Operator = OperatorType.NotEqual;
                return;
            case 64:
                validation.Operator = OperatorType.GreaterThan;
                return;
            case 80:
                validation.Operator = OperatorType.LessThan;
                return;
            case 96:
                validation.Operator = OperatorType.GreaterOrEqual;
                return;
            case 112:
                validation.Operator = OperatorType.LessOrEqual;
                return;
        }
    }

    /// <summary>
    /// Byte 0 goes to cgeg. Six counted strings then start at offset 2, in the order header,
    /// footer, even header, even footer, first-page header, first-page footer. Each non-empty
    /// string is split by HeaderFooterParser.axyz, and every non-null section is set at its index.
    /// An empty or missing string leaves those settings as they were.
    /// </summary>
    private void ReadHeaderFooter(PageSetup pageSetup)
    {
        this.data = this.stream.agfz();
        pageSetup.cgeg(this.data[0]);
        int offset = 2;
        string text = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (!string.IsNullOrEmpty(text))
        {
            string[] headers = HeaderFooterParser.axyz(text);
            for (int index = 0; index < headers.Length; index++)
            {
                if (headers[index] != null)
                {
                    pageSetup.SetHeader(index, headers[index]);
                }
            }
        }

        text = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (!string.IsNullOrEmpty(text))
        {
            string[] footers = HeaderFooterParser.axyz(text);
            for (int index = 0; index < footers.Length; index++)
            {
                if (footers[index] != null)
                {
                    pageSetup.SetFooter(index, footers[index]);
                }
            }
        }

        text = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (!string.IsNullOrEmpty(text))
        {
            string[] evenHeaders = HeaderFooterParser.axyz(text);
            for (int index = 0; index < evenHeaders.Length; index++)
            {
                if (evenHeaders[index] != null)
                {
                    pageSetup.SetEvenHeader(index, evenHeaders[index]);
                }
            }
        }

        text = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (!string.IsNullOrEmpty(text))
        {
            string[] evenFooters = HeaderFooterParser.axyz(text);
            for (int index = 0; index < evenFooters.Length; index++)
            {
                if (evenFooters[index] != null)
                {
                    pageSetup.SetEvenFooter(index, evenFooters[index]);
                }
            }
        }

        text = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (!string.IsNullOrEmpty(text))
        {
            string[] firstHeaders = HeaderFooterParser.axyz(text);
            for (int index = 0; index < firstHeaders.Length; index++)
            {
                if (firstHeaders[index] != null)
                {
                    pageSetup.SetFirstPageHeader(index, firstHeaders[index]);
                }
            }
        }

        text = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (!string.IsNullOrEmpty(text))
        {
            string[] firstFooters = HeaderFooterParser.axyz(text);
            for (int index = 0; index < firstFooters.Length; index++)
            {
                if (firstFooters[index] != null)
                {
                    pageSetup.SetFirstPageFooter(index, firstFooters[index]);
                }
            }
        }
    }

    /// <summary>
    /// The cell area fills bytes 0 to 15, followed by four counted strings: relation id, address,
    /// screen tip and display text. An empty address is replaced by the resolved path of the
    /// relation id when the context's mae table knows that id.
    /// </summary>
    private void ReadHyperlink()
    {
        this.data = this.stream.agfz();
        CellArea area = BinaryRecordCodec.ReadCellArea(this.data, 0);
        int offset = 16;
        string relationId = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        string address = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        string screenTip = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        string display = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (relationId != null)
        {
            Hashtable paths = this.sheetContext.mae;
            if (paths != null && paths.ContainsKey(relationId))
            {
                FilePathInfo info = (FilePathInfo)paths[relationId];
                if (address == null || address == string.Empty)
                {
                    address = info.resolvedPath;
                }
            }
        }

        // The link size is inclusive on both ends: rows 2 to 4 and columns 1 to 1 give 3 rows and
        // 1 column. The screen tip is set only when it is non-empty.
        int index = this.worksheet.ciyd.cfqb(area.StartRow, area.StartColumn, (area.EndRow - area.StartRow) + 1, (area.EndColumn - area.StartColumn) + 1, address, false, default(CellFormatInfo));
        Hyperlink hyperlink = this.worksheet.ciyd[index];
        if (screenTip != null && screenTip.Length != 0)
        {
            hyperlink.ScreenTip = screenTip;
        }
    }

    /// <summary>
    /// Decodes a page-setup record, either for the sheet itself (entry null) or for a view entry.
    /// When bit 2 of byte 32 is clear, the paper size, the scale, two 32-bit values at 8 and 12,
    /// and the orientation are applied; otherwise those fields are left alone.
    /// </summary>
    internal void ReadPageSetup(PageSetup pageSetup, AutoFilterEntry entry)
    {
        this.data = this.stream.agfz();
        if ((this.data[32] & 4) == 0)
        {
            pageSetup.PaperSize = (PaperSizeType)BitConverter.ToInt32(this.data, 0);
            // The scale is clamped to 10..400, so 5 becomes 10 and 500 becomes 400. With
            // fitToPages set, the page counts at 24 and 28 are used and the scale is kept through
            // cgel; otherwise the scale becomes the zoom.
            int scale = BitConverter.ToInt32(this.data, 4);
            if (scale < 10)
            {
                scale = 10;
            }
            else if (scale > 400)
            {
                scale = 400;
            }

            if (this.fitToPages)
            {
                pageSetup.FitToPagesWide = BitConverter.ToInt32(this.data, 24);
                pageSetup.FitToPagesTall = BitConverter.ToInt32(this.data, 28);
                pageSetup.cgel(scale);
            }
            else
            {
                pageSetup.Zoom = scale;
            }

            pageSetup.cgeo(BitConverter.ToInt32(this.data, 8));
            pageSetup.cger(BitConverter.ToInt32(this.data, 12));
            // Orientation is set only when bit 6 of byte 32 is clear, with bit 1 choosing
            // landscape.
            if ((this.data[32] & 64) == 0)
            {
                pageSetup.Orientation = (this.data[32] & 2) != 0 ? PageOrientationType.Landscape : PageOrientationType.Portrait;
            }
        }

        // Bit 7 of byte 32 supplies a fixed first page number from offset 20 and turns off
        // automatic numbering.
        if ((this.data[32] & 128) != 0)
        {
            pageSetup.FirstPageNumber = BitConverter.ToInt32(this.data, 20);
            pageSetup.IsAutoFirstPageNumber = false;
        }

        PageSetup target = pageSetup;
        PrintOrderType order;
        if ((this.data[32] & 1) == 0)
        {
            order = PrintOrderType.DownThenOver;
        }
        else
        {
            order = PrintOrderType.OverThenDown;
        }

        target.Order = order;
        pageSetup.BlackAndWhite = (this.data[32] & 8) != 0;
        pageSetup.PrintDraft = (this.data[32] & 16) != 0;
        // Bit 5 of byte 32 prints comments in place, and bit 0 of byte 33, checked second,
        // overrides that with printing at the sheet end. With neither bit set, the comment setting
        // is not touched.
        if ((this.data[32] & 32) != 0)
        {
            pageSetup.PrintComments = PrintCommentsType.PrintInPlace;
        }

        if ((this.data[33] & 1) != 0)
        {
            pageSetup.PrintComments = PrintCommentsType.PrintSheetEnd;
        }

        // Bits 1 and 2 of byte 33 give the error printing mode: 0 displayed, 1 blank, 2 dash, 3
        // N/A. For byte 33 = 0x04 the value is 2, so errors print as a dash.
        int errors = (this.data[33] & 6) >> 1;
        switch (errors)
        {
            case 0:
                pageSetup.PrintErrors = PrintErrorsType.PrintErrorsDisplayed;
                break;
            case 1:
                pageSetup.PrintErrors = PrintErrorsType.PrintErrorsBlank;
                break;
            case 2:
                pageSetup.PrintErrors = PrintErrorsType.PrintErrorsDash;
                break;
            case 3:
                pageSetup.PrintErrors = PrintErrorsType.PrintErrorsNA;
                break;
        }

        int offset = 34;
        // The trailing relation id goes to the sheet context's maj for the sheet's own setup, or
        // to the entry's avfr for a view entry.
        string relationId = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref offset);
        if (entry == null)
        {
            this.sheetContext.maj = relationId;
            return;
        }

        entry.avfr = relationId;
    }

    /// <summary>
    /// Bits 0 to 2 of byte 0 set horizontal centering, vertical centering and headings. Gridlines
    /// need bits 3 and 4 both set: 0x18 gives true, while 0x08 alone gives false.
    /// </summary>
    internal void ReadPrintOptions(PageSetup pageSetup)
    {
        this.data = this.stream.agfz();
        pageSetup.CenterHorizontally = (this.data[0] & 1) != 0;
        pageSetup.CenterVertically = (this.data[0] & 2) != 0;
        pageSetup.PrintHeadings = (this.data[0] & 4) != 0;
        pageSetup.PrintGridlines = (this.data[0] & 24) == 24;
    }

    /// <summary>
    /// Six doubles in inches from offset 0, in the order left, right, top, bottom, header, footer.
    /// </summary>
    internal void ReadPageMargins(PageSetup pageSetup)
    {
        this.data = this.stream.agfz();
        pageSetup.LeftMarginInch = BitConverter.ToDouble(this.data, 0);
        pageSetup.RightMarginInch = BitConverter.ToDouble(this.data, 8);
        pageSetup.TopMarginInch = BitConverter.ToDouble(this.data, 16);
        pageSetup.BottomMarginInch = BitConverter.ToDouble(this.data, 24);
        pageSetup.HeaderMarginInch = BitConverter.ToDouble(this.data, 32);
        pageSetup.FooterMarginInch = BitConverter.ToDouble(this.data, 40);
    }

    /// <summary>
    /// Reads up to the count given at offset 0 of merge records (0xB0) and adds each area to the
    /// cells' merged areas. Any other record ends the loop early: the end record 0xB2 is stepped
    /// over with agfs(1), and any other id is handed to agfs(-2). Once the count is reached, the
    /// end record is left for ReadWorksheet to skip by length.
    /// </summary>
    internal void ReadMergedCells()
    {
        this.data = this.stream.agfz();
        int count = BitConverter.ToInt32(this.data, 0);
        CellAreaCollection mergedAreas = this.worksheet.Cells.cbmu;
        for (int index = 0; index < count; index++)
        {
            this.recordType = this.stream.agfr();
            if (this.recordType != 0xB0)
            {
                if (this.recordType == 0xB2)
                {
                    this.stream.agfs(1);
                    return;
                }

                this.stream.agfs(-2);
                return;
            }

            this.data = this.stream.agfz();
            mergedAreas.AddArea(BinaryRecordCodec.ReadCellArea(this.data, 0));
        }
    }

    /// <summary>
    /// Reads a protected range together with its protection data block. The block length is at 0,
    /// and the areas start at 4 as a count plus 16 bytes each. Then come the name as a counted
    /// string and a length-prefixed descriptor that is skipped. SheetRecordReader.ReadDataBlock
    /// reads the data block that follows.
    /// </summary>
    private void ReadProtectedRangeIso()
    {
        this.data = this.stream.agfz();
        int offset = 0;
        ProtectedRange range = new ProtectedRange(this.worksheet.AllowEditRanges);
        int blockLength = BitConverter.ToInt32(this.data, offset);
        offset += 4;
        range.cgvg = BinaryRecordCodec.ReadCellAreaList(this.data, offset);
        // With two areas and the name "R1", the offset goes from 4 to 4 + 4 + 32 = 40, then to 40
        // + 4 + 4 = 48 before the descriptor length.
        offset += 4 + range.cgvg.Count * 16;
        range.Name = BinaryRecordCodec.ReadStringAt(this.data, offset);
        offset += 4 + range.Name.Length * 2;
        int descriptorLength = BitConverter.ToInt32(this.data, offset);
        offset += 4 + descriptorLength;
        SheetRecordReader.ReadDataBlock(range.cgvl(), this.data, offset, blockLength);
        // If the range added last has the same name, this record replaces it, so a legacy record
        // followed by this one leaves a single range. Otherwise the range is appended.
        if (this.worksheet.AllowEditRanges.Count > 0)
        {
            if (this.worksheet.AllowEditRanges[this.worksheet.AllowEditRanges.Count - 1].Name == range.Name)
            {
                this.worksheet.AllowEditRanges.RemoveAt(this.worksheet.AllowEditRanges.Count - 1);
            }

            this.worksheet.AllowEditRanges.cgvp(range);
        }
        else
        {
            this.worksheet.AllowEditRanges.cgvp(range);
        }
    }

    /// <summary>
    /// Legacy protected range: a 16-bit value at 0 passed to cgvl, the areas at 2 and the name
    /// after them. It is not added when the range added last has the same name, so it does not
    /// duplicate a range already read from the extended record.
    /// </summary>
    private void ReadProtectedRange()
    {
        this.data = this.stream.agfz();
        int offset = 0;
        ProtectedRange range = new ProtectedRange(this.worksheet.AllowEditRanges);
        range.cgvl(BitConverter.ToUInt16(this.data, offset));
        offset += 2;
        range.cgvg = BinaryRecordCodec.ReadCellAreaList(this.data, offset);
        offset += 4 + range.cgvg.Count * 16;
        range.Name = BinaryRecordCodec.ReadStringAt(this.data, offset);
        if (this.worksheet.AllowEditRanges.Count > 0)
        {
            if (this.worksheet.AllowEditRanges[this.worksheet.AllowEditRanges.Count - 1].Name != range.Name)
            {
                this.worksheet.AllowEditRanges.cgvp(range);
            }
        }
        else
        {
            this.worksheet.AllowEditRanges.cgvp(range);
        }
    }

    /// <summary>
    /// Legacy protection: a 16-bit password value at 0, then the flag fields. Both are applied only
    /// when cgvt is null or its abki is null; otherwise the record changes nothing.
    /// </summary>
    private void ReadSheetProtection()
    {
        this.data = this.stream.agfz();
        Protection protection = this.worksheet.cizp();
        ushort password = BitConverter.ToUInt16(this.data, 0);
        if (protection.cgvt == null || protection.cgvt.abki == null)
        {
            protection.cgvu(password);
            this.ReadProtectionFlags(protection, 0);
        }
    }

    /// <summary>
    /// Protection record with a data block. The block length is at 0, the flag fields sit two bytes
    /// later than in the legacy record, and the block starts where the flags end, 68 bytes in.
    /// </summary>
    internal void ReadProtectionPassword()
    {
        this.data = this.stream.agfz();
        Protection protection = this.worksheet.cizp();
        int blockLength = BitConverter.ToInt32(this.data, 0);
        int offset = this.ReadProtectionFlags(protection, 2);
        SheetRecordReader.ReadDataBlock(protection.cgvu(), this.data, offset, blockLength);
    }

    /// <summary>
    /// Sixteen flags, one per 4-byte field, each read from the first byte of its field starting at
    /// 2 + offset. Editing content is allowed when its byte is 0; every other permission needs its
    /// byte to equal 1. Returns the offset after the last field, 66 + offset.
    /// </summary>
    private int ReadProtectionFlags(Protection protection, int offset)
    {
        protection.AllowEditingContent = this.data[2 + offset] == 0;
        protection.AllowEditingObject = this.data[6 + offset] == 1;
        protection.AllowEditingScenario = this.data[10 + offset] == 1;
        protection.AllowFormattingCell = this.data[14 + offset] == 1;
        protection.AllowFormattingColumn = this.data[18 + offset] == 1;
        protection.AllowFormattingRow = this.data[22 + offset] == 1;
        protection.AllowInsertingColumn = this.data[26 + offset] == 1;
        protection.AllowInsertingRow = this.data[30 + offset] == 1;
        protection.AllowInsertingHyperlink = this.data[34 + offset] == 1;
        protection.AllowDeletingColumn = this.data[38 + offset] == 1;
        protection.AllowDeletingRow = this.data[42 + offset] == 1;
        protection.AllowSelectingLockedCell = this.data[46 + offset] == 1;
        protection.AllowSorting = this.data[50 + offset] == 1;
        protection.AllowFiltering = this.data[54 + offset] == 1;
        protection.AllowUsingPivotTable = this.data[58 + offset] == 1;
        protection.AllowSelectingUnlockedCell = this.data[62 + offset] == 1;
        return 66 + offset;
    }

    /// <summary>
    /// Packs a formula cell's avdb shifted left by 16, OR avdc, into a long. For example, 3 and 2
    /// give 3 &lt;&lt; 16 | 2 = 196610. GetCellKeyFromBytes must build the same key from a record
    /// so that both paths meet in the base class lookups.
    /// </summary>
    protected override object GetCellKey(FormulaCell cell)
    {
        return (long)cell.avdb << 16 | cell.avdc;
    }

    /// <summary>
    /// Builds the key from a record laid out by WriteRecordHeader. Bytes 9 and 10 form the low 16
    /// bits and bytes 5 to 8 the bits above, matching a little-endian 32-bit value at 5 and a
    /// 16-bit value at 9.
    /// </summary>
    protected override object GetCellKeyFromBytes(byte[] record)
    {
        return record[5] << 16 | (long)record[6] << 24 | (long)record[7] << 32 | (long)record[8] << 40 | record[9] | record[10] << 8;
    }

    /// <summary>
    /// Writes the row at offset 5 and the column, cut to 16 bits, at offset 9: the positions
    /// GetCellKeyFromBytes reads back.
    /// </summary>
    protected override void WriteRecordHeader(byte[] record, int row, int column)
    {
        ValueConverter.WriteInt32(record, 5, row);
        ValueConverter.WriteInt16(record, 9, (short)column);
    }

    /// <summary>
    /// A text value goes first to any pending anchored area, then to a pending rich value, and only
    /// then to the base class. The first one that accepts the value stops the chain.
    /// </summary>
    internal override void SetCellText(int styleIndex, string text)
    {
        if (this.pendingAreaCount > 0 && this.TryAssignToPendingArea(styleIndex, ValueKind5.String, text))
        {
            return;
        }

        if (!this.TrySetRichValue(styleIndex))
        {
            base.SetCellText(styleIndex, text);
        }
    }

    /// <summary>
    /// Typed values follow the same chain as text: pending anchored area, then pending rich value,
    /// then the base class.
    /// </summary>
    internal override void SetCellValueTyped(int styleIndex, ValueKind5 kind, object value)
    {
        if (this.pendingAreaCount > 0 && this.TryAssignToPendingArea(styleIndex, kind, value))
        {
            return;
        }

        if (!this.TrySetRichValue(styleIndex))
        {
            base.SetCellValueTyped(styleIndex, kind, value);
        }
    }

    /// <summary>
    /// Matches the current cell (row from cawd.yyf, column from cawf.bwab) against each cell-based
    /// target in bfwf. At the top-left cell, the value is stored as the target's cached result, the
    /// cell is marked Shared and the target is registered in cavt.cbmg. The bottom-right cell and
    /// any cell inside the area hand the value to cawo for the target. Returns false when no area
    /// covers the cell.
    /// </summary>
    private bool TryAssignToPendingArea(int styleIndex, ValueKind5 kind, object value)
    {
        int row = this.cawd.yyf;
        foreach (ArrayFormulaTarget target in this.bfwf.Values)
        {
            if (target.IsCellBased())
            {
                CellArea area = target.bmva();
                if (area.StartRow == row && area.StartColumn == this.cawf.bwab)
                {
                    // At the top-left cell, the pending count drops only when cblm() holds for the
                    // area. At the bottom-right cell it always drops.
                    if (area.cblm())
                    {
                        this.pendingAreaCount--;
                    }

                    target.avcz = kind;
                    target.avda = value;
                    this.cawf.bwad = ValueKind5.Shared;
                    this.cawf.bwae = target;
                    this.cavt.cbmg.befe((FormulaCell)target);
                    this.caws();
                    return true;
                }

                if (area.EndRow == row && area.EndColumn == this.cawf.bwab)
                {
                    this.pendingAreaCount--;
                    this.cawo((FormulaCell)target, styleIndex, kind, value);
                    return true;
                }

                if (area.cblo(row, this.cawf.bwab))
                {
                    this.cawo((FormulaCell)target, styleIndex, kind, value);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The length read includes the 4-byte column field, so after the column is read only length -
    /// 4 bytes remain to skip. The column is returned so that the next short record can be placed
    /// after it.
    /// </summary>
    private int SkipCellRecord()
    {
        int length = this.stream.agft();
        int column = this.stream.agfx();
        this.stream.agfs(length - 4);
        return column;
    }

    /// <summary>
    /// Reads the column and, if cawp accepts it, loads the remaining body into data. A rejected
    /// column is skipped and returned as -column - 1: column 0 becomes -1, so callers can tell a
    /// rejected column apart and still recover its number.
    /// </summary>
    private int ReadCellRecord(int length)
    {
        int column = this.stream.agfx();
        if (this.cawp(column))
        {
            this.data = this.stream.agfu(length);
            return column;
        }

        this.stream.agfs(length);
        return -column - 1;
    }

    /// <summary>
    /// Same as ReadCellRecord, but reads the length itself. A length shorter than the 4 column
    /// bytes returns -1 without reading anything more.
    /// </summary>
    private int ReadCell()
    {
        int length = this.stream.agft() - 4;
        if (length < 0)
        {
            return -1;
        }

        int column = this.stream.agfx();
        if (this.cawp(column))
        {
            this.data = this.stream.agfu(length);
            return column;
        }

        this.stream.agfs(length);
        return -column - 1;
    }

    /// <summary>
    /// Loops over row and cell records until 146. A row header sets the current row and cawc, where
    /// true means cells are ignored. Each cell record is then either decoded and passed to the
    /// SetCell methods, or skipped according to cawc and the per-kind flags. The local column
    /// tracks the last cell so the column-less short records (12 to 18) can be placed.
    /// </summary>
    private bool ReadSheetData()
    {
        int column;
        // When the load filter excludes cell data, every row header is skipped and cawc stays true
        // from here on, so every cell record is skipped as well.
        bool skipAllCells = (this.loadContext.DataFilter & LoadDataFilterOptions.CellData) == 0;
        // cawc starts true, so any cells before the first row header are skipped.
        this.cawc = true;
        bool skipRow = skipAllCells;
        int row = 0;
        column = 0;
        // Set by record 49 and consumed by the next array formula record to decide its array type.
        int tableStyleIndex = -1;
        while (true)
        {
            this.recordType = this.stream.agfr();
            int type = this.recordType;
            switch (type)
            {
                case 0:
                    if (skipAllCells)
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.cawr();
                    // A row header needs more than 8 body bytes after its 4-byte row index. A
                    // shorter one ends the sheet data and the worksheet read.
                    int rowLength = this.stream.agft() - 4;
                    if (rowLength <= 8)
                    {
                        return false;
                    }

                    row = this.stream.agfx();
                    // With cavm set, cavn.StartRow can reject the row. Its body is then skipped
                    // and its cells are ignored through cawc.
                    if (this.cavm && !this.cavn.StartRow(row))
                    {
                        this.stream.agfs(rowLength);
                        this.cawc = true;
                        skipRow = true;
                        continue;
                    }

                    // Row body: the style at 0 (mapped through GetSheetIndex only when yyn() says
                    // so), the height as 16 bits at 4, and a flag byte at 7 that feeds yyg and
                    // yyk.
                    this.data = this.stream.agfu(rowLength);
                    this.cawc = false;
                    this.cawd = new BorderStyles();
                    this.cawd.yyf = row;
                    this.cawd.yyj = BitConverter.ToInt16(this.data, 4);
                    this.cawd.yyg = (byte)(this.data[7] << 1);
                    this.cawd.yyk((byte)(this.data[7] & 7));
                    if (this.cawd.yyn())
                    {
                        this.cawd.yyi = this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0));
                    }

                    this.cawq();
                    continue;
                case 1:
                    // Each cell kind has its own keep flag: cavu for blanks, cavw for numbers,
                    // cavy for errors, cavx for booleans, cavv for strings and cawa for formulas.
                    // A skipped cell still returns its column for the short records that follow.
                    if (this.cawc || !this.cavu)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    int blankLength = this.stream.agft() - 4;
                    if (blankLength <= 0)
                    {
                        return false;
                    }

                    column = this.ReadCellRecord(blankLength);
                    if (column < 0)
                    {
                        continue;
                    }

                    // Every cell body begins with a 32-bit word whose low 24 bits hold the style
                    // id, mapped through GetSheetIndex. The value follows at offset 4.
                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Null, null);
                    continue;
                case 2:
                    if (this.cawc || !this.cavw)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Int32, BitConverter.ToInt32(this.data, 4));
                    continue;
                case 3:
                    if (this.cawc || !this.cavy)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Error, ValueConverter.ByteToObject(this.data[4]));
                    continue;
                case 4:
                    if (this.cawc || !this.cavx)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Boolean, this.data[4] != 0 ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse);
                    continue;
                case 5:
                    if (this.cawc || !this.cavw)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Double, BitConverter.ToDouble(this.data, 4));
                    continue;
                case 6:
                    if (this.cawc || !this.cavv)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        continue;
                    }

                    this.SetCellText(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), BinaryRecordCodec.ReadStringAt(this.data, 4));
                    continue;
                case 7:
                    if (this.cawc || !this.cavv)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        continue;
                    }

                    // Record 7 holds a shared-string index at 4. Any rich value announced for this
                    // cell is dropped once the index is stored.
                    this.cawo(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), BitConverter.ToInt32(this.data, 4));
                    this.richValue = null;
                    continue;
                // Formula cells are read when formulas are kept, or when their cached kind is kept
                // as a plain value. A rejected column sets skipRow so that related array records
                // can be dropped.
                case 8:
                    if (this.cawc || !this.cawa && !this.cavv)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        skipRow = true;
                        continue;
                    }

                    // String formula layout: style (4 bytes), counted text, 2 flag bytes, then the
                    // formula. The formula length is the body minus 10 and minus the text bytes:
                    // text "ab" in a 30-byte body leaves 30 - 10 - 4 = 16 bytes, starting at
                    // offset 14. Bit 1 of the first flag byte sets always-calculate.
                    int stringOffset = 4;
                    string text = BinaryRecordCodec.ReadLengthPrefixedString(this.data, ref stringOffset);
                    int formulaLength = this.data.Length - 10 - text.Length * 2;
                    if (this.cawa && formulaLength > 0)
                    {
                        skipRow = false;
                        byte[] stringFormula = new byte[formulaLength];
                        Array.Copy(this.data, stringOffset + 2, stringFormula, 0, stringFormula.Length);
                        this.SetFormulaCell(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.String, text, stringFormula, (this.data[stringOffset] & 2) != 0);
                        continue;
                    }

                    this.SetCellText(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), text);
                    continue;
                case 9:
                    if (this.cawc || !this.cawa && !this.cavw)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        skipRow = true;
                        continue;
                    }

                    // Number formula layout: cached double at 4, flag bytes at 12, formula from
                    // 14. Without cawa, only the cached double is kept, as a plain value.
                    if (this.cawa)
                    {
                        skipRow = false;
                        byte[] numberFormula = new byte[this.data.Length - 14];
                        Array.Copy(this.data, 14, numberFormula, 0, numberFormula.Length);
                        this.SetFormulaCell(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Double, BitConverter.ToDouble(this.data, 4), numberFormula, (this.data[12] & 2) != 0);
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Double, BitConverter.ToDouble(this.data, 4));
                    continue;
                case 10:
                    if (this.cawc || !this.cawa && !this.cavx)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        skipRow = true;
                        continue;
                    }

                    // Boolean and error formulas share one layout: value byte at 4, flags at 5,
                    // formula from 7.
                    if (this.cawa)
                    {
                        skipRow = false;
                        byte[] booleanFormula = new byte[this.data.Length - 7];
                        Array.Copy(this.data, 7, booleanFormula, 0, booleanFormula.Length);
                        this.SetFormulaCell(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Boolean, this.data[4] == 1 ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse, booleanFormula, (this.data[5] & 2) != 0);
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Boolean, this.data[4] == 1 ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse);
                    continue;
                case 11:
                    if (this.cawc || !this.cawa && !this.cavy)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        skipRow = true;
                        continue;
                    }

                    if (this.cawa)
                    {
                        skipRow = false;
                        byte[] errorFormula = new byte[this.data.Length - 7];
                        Array.Copy(this.data, 7, errorFormula, 0, errorFormula.Length);
                        this.SetFormulaCell(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Error, ValueConverter.ByteToObject(this.data[4]), errorFormula, (this.data[5] & 2) != 0);
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Error, ValueConverter.ByteToObject(this.data[4]));
                    continue;
                case 12:
                    // Short records carry no column, so it is derived from the previous cell. A
                    // skipped column c was stored as -c - 1, and negating that gives c + 1; a
                    // column that was read simply increments. After column 4, either way, the
                    // short cell goes to column 5.
                    if (column < 0)
                    {
                        column = -column;
                    }
                    else
                    {
                        column++;
                    }

                    if (this.cawc || !this.cavu || !this.cawp(column))
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    // A blank short record needs its 4-byte style word. A shorter body ends the
                    // sheet data.
                    if (this.data.Length < 4)
                    {
                        return false;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Null, null);
                    continue;
                case 13:
                    if (column < 0)
                    {
                        column = -column;
                    }
                    else
                    {
                        column++;
                    }

                    if (this.cawc || !this.cavw || !this.cawp(column))
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    if (this.data.Length < 8)
                    {
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Int32, BitConverter.ToInt32(this.data, 4));
                    continue;
                case 14:
                    if (column < 0)
                    {
                        column = -column;
                    }
                    else
                    {
                        column++;
                    }

                    if (this.cawc || !this.cavy || !this.cawp(column))
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    if (this.data.Length <= 4)
                    {
                        continue;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Error, ValueConverter.ByteToObject(this.data[4]));
                    continue;
                case 15:
                    if (column < 0)
                    {
                        column = -column;
                    }
                    else
                    {
                        column++;
                    }

                    if (this.cawc || !this.cavx || !this.cawp(column))
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    if (this.data.Length < 4)
                    {
                        return false;
                    }

                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Boolean, this.data[4] != 0 ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse);
                    continue;
                case 16:
                    if (column < 0)
                    {
                        column = -column;
                    }
                    else
                    {
                        column++;
                    }

                    if (this.cawc || !this.cavw || !this.cawp(column))
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    this.SetCellValueTyped(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), ValueKind5.Double, BitConverter.ToDouble(this.data, 4));
                    continue;
                case 17:
                    if (column < 0)
                    {
                        column = -column;
                    }
                    else
                    {
                        column++;
                    }

                    if (this.cawc || !this.cavv || !this.cawp(column))
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    this.SetCellText(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), BinaryRecordCodec.ReadStringAt(this.data, 4));
                    continue;
                case 18:
                    if (column < 0)
                    {
                        column = -column;
                    }
                    else
                    {
                        column++;
                    }

                    if (this.cawc || !this.cavv || !this.cawp(column))
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    int sharedStringStyle = this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215);
                    // Record 18 carries a shared-string index. A pending rich value takes
                    // precedence, and the index is then not stored.
                    if (this.TrySetRichValue(sharedStringStyle))
                    {
                        continue;
                    }

                    this.cawo(sharedStringStyle, BitConverter.ToInt32(this.data, 4));
                    continue;
                case 62:
                    if (this.cawc || !this.cavv)
                    {
                        column = this.SkipCellRecord();
                        continue;
                    }

                    column = this.ReadCell();
                    if (column < 0)
                    {
                        continue;
                    }

                    // Record 62 marks the cell as a string and stores an entry read by
                    // WorkbookReader3.ReadEntry with the context's local names.
                    this.cawf.bwad = ValueKind5.String;
                    this.cawo(this.loadContext.GetSheetIndex(BitConverter.ToInt32(this.data, 0) & 16777215), WorkbookReader3.ReadEntry(this.data, 4, this.sheetContext.mao.GetLocalNames()));
                    continue;
                // Record 49 remembers a table style index for the next array formula. Without cawa
                // it is skipped.
                case 49:
                    if (!this.cawa)
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.stream.agfs(1);
                    tableStyleIndex = this.stream.agfx();
                    continue;
                case 50:
                    {
                        this.data = this.stream.agfz();
                        // Record 50 looks up a rich value by index in the workbook. It stays
                        // pending only if the lookup succeeds and its vmg() kind is not None.
                        int richIndex = BitConverter.ToInt32(this.data, 0);
                        this.richValue = this.workbook.Worksheets.cjem(richIndex);
                        if (this.richValue == null)
                        {
                            continue;
                        }

                        if (this.richValue.vmg() != RichValueKind.None)
                        {
                            continue;
                        }

                        this.richValue = null;
                        continue;
                    }
                case 426:
                    {
                        if (!this.cawa)
                        {
                            this.stream.agfu();
                            continue;
                        }

                        this.data = this.stream.agfz();
                        // An array formula record is dropped when cells are ignored and cbln()
                        // holds for the area, or when the owning cell was skipped and cblm()
                        // holds. The formula bytes start at offset 17.
                        CellArea arrayArea = BinaryRecordCodec.ReadCellArea(this.data, 0);
                        if (this.cawc)
                        {
                            if (arrayArea.cbln())
                            {
                                continue;
                            }
                        }
                        else if (skipRow && arrayArea.cblm())
                        {
                            continue;
                        }

                        byte[] arrayFormulaBytes = new byte[this.data.Length - 17];
                        Array.Copy(this.data, 17, arrayFormulaBytes, 0, arrayFormulaBytes.Length);
                        // The owning cell is the current row and the last column, recovered from
                        // the -c - 1 form if that cell was skipped.
                        ArrayFormula arrayFormula = new ArrayFormula(row, column < 0 ? -column - 1 : column, arrayArea, arrayFormulaBytes);
                        // A pending table style index makes this an array type 1 formula only if
                        // TableStyles.btbr accepts it. Either way, the index is cleared once an
                        // array formula has used it.
                        if (tableStyleIndex > -1)
                        {
                            TableStyles tableStyles = this.worksheet.cixw.cjce;
                            if (tableStyles != null && tableStyles.btbr(tableStyleIndex))
                            {
                                arrayFormula.SetArrayType(1);
                            }

                            tableStyleIndex = -1;
                        }

                        arrayFormula.avdk(true);
                        // If the owning cell was skipped, the formula is only registered through
                        // bfwg. Otherwise it takes the cached kind and value that SetFormulaCell
                        // left in cawf and is also placed as a cell.
                        if (skipRow)
                        {
                            this.bfwg(arrayFormula);
                            continue;
                        }

                        arrayFormula.avcz = this.cawf.bwad;
                        arrayFormula.avda = this.cawf.bwae;
                        arrayFormula.avcy = FormulaParser3.BuildRowOrColumnRequest(arrayFormula.avdb, arrayFormula.avdc, false, 1);
                        if (!arrayArea.cblm())
                        {
                            // When cblm() is false for the area, the formula is also registered,
                            // wrapped by cawo when cavm is set.
                            this.bfwg(this.cavm ? this.cawo((ArrayFormulaTarget)arrayFormula) : arrayFormula);
                        }

                        this.cawo((FormulaCell)arrayFormula);
                        continue;
                    }
                case 427:
                    {
                        if (!this.cawa)
                        {
                            this.stream.agfu();
                            continue;
                        }

                        this.data = this.stream.agfz();
                        CellArea sharedArea = BinaryRecordCodec.ReadCellArea(this.data, 0);
                        if (this.cawc)
                        {
                            if (sharedArea.cbln())
                            {
                                continue;
                            }
                        }
                        else if (skipRow && sharedArea.cblm())
                        {
                            continue;
                        }

                        // Shared formula records follow the same skip rules, with formula bytes
                        // from offset 16. They are registered only when cavm is set and cblm() is
                        // false.
                        byte[] sharedFormulaBytes = new byte[this.data.Length - 16];
                        Array.Copy(this.data, 16, sharedFormulaBytes, 0, sharedFormulaBytes.Length);
                        ArrayFormula sharedFormula = new ArrayFormula(row, column < 0 ? -column - 1 : column, sharedArea, sharedFormulaBytes);
                        if (skipRow)
                        {
                            this.bfwg(sharedFormula);
                            continue;
                        }

                        sharedFormula.avcz = this.cawf.bwad;
                        sharedFormula.avda = this.cawf.bwae;
                        sharedFormula.avcy = FormulaParser3.BuildRowOrColumnRequest(sharedFormula.avdb, sharedFormula.avdc, false, 1);
                        if (this.cavm && !sharedArea.cblm())
                        {
                            this.bfwg(this.cawo((ArrayFormulaTarget)sharedFormula));
                        }

                        this.cawo((FormulaCell)sharedFormula);
                        continue;
                    }
                case 428:
                    if (!this.cawa)
                    {
                        this.stream.agfu();
                        continue;
                    }

                    this.data = this.stream.agfz();
                    // Record 428 creates an anchored area from its cell area, four 32-bit values
                    // at 16 to 28 and flag bits 0 to 4 of byte 32. The area is registered and
                    // counted in pendingAreaCount, so later cells inside it are routed by
                    // TryAssignToPendingArea.
                    CellArea anchorArea = BinaryRecordCodec.ReadCellArea(this.data, 0);
                    if (this.cawc)
                    {
                        if (anchorArea.cbln())
                        {
                            continue;
                        }
                    }
                    else if (skipRow && anchorArea.cblm())
                    {
                        continue;
                    }

                    int anchorFlags = this.data[32];
                    AnchoredArea anchored = new AnchoredArea(row, anchorArea.StartColumn, anchorArea, this.cavt, (anchorFlags & 2) != 0, (anchorFlags & 1) != 0, BitConverter.ToInt32(this.data, 16), BitConverter.ToInt32(this.data, 20), BitConverter.ToInt32(this.data, 24), BitConverter.ToInt32(this.data, 28), (anchorFlags & 4) != 0, (anchorFlags & 8) != 0);
                    anchored.SetAbsoluteStart((anchorFlags & 16) != 0);
                    this.bfwg(this.cavm ? this.cawo((ArrayFormulaTarget)anchored) : anchored);
                    this.pendingAreaCount++;
                    continue;
                case 146:
                    this.stream.agfs(1);
                    return true;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Stores the pending rich value through the base class, bypassing the pending-area check, and
    /// then clears it. Returns false when no rich value is pending.
    /// </summary>
    private bool TrySetRichValue(int styleIndex)
    {
        if (this.richValue == null)
        {
            return false;
        }

        base.SetCellValueTyped(styleIndex, ValueKind5.RichValue, this.richValue);
        this.richValue = null;
        return true;
    }

    /// <summary>
    /// Either records the cached result for the anchor of an array or shared formula, or creates a
    /// FormulaCell. A formula whose first byte is 5 and whose fifth byte is 1 or 2 refers to a cell
    /// by a row at 5 and a column at 13. When that cell is the current cell, only the style and
    /// cached value are kept in cawf, for the following array or shared record to pick up.
    /// </summary>
    private void SetFormulaCell(int styleIndex, ValueKind5 kind, object value, byte[] formula, bool alwaysCalculate)
    {
        bool isSharedReference = false;
        if (formula[0] == 5)
        {
            if (formula[4] == 1 || formula[4] == 2)
            {
                if (BitConverter.ToInt32(formula, 5) == this.cawd.yyf && BitConverter.ToUInt16(formula, 13) == this.cawf.bwab)
                {
                    this.cawf.bwac = styleIndex;
                    if (!this.TrySetRichValue(styleIndex))
                    {
                        this.cawf.bwad = kind;
                        this.cawf.bwae = value;
                    }

                    return;
                }

                // For any other referenced cell, the reference is rewritten into a 15-byte form
                // that starts with 7: the fifth byte is kept, the row is copied to 5 and the
                // column to 9. This is the layout the second branch reads.
                byte[] converted = new byte[15];
                converted[0] = 7;
                converted[4] = formula[4];
                Array.Copy(formula, 5, converted, 5, 4);
                Array.Copy(formula, 13, converted, 9, 2);
                formula = converted;
                isSharedReference = true;
            }
        }
        else if (this.cavm && formula[0] == 7 && formula[1] == 0 && formula[2] == 0 && formula[3] == 0)
        {
            if (formula[4] == 1 || formula[4] == 2)
            {
                if (BitConverter.ToInt32(formula, 5) == this.cawd.yyf && BitConverter.ToUInt16(formula, 9) == this.cawf.bwab)
                {
                    this.cawf.bwac = styleIndex;
                    if (this.richValue != null)
                    {
                        this.cawf.bwad = ValueKind5.RichValue;
                        this.cawf.bwae = this.richValue;
                        this.richValue = null;
                        return;
                    }

                    this.cawf.bwad = kind;
                    this.cawf.bwae = value;
                    return;
                }

                isSharedReference = true;
            }
        }

        // A new formula cell takes a pending rich value as its cached result in place of the
        // decoded one.
        FormulaCell cell = new FormulaCell(this.cawd.yyf, this.cawf.bwab);
        cell.avdm(alwaysCalculate);
        if (this.richValue != null)
        {
            cell.avcz = ValueKind5.RichValue;
            cell.avda = this.richValue;
            this.richValue = null;
        }
        else
        {
            cell.avcz = kind;
            cell.avda = value;
        }

        cell.avcy = formula;
        // A referencing formula is first offered to bfwh. A plain formula, or one that bfwh
        // declines, is stored with cawo.
        if (!isSharedReference || !this.bfwh(styleIndex, cell))
        {
            this.cawo(styleIndex, cell);
        }
    }

    /// <summary>
    /// Applies one column-range record: first and last column, width and style id as 32-bit values
    /// at 0 to 12, and flag bytes 16 and 17. The style id is mapped through GetSheetIndex, and a
    /// negative result is replaced by 15.
    /// </summary>
    private void ReadColumnInfo()
    {
        int index;
        this.data = this.stream.agfz();
        int firstColumn = BitConverter.ToInt32(this.data, 0);
        int lastColumn = BitConverter.ToInt32(this.data, 4);
        int width = BitConverter.ToInt32(this.data, 8);
        int styleIndex = BitConverter.ToInt32(this.data, 12);
        int mappedStyle = this.loadContext.GetSheetIndex(styleIndex);
        if (mappedStyle >= 0)
        {
            styleIndex = mappedStyle;
        }
        else
        {
            styleIndex = 15;
        }

        // Byte 16 holds hidden in bit 0 and custom width in bit 1. Byte 17 holds collapsed in bit
        // 4 and the outline level in bits 0 to 2.
        bool hidden = (this.data[16] & 1) != 0;
        bool customWidth = (this.data[16] & 2) != 0;
        bool collapsed = (this.data[17] & 16) != 0;
        int outlineLevel = this.data[17] & 7;
        ColumnCollection columns = this.worksheet.Cells.Columns;
        for (index = firstColumn; index <= lastColumn; index++)
        {
            Column column;
            // A range that reaches column 16383 or beyond is stored once, in a single column
            // object from ccvz whose index is set to the first column, and the loop stops after
            // one pass. Smaller ranges set each column in turn.
            if (lastColumn >= 16383)
            {
                column = columns.ccvz();
                column.ccvl(index);
            }
            else
            {
                column = columns[index];
            }

            column.ccvn(styleIndex);
            // Width conversion: below 256 + padding, the raw width is divided by 256 + padding;
            // otherwise padding is subtracted before dividing by 256. If padding were 5, a raw
            // width of 2304 gives (2304 - 5) / 256 ≈ 8.98, and 128 gives 128 / 261 ≈ 0.49.
            int padding = ColumnWidthConverter.PixelsToWidthUnits(this.workbook.Worksheets);
            if (width < 256 + padding)
            {
                column.ccvg = width / (256d + padding);
            }
            else
            {
                column.ccvg = (width - padding) / 256d;
            }

            // Hidden is only ever set here, never cleared, and ccvo receives the inverse of the
            // custom-width bit.
            if (hidden)
            {
                column.IsHidden = true;
            }

            column.ccvl((byte)outlineLevel);
            column.IsCollapsed = collapsed;
            column.ccvo(!customWidth);
            if (lastColumn >= 16383)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Bits 6 and 7 of byte 0 go to ciyz. Bit 0 of byte 1 sets the fitToPages field used later by
    /// ReadPageSetup, and bit 2 sets outline display. The tab color is read at 3, and the first
    /// visible row and column at 11 and 15, each ignored when -1. A counted string at 19 goes to
    /// cizb.
    /// </summary>
    private void ReadSheetProperties()
    {
        bool colorUnknown = false;
        this.data = this.stream.agfz();
        this.worksheet.ciyz.cgcn = (this.data[0] & 64) != 0;
        this.worksheet.ciyz.cgco = (this.data[0] & 128) != 0;
        this.fitToPages = (this.data[1] & 1) != 0;
        this.worksheet.IsOutlineShown = (this.data[1] & 4) != 0;
        CellColor2 tabColor = this.ReadColor(this.data, 3, out colorUnknown);
        this.worksheet.ciza = tabColor;
        int position = BitConverter.ToInt32(this.data, 11);
        if (position != -1)
        {
            this.worksheet.cizw().FirstVisibleRow = position;
        }

        position = BitConverter.ToInt32(this.data, 15);
        if (position != -1)
        {
            this.worksheet.cizw().FirstVisibleColumn = position;
        }

        this.worksheet.cizb = BinaryRecordCodec.ReadStringAt(this.data, 19);
    }

    /// <summary>
    /// The first view record fills the worksheet's default view from cizw(), and each later one
    /// creates a SheetViewState and adds it to cixy. Pane, selection and visible-flag records apply
    /// to the view read last. Record 134 ends the block.
    /// </summary>
    private void ReadWorksheetViews()
    {
        this.stream.agfs(1);
        SheetViewState view = null;
        while (true)
        {
            this.recordType = this.stream.agfr();
            switch (this.recordType)
            {
                case 137:
                    if (view == null)
                    {
                        view = this.worksheet.cizw();
                    }
                    else
                    {
                        view = new SheetViewState(this.worksheet);
                        this.worksheet.cixy.Add(view);
                    }

                    // View layout: flag bytes 0 and 1 hold gridlines, headers, zeros, outline,
                    // breaks, right-to-left, tab selection and comments. Byte 2 picks page-break
                    // preview (1) or page layout (2), and other values leave the view kind. Then
                    // come the first visible row and column at 6 and 10, the tab color index at
                    // 14, a 16-bit zoom at 18 and the top row at 26.
                    this.data = this.stream.agfz();
                    view.SetShowGridlines((this.data[0] & 2) != 0);
                    view.SetShowRowColumnHeaders((this.data[0] & 4) != 0);
                    view.SetShowZeros((this.data[0] & 8) != 0);
                    view.SetShowOutline((this.data[0] & 16) != 0);
                    view.SetShowBreaks((this.data[0] & 32) != 0);
                    view.SetRightToLeft((this.data[0] & 64) != 0);
                    view.IsTabSelected = (this.data[0] & 128) != 0;
                    view.SetShowComments((this.data[1] & 1) != 0);
                    switch (this.data[2])
                    {
                        case 1:
                            view.SetViewKind(ViewType.PageBreakPreview);
                            break;
                        case 2:
                            view.SetViewKind(ViewType.PageLayoutView);
                            break;
                    }

                    view.FirstVisibleRow = BitConverter.ToInt32(this.data, 6);
                    view.FirstVisibleColumn = BitConverter.ToInt32(this.data, 10);
                    view.SetTabColorIndex(this.data[14]);
                    view.SetZoom(BitConverter.ToInt16(this.data, 18));
                    view.TopRow = BitConverter.ToInt32(this.data, 26);
                    continue;
                case 151:
                    this.ReadPane(view.EnsurePanes());
                    continue;
                case 152:
                    this.ReadSelection(view);
                    continue;
                case 5127:
                    this.data = this.stream.agfz();
                    view.VisibleFlag = this.data[0] != 0;
                    continue;
                case 134:
                    this.stream.agfs(1);
                    return;
            }

            this.recordLength = this.stream.agft();
            this.stream.agfs(this.recordLength);
        }
    }

    /// <summary>
    /// Reads two doubles at 0 and 8, truncated to int, then 32-bit values at 16, 20 and 24. Bit 0
    /// of byte 28 goes to the worksheet through cizn. Bit 1 sets frozen panes on the default view
    /// from cizw(), whichever view this pane record belongs to.
    /// </summary>
    private void ReadPane(PaneCollection panes)
    {
        this.data = this.stream.agfz();
        panes.cgfm((int)BitConverter.ToDouble(this.data, 0));
        panes.cgfl((int)BitConverter.ToDouble(this.data, 8));
        panes.cgfj(BitConverter.ToInt32(this.data, 16));
        panes.cgfk(BitConverter.ToInt32(this.data, 20));
        panes.cgfj((byte)BitConverter.ToInt32(this.data, 24));
        this.worksheet.cizn((this.data[28] & 1) != 0);
        this.worksheet.cizw().SetHasFrozenPanes((this.data[28] & 2) != 0);
    }

    /// <summary>
    /// Creates the view's selection collection on first use, then adds one selection built from the
    /// 32-bit value at 0, the active row and column at 4 and 8, an area index at 12 and the area
    /// list at 16.
    /// </summary>
    private void ReadSelection(SheetViewState view)
    {
        CellReferenceCollection selections = view.Selections;
        if (selections == null)
        {
            selections = new CellReferenceCollection(view);
            view.Selections = selections;
        }

        this.data = this.stream.agfz();
        CellRangeSelection selection = new CellRangeSelection(BitConverter.ToInt32(this.data, 0));
        selection.SetRow(BitConverter.ToInt32(this.data, 4));
        selection.SetColumn(BitConverter.ToInt32(this.data, 8));
        selection.SetAreaIndex(BitConverter.ToInt32(this.data, 12));
        selection.SetAreas(BinaryRecordCodec.ReadCellAreaList(this.data, 16));
        selections.Add(selection);
    }

    /// <summary>
    /// Sets the default column width, the row height and two more sheet defaults. A base width of
    /// -1 means the width is derived from the character count at 4, using the workbook's cjdv and
    /// cjdu. Otherwise the base width is converted like a column width and clamped at 0.
    /// </summary>
    private void ReadSheetFormatProperties()
    {
        double width = 0d;
        this.data = this.stream.agfz();
        int baseWidth = BitConverter.ToInt32(this.data, 0);
        ushort charCount;
        if (baseWidth == -1)
        {
            charCount = BitConverter.ToUInt16(this.data, 4);
            // Worked example with integer arithmetic, cjdv 7, cjdu 5 and 8 characters: (56 + 5) /
            // 8 = 7, plus 1 is 8, times 8 is 64, minus 5 is 59, and 59 / 7.0 ≈ 8.43.
            width = (((this.workbook.Worksheets.cjdv * charCount + this.workbook.Worksheets.cjdu) / charCount + 1) * charCount - this.workbook.Worksheets.cjdu) / (double)this.workbook.Worksheets.cjdv;
        }
        else
        {
            if (256 + ColumnWidthConverter.PixelsToWidthUnits(this.workbook.Worksheets) > baseWidth)
            {
                width = baseWidth / (256d + ColumnWidthConverter.PixelsToWidthUnits(this.workbook.Worksheets));
            }
            else
            {
                width = (baseWidth - ColumnWidthConverter.PixelsToWidthUnits(this.workbook.Worksheets)) / 256d;
            }

            if (width < 0d)
            {
                width = 0d;
            }
        }

        this.worksheet.Cells.Columns.ccvz(width);
        // The 16-bit default height at 6 is zeroed when bit 1 of byte 8 is set, before it is
        // passed on. Bytes 10 and 11 are then passed to cbna and cbnb.
        int defaultHeight = BitConverter.ToUInt16(this.data, 6);
        if ((this.data[8] & 2) != 0)
        {
            defaultHeight = 0;
        }

        this.worksheet.Cells.cbnb(defaultHeight);
        this.worksheet.Cells.cbna(this.data[10]);
        this.worksheet.Cells.cbnb(this.data[11]);
    }

    /// <summary>
    /// Decodes an 8-byte color whose first byte, shifted right by 1, selects the kind. unknown is
    /// set only for kinds above 3, which also fall back to automatic.
    /// </summary>
    internal CellColor2 ReadColor(byte[] record, int offset, out bool unknown)
    {
        unknown = false;
        CellColor2 color = new CellColor2(false);
        switch (record[offset] >> 1)
        {
            case 0:
                color.SetAutomatic(true);
                break;
            case 1:
                // Indexed colors at 64 or above become automatic.
                if (record[offset + 1] >= 64)
                {
                    color.SetAutomatic(true);
                }
                else
                {
                    color.SetColor(ColorType.IndexedColor, record[offset + 1]);
                }

                break;
            case 2:
                // The RGB bytes sit at offsets 4 to 6 and are combined red first: 0x12, 0x34 and
                // 0x56 give 0x123456.
                offset += 4;
                color.SetColor(ColorType.RGB, (record[offset] << 16) + (record[offset + 1] << 8) + record[offset + 2]);
                break;
            case 3:
                color.SetColor(ColorType.Theme, record[offset + 1]);
                // Theme colors take their index from the next byte and a tint from a 16-bit value
                // at offset 2 divided by 32767, so -16384 gives about -0.5.
                color.SetTint(BitConverter.ToInt16(record, offset + 2) / 32767d);
                break;
            default:
                unknown = true;
                color.SetAutomatic(true);
                break;
        }

        return color;
    }
}
