/*
 * Reads one worksheet's binary record stream and fills a Worksheet with cell values and formulas,
 * column widths, row properties, views, page setup, autofilters, protection, merged cells,
 * hyperlinks, conditional formats, validations, sparklines and scenarios. Read loops over record
 * ids and hands each known id to a reader method. Grouped records are read by nested loops that
 * run until their closing id, and each such loop skips any other id by its size so the stream
 * stays aligned. The fields id, recordData and length hold the record in hand, while fitToPage,
 * crv and mTableFormulaCount carry state from one record to a later one. Cell values reach the
 * sheet through the base importer's ProcessCell family.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Charts;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Drawing;
using Aspose.Cells.Converter;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Metas;
using Aspose.Cells.Internal.Porting;
using System.Text;

#pragma warning disable 1591 // disable warnings on type/member to document
namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// Worksheet reader built on the binary cell importer. Read sets sheet, cells, reader and
    /// sheetInfo on every call, so those fields describe the sheet of the latest Read. Every reader
    /// method below assumes the stream sits just after a record id it was dispatched for, and must
    /// leave it at the next record id.
    /// </summary>
    internal class XlsbWorksheetReader : CellsDataImportBinary
    {
        /// <summary>
        /// Target workbook, taken from the owning reader. Dxf styles, defined names, value metadata
        /// and the column width constants are looked up on its Worksheets collection.
        /// </summary>
        [CXXRawPointerMember]
        readonly Aspose.Cells.Workbook workbook;

        [CXXRawPointerMember]
        readonly XlsbReader xlsbReader;

        /// <summary>
        /// Shared import data from the owning reader. It supplies the load filters and GetMapXf,
        /// which turns a style index from the file into the workbook's style index; every cell, row
        /// and column style below passes through that map.
        /// </summary>
        [CXXRawPointerMember]
        readonly DataImpWhole GlobalData;

        [CXXRawPointerMember]
        Worksheet sheet;

        /// <summary>
        /// Stream that every reader method reads from. ReadRecordId and ReadRecordSize consume the
        /// record header, and ReadRecordData returns the body that follows.
        /// </summary>
        [CXXRawPointerMember]
        XlsbBinaryReader reader;

        [CXXRawPointerMember]
        DataImpWorksheet sheetInfo;

        /// <summary>
        /// Scratch for the record in hand. Each reader method overwrites id and recordData, so a
        /// method that calls another reader method cannot rely on recordData afterwards and must
        /// have copied what it needs to locals first.
        /// </summary>
        int id;
        byte[] recordData;
        int length;

        /// <summary>
        /// Set by ReadWsProp from bit 0 of byte 1. ReadPageSetup reads it to choose between
        /// fit-to-pages counts and a plain zoom. Read does not reset it, so it keeps the value from
        /// the last sheet-properties record read, or false if there has been none.
        /// </summary>
        bool fitToPage = false;

        /// <summary>
        /// Rich value metadata announced by record 50 and waiting for the next cell.
        /// ProcessRichValue and ProcessFormulaCell store it as a Meta value and clear it, and the
        /// shared-string case 7 in ReadCellTable clears it as well, so a pending value never
        /// outlives the next cell.
        /// </summary>
        CellRichValue crv;

        /// <summary>
        /// Number of cached data-table ranges that are still open. It goes up for each record 428
        /// and down at a table's bottom-right cell, or at its only cell when the range is a single
        /// cell. While it is above zero, ProcessCell and ProcessStringCell try ProcessTableFormula
        /// first for every cell.
        /// </summary>
        int mTableFormulaCount = 0;

        /// <summary>
        /// Passes the workbook's worksheet collection and load options to the base importer, and
        /// keeps the owning reader, its workbook and its import data for the lookups the reader
        /// methods make.
        /// </summary>
        internal XlsbWorksheetReader(XlsbReader reader)
            : base(reader._workbook.Worksheets, reader._impData._loadOptions)
        {
            this.xlsbReader = reader;
            this.workbook = reader._workbook;
            this.GlobalData = reader._impData;
        }

        /// <summary>
        /// Reads records until the sheet's closing id 130, or until ReadCellTable or ReadCFs asks
        /// to stop. It expects binaryReader to be positioned at the first record after the sheet's
        /// opening record, and DataImpWorksheet to carry the Worksheet to fill together with its
        /// relationship data.
        /// </summary>
        internal void Read(DataImpWorksheet sheetInfo, XlsbBinaryReader binaryReader)
        {
            
            // Points the styles reader at this same stream, so any style data read through it
            // while this sheet is read comes from the current position.
            if (xlsbReader.StylesReader != null)
            {
                xlsbReader.StylesReader.reader = binaryReader;
            }

            this.sheetInfo = sheetInfo;
            this.sheet = sheetInfo.Worksheet;
            this.cells = sheet.Cells;
            this.reader = binaryReader;

            // Stays true until the first cell table record, 145, is met. It drives the one-time
            // cell collection setup, and it tells the closing record whether FinishCells has
            // anything to finish.
            bool flag = true;

        ProcessRecord:

            id = reader.ReadRecordId();

            // Each case consumes its whole record, including any nested child records up to that
            // group's closing id, before control comes back to ProcessRecord.
            switch (id)
            {
                // Closing record of the sheet. FinishCells runs only if a cell table was started
                // and the sheet is not being skipped, and Seek(1) steps over the one-byte size of
                // this body-less record.
                case 130:
                    if (!flag && !skipSheet)
                    {
                        FinishCells();
                    }
                    reader.Seek(1);
                    goto EndReadSheet;
                case 147:
                    ReadWsProp();
                    break;

                case 133:
                    ReadViews();
                    break;

                case 422:
                    ReadCustomViews();
                    break;

                case 485:
                    ReadDefaultOptions();
                    break;

                case 60:
                    ReadColInfo();
                    break;

                // The cell collection is prepared only at the first cell table. With a cells
                // handler the sheet is set up only if CheckStartSheet accepts it, and with the
                // smaller initial capacities 128, 128 and 16. Without a handler the capacities are
                // 4096, 4096 and 64. Reset then binds the importer to the cells and the load
                // filters.
                case 145:
                    if (flag)
                    {
                        flag = false;
                        if (hasHandler)
                        {
                            if (CheckStartSheet(sheet))
                            {
                                this.cells.InitCollection(128, 128, 16);
                                this.Reset(cells, GlobalData.loadFilters);
                            }
                        }
                        else
                        {
                            this.cells.InitCollection(4096, 4096, 64);
                            this.Reset(cells, GlobalData.loadFilters);
                        }
                    }
                    // Steps over the one-byte size of the body-less cell table opening record
                    // before its rows are read.
                    reader.Seek(1);
                    if (!skipSheet)
                    {
                        // ReadCellTable returns false when a row or short cell record is too small
                        // to parse. In that case the current row is still finished, and then the
                        // rest of the sheet is abandoned without reaching the closing record, so
                        // FinishCells does not run.
                        bool result = ReadCellTable();
                        FinishRow();
                        if (!result)
                        {
                            goto EndReadSheet;
                        }
                    }
                    break;
                case 161:
                    ReadAfilter();
                    break;
                case 678:
                    ReadProtectionIso();
                    break;
                case 535:
                    ReadProtection();
                    break;
                case 680:
                    ReadRangeProtectionIso();
                    break;
                case 536:
                    ReadRangeProtection();
                    break;
                case 177:
                    ReadMergedCells();
                    break;
                case 392:
                    ReadHPageBreaks(sheet.InnerHorizontalPageBreaks);
                    break;
                case 394:
                    ReadVPageBreaks(sheet.InnerVerticalPageBreaks);
                    break;
                case 476:
                    ReadMargins(sheet.InnerPageSetup);
                    break;
                case 477:
                    ReadPrintOptions(sheet.InnerPageSetup);
                    break;
                case 478:
                    ReadPageSetup(sheet.InnerPageSetup, null);
                    break;
                case 479:
                    ReadHeaderFooter(sheet.InnerPageSetup);
                    break;
                case 494:
                    ReadHyperlink();
                    break;

                // ReadCFs returns true only when it meets id 0 inside the conditional format
                // block; that ends this sheet's read at once, without the closing-record steps.
                case 461:
                    if (ReadCFs())
                        goto EndReadSheet;
                    break;
                case 1135:
                    ReadConditionalFormattings14();
                    break;
                case 573:
                    ReadDVs();
                    break;

                // These four records each carry one length-prefixed string at offset 0. It is kept
                // on sheetInfo as a relationship id (drawing, legacy drawing, header/footer legacy
                // drawing, background picture); no part is opened here.
                case 550:
                    recordData = reader.ReadRecordData();
                    sheetInfo.DrawingRid = XlsbHelper.ReadString(recordData, 0);
                    break;
                case 551:
                    recordData = reader.ReadRecordData();
                    sheetInfo.LegacyDrawingRid = XlsbHelper.ReadString(recordData, 0);
                    break;
                case 552:
                    recordData = reader.ReadRecordData();
                    sheetInfo.LegacyDrawingHFRid = XlsbHelper.ReadString(recordData, 0);
                    break;
                case 562:
                    recordData = reader.ReadRecordData();
                    sheetInfo.BgPictureRid = XlsbHelper.ReadString(recordData, 0);
                    break;
                case 639:
                    ReadOleObj();
                    break;
                case 644:
                    ReadControls();
                    break;
                case 1054:
                    this.ReadDVs14();
                    break;
                case 1041:
                    this.ReadSparklineGroup();
                    break;

                case 500:
                    ReadScenarios();
                    break;
                case 3072:
                    ReadRecord3072();
                    break;
                // Unknown ids are skipped by their declared size, which keeps the stream on record
                // boundaries whatever the file contains.
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }

            goto ProcessRecord;
        EndReadSheet:;
        }

        /// <summary>
        /// Takes the body as a 16-byte identifier and stores it upper-cased as the sheet's _uid. A
        /// body of any other length is read and ignored.
        /// </summary>
        private void ReadRecord3072()
        {
            recordData = reader.ReadRecordData();
            if (recordData.Length == 16)
            {
                this.sheet._uid = OpenXMLUtil.GuidToString(recordData).ToUpper();
            }
        }
        /// <summary>
        /// Reads one sparkline group header followed by its member records, up to closing id 1059.
        /// The group is added to the sheet before parsing, and starts as a Line group that plots
        /// empty cells as zero; later fields may overwrite the type.
        /// </summary>
        private void ReadSparklineGroup()
        {
            recordData = reader.ReadRecordData();
            SparklineGroup sg = new SparklineGroup(sheet.InitSparklineGroups());
            sheet.m_SparklineGroups.Add(sg);
            sg.Type = SparklineType.Line;
            sg.PlotEmptyCellsType = PlotEmptyCellsType.Zero;

            int pos = 0;
            Aspose.Cells.OpenXLSB.DataInfo.XlsbFRTHeader frt = new Aspose.Cells.OpenXLSB.DataInfo.XlsbFRTHeader();
            // XlsbFRTHeader.Read parses the leading header, including its formulas and sqref
            // areas, and returns the offset just after it. Every fixed field below is relative to
            // that offset.
            pos = frt.Read(recordData, pos);
            sg.Options = (Int16)BitConverter.ToInt16(recordData, pos);
            pos += 2;
            // Bit 0 of the option word says that the header's first formula is the horizontal date
            // axis range. It is taken only when the header actually carries a formula.
            if ((sg.Options & 1) != 0)
            {
                if (frt.Formulas != null && frt.Formulas.Length > 0)
                    sg.m_HorizontalAxisDateValue = frt.Formulas[0];
            }

            // Eight 8-byte colors follow, in order: series, negative points, horizontal axis,
            // markers, first, last, high and low point. A color that ReadBtrColor reports as not
            // set leaves that property unchanged, but the offset still moves on by 8. For example,
            // if the header ends at 20, the option word sits at 20–21, the colors at 22–85, the
            // axis maximum at 86, the minimum at 94, the line weight at 102 and the type byte at
            // 110.
            bool isNotSet = false;
            InternalColor color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.SeriesColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }
            color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.NegativePointsColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }
            color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.HorizontalAxisColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }
            color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.MarkersColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }
            color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.FirstPointColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }
            color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.LastPointColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }
            color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.HighPointColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }
            color = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet); pos += 8;
            if (!isNotSet)
            {
                sg.LowPointColor = new CellsColor(this.sheetInfo.ImpData.Workbook, color);
            }

            // Each axis bound is stored only when the group's matching axis type is Custom. The
            // offset advances by 8 either way, so the line weight and type byte are found at fixed
            // places.
            if (sg.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Custom)
            {
                sg.m_VerticalAxisMaxValue = BitConverter.ToDouble(recordData, pos);
            }
            pos += 8;
            if (sg.VerticalAxisMinValueType == SparklineAxisMinMaxType.Custom)
            {
                sg.m_VerticalAxisMinValue = BitConverter.ToDouble(recordData, pos);
            }
            pos += 8;
            sg.LineWeight = BitConverter.ToDouble(recordData, pos);
            pos += 8;
            // Type byte 0, 1 or 2 selects Line, Column or Stacked. Any other value keeps the Line
            // type set at the start.
            byte sType = recordData[pos];
            switch (sType)
            {
                case 0:
                    sg.Type = SparklineType.Line;
                    break;
                case 1:
                    sg.Type = SparklineType.Column;
                    break;
                case 2:
                    sg.Type = SparklineType.Stacked;
                    break;
            }

            // Member loop. It ends only at id 1059, whose body is skipped before returning, so
            // Read resumes at the next record.
            while (true)
            {
                this.id = this.reader.ReadRecordId();
                switch (id)
                {
                    // One record per sparkline. The sparkline sits at the top-left cell of the
                    // first sqref area in its header, and its data range is the header's first
                    // formula when there is one.
                    case 1043:
                        recordData = reader.ReadRecordData();
                        Sparkline s = new Sparkline(sg.Sparklines);
                        sg.Sparklines.Add(s);
                        pos = 0;
                        frt = new Aspose.Cells.OpenXLSB.DataInfo.XlsbFRTHeader();
                        pos = frt.Read(recordData, pos);
                        CellArea area = frt.GetSqrefAreas()[0];
                        s.SetRow(area.StartRow);
                        s.SetColumn(area.StartColumn);
                        if (frt.Formulas != null)
                        {
                            s.Formula = frt.Formulas[0];
                        }
                        break;
                    case 1059:
                        length = this.reader.ReadRecordSize();
                        this.reader.Seek(length);
                        return;
                    default:
                        length = this.reader.ReadRecordSize();
                        this.reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the scenario collection header and then the scenarios up to closing id 501. The
        /// header gives the current index as Int16 at 0, the shown index as Int16 at 2, and the
        /// sqref list at 4.
        /// </summary>
        internal void ReadScenarios()
        {
            recordData = reader.ReadRecordData();
            ScenarioCollection scs = sheet.Scenarios;
            scs.Current = BitConverter.ToInt16(recordData, 0);
            scs.Show = BitConverter.ToInt16(recordData, 2);
            scs.Sqref = XlsbHelper.ReadSQREFs(recordData, 4);

            Scenario sc = null;
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                // Starts a new scenario and adds it at once. The locked flag is byte 2 and the
                // hidden flag is byte 6, each equal to 1 when set. Name, comment and user follow
                // as length-prefixed UTF-16 strings. Each one moves the offset by 4 plus twice its
                // length: a name "Best" starting at 10 puts the comment at 22.
                case 502:
                    recordData = reader.ReadRecordData();
                    sc = new Scenario();
                    scs.Add(sc);
                    int pos2 = 2;
                    sc.m_IsLocked = (recordData[pos2] == 1);
                    pos2 += 4;
                    sc.m_IsHidden = (recordData[pos2] == 1);
                    pos2 += 4;

                    sc.m_Name = XlsbHelper.ReadString(recordData, pos2);
                    pos2 += 4 + (sc.m_Name == null ? 0 : sc.m_Name.Length * 2);
                    sc.m_Comment = XlsbHelper.ReadString(recordData, pos2);
                    pos2 += 4 + (sc.Comment == null ? 0 : sc.Comment.Length * 2);
                    sc.m_User = XlsbHelper.ReadString(recordData, pos2);
                    pos2 += 4 + (sc.User == null ? 0 : sc.User.Length * 2);
                    break;
                // Input cell: row at 0, column at 4, then 8 bytes are passed over to reach the
                // Int16 number format id at 16 and the value string at 18. The cell is attached to
                // the open scenario. When no scenario is open it is parsed and dropped.
                case 504:
                    recordData = reader.ReadRecordData();
                    ScenarioInputCell inputCell = new ScenarioInputCell();
                    if (sc != null)
                    {
                        sc.InputCells.Add(inputCell);
                    }
                    int pos3 = 0;
                    inputCell.m_Row = BitConverter.ToInt32(recordData, pos3);
                    pos3 += 4;
                    inputCell.m_Column = BitConverter.ToInt32(recordData, pos3);
                    pos3 += 12;
                    inputCell.NumFmtId = BitConverter.ToInt16(recordData, pos3);
                    pos3 += 2;
                    inputCell.m_Value = XlsbHelper.ReadString(recordData, pos3);
                    break;
                // Closes the current scenario; clearing sc keeps stray input cells from being
                // attached to it.
                case 503:
                    reader.Seek(1);
                    sc = null;
                    break;
                case 501:
                    reader.Seek(1);
                    return;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        }

        /// <summary>
        /// Reads the custom views block up to closing id 425, after skipping the one-byte size of
        /// the opening record. The first view object is a placeholder not added to the sheet, so
        /// child records that arrive before a view record have somewhere harmless to go.
        /// </summary>
        internal void ReadCustomViews()
        {
            reader.Seek(1);
            CustomSheetView cView = new CustomSheetView(sheet);

        ReadBegin:
            id = reader.ReadRecordId();
            switch (id)
            {
                // View record: a 16-byte GUID, then tab id, zoom and gridline color index as
                // Int32, then an Int32 of option bits, then a cell reference whose top-left cell
                // becomes the first visible cell. The view is added to the sheet before its fields
                // are filled.
                case 423:
                    cView = new CustomSheetView(sheet);
                    sheet.CustomViews.Add(cView);

                    recordData = reader.ReadRecordData();
                    int pos = 0;
                    byte[] uids = new byte[16];
                    Array.Copy(recordData, pos, uids, 0, 16);
                    cView._Guid = new Guid(uids);
                    pos += 16;
                    cView.TabId = BitConverter.ToInt32(recordData, pos);
                    pos += 4;
                    cView.Zoom = BitConverter.ToInt32(recordData, pos);
                    pos += 4;
                    cView.GridlineColorIndex = BitConverter.ToInt32(recordData, pos);
                    pos += 4;

                    // Low bits map one to one onto flags: for example p = 0x4000004 sets only
                    // gridlines and, through the view-type field, page break preview.
                    int p = BitConverter.ToInt32(recordData, pos);
                    pos += 4;
                    cView.ShowPageBreaks = (p & 1) != 0;
                    cView.ShowFormulas = (p & 2) != 0;
                    cView.IsGridlinesVisible = (p & 4) != 0;
                    cView.IsRowColumnHeadersVisible = (p & 8) != 0;
                    cView.IsOutlineShown = (p & 16) != 0;
                    cView.DisplayZeros = (p & 32) != 0;
                    cView.PageSetup.CenterHorizontally = (p & 64) != 0;
                    cView.PageSetup.CenterVertically = (p & 128) != 0;
                    cView.PageSetup.PrintHeadings = (p & 256) != 0;
                    cView.PageSetup.PrintGridlines = (p & 512) != 0;
                    cView.PageSetup.IsPercentScale = (p & 1024) != 0;
                    cView.HasPrintArea = (p & 2048) != 0;
                    cView.OnePrintArea = (p & 4096) != 0;
                    cView.IsFilter = (p & 8192) != 0;
                    cView.ShowFilterIcon = (p & 16384) != 0;
                    cView.IsSplitH = (p & 131072) != 0;
                    cView.IsSplitV = (p & 262144) != 0;
                    cView.IsHiddenRows = (p & 524288) != 0;
                    cView.IsHiddenColumns = (p & 2097152) != 0;
                    // Bits 22–23 (mask 0xC00000) give visibility: 0 visible, 0x400000 hidden,
                    // 0x800000 very hidden. The value 0xC00000 matches no case and leaves the
                    // default.
                    switch (p & 12582912)
                    {
                        case 0:
                            cView.VisibilityType = VisibilityType.Visible;
                            break;
                        case 4194304:
                            cView.VisibilityType = VisibilityType.Hidden;
                            break;
                        case 8388608:
                            cView.VisibilityType = VisibilityType.VeryHidden;
                            break;
                    }
                    cView.IsFilterUnique = (p & 33554432) != 0;
                    // Bits 26–27 (mask 0xC000000) give the view type: 0 normal, 0x4000000 page
                    // break preview, 0x8000000 page layout. All four bits set leave the default.
                    switch (p & 201326592)
                    {
                        case 0:
                            cView.ViewType = ViewType.NormalView;
                            break;
                        case 67108864:
                            cView.ViewType = ViewType.PageBreakPreview;
                            break;
                        case 134217728:
                            cView.ViewType = ViewType.PageLayoutView;
                            break;
                    }
                    cView.IsRulerVisible = (p & 536870912) != 0;
                    CellArea area = XlsbHelper.ReadRef(recordData, pos);
                    cView.FirstVisibleRow = area.StartRow;
                    cView.FirstVisibleColumn = area.StartColumn;
                    break;
                // The child records below all write into the view opened by the last view record,
                // or into the placeholder if none is open.
                case 151:
                    ReadPanes(cView.Panes);
                    break;
                case 152:
                    ReadSelections(cView.WorksheetView);
                    break;
                case 392:
                    ReadHPageBreaks(cView.HBreaks);
                    break;
                case 394:
                    ReadVPageBreaks(cView.VBreaks);
                    break;
                case 476:
                    ReadMargins(cView.PageSetup);
                    break;
                case 477:
                    ReadPrintOptions(cView.PageSetup);
                    break;
                case 478:
                    ReadPageSetup(cView.PageSetup, cView);
                    break;
                case 479:
                    ReadHeaderFooter(cView.PageSetup);
                    break;
                // Closing record of one view. A fresh placeholder takes its place, so later child
                // records cannot change the finished view.
                case 424:
                    reader.Seek(1);
                    cView = new CustomSheetView(sheet);
                    break;
                case 425:
                    reader.Seek(1);
                    return;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }

            goto ReadBegin;
        }

        /// <summary>
        /// Reads an embedded or linked object record and registers it on sheetInfo under its shape
        /// id. The display aspect is false only when the Int32 at 0 is 1. Bit 0 of byte 4 is the
        /// update flag, the Int32 at 8 is the shape id, byte 12 holds the link (bit 0) and
        /// auto-load (bit 1) flags, and the program id string starts at 14.
        /// </summary>
        void ReadOleObj()
        {
            recordData = reader.ReadRecordData();
            DataImpOleObj info = new DataImpOleObj(false);
            int pos = 14;
            info.DvAspect = BitConverter.ToInt32(recordData, 0) == 1 ? false : true;
            info.OleUpdate = ((recordData[4] & 0x0001) == 1);
            info.ShapeId = OpenXMLUtil.CvtToString(BitConverter.ToInt32(recordData, 8));
            info.isLink = ((recordData[12] & 0x1) == 1);
            info.AutoLoad = ((recordData[12] & 0x2) == 2);
            info.ProgId = XlsbHelper.GetString(recordData, ref pos);

            // A link carries an Int32 length and the bytes after it. The stored formula is the
            // length field itself plus len plus 4 more bytes: len 12 copies 20 bytes. It is stored
            // only if those bytes lie inside the record.
            if (info.isLink)
            {
                int len = BitConverter.ToInt32(recordData, pos);
                if (len >= 0 && len <= recordData.Length - pos - 8)
                {
                    info.formula = new byte[len + 8];
                    Array.Copy(recordData, pos, info.formula, 0, info.formula.Length);
                }
            }
            else
            {
                // An embedded object names its part by relationship id. The target is kept only
                // when sheetInfo knows that id; otherwise ImpEntryName stays unset.
                string relId = XlsbHelper.GetString(recordData, ref pos);
                DataRelationship rel = sheetInfo.GetRelInfo(relId);
                if (rel != null)
                {
                    info.ImpEntryName = rel.Target;
                }
            }
            // The key is the shape id behind a fixed prefix. Indexer assignment lets a later
            // record with the same shape id replace an earlier one.
            sheetInfo.ImpObjects["\0s" + info.ShapeId] = info;
        }

        /// <summary>
        /// Reads an ActiveX control record: shape id as Int32 at 0, then a relationship id string
        /// that is resolved to its target, then the control name. The entry goes into the same
        /// ImpObjects map as OLE objects, under the same prefixed shape-id key.
        /// </summary>
        void ReadControls()
        {
            DataKeepControl info = new DataKeepControl(false);
            recordData = reader.ReadRecordData();
            int pos = 4;
            info.ShapeId = OpenXMLUtil.CvtToString(BitConverter.ToInt32(recordData, 0));
            string rid = XlsbHelper.GetString(recordData, ref pos);
            info.ImpEntryName = this.sheetInfo.GetRelTarget(rid);
            info.Name = XlsbHelper.GetString(recordData, ref pos);
            sheetInfo.ImpObjects.Add("\0s" + info.ShapeId, info);
        }

        /// <summary>
        /// Reads the row page break block. The opening record's body is read and not used, then
        /// each break record 396 is added until closing id 393.
        /// </summary>
        void ReadHPageBreaks(HorizontalPageBreakCollection hBreaks)
        {
            recordData = reader.ReadRecordData();

        ReadBreak:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 393:
                    reader.Seek(1);
                    goto EndReadHBreaks;
                case 396:
                    ReadBreak(false, null, hBreaks);
                    break;
                default:
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ReadBreak;
            EndReadHBreaks:;
        }

        /// <summary>
        /// Column page break block. It has the same shape as the row block and shares break record
        /// 396, but closes at id 395.
        /// </summary>
        void ReadVPageBreaks(VerticalPageBreakCollection vBreaks)
        {
            recordData = reader.ReadRecordData();
        ReadBreak:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 395:
                    reader.Seek(1);
                    goto EndReadHBreaks;
                case 396:
                    ReadBreak(true, vBreaks, null);
                    break;
                default:
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ReadBreak;
        EndReadHBreaks:;
        }

        /// <summary>
        /// A break record holds the break position at 0 and the span ends at 4 and 8. The span is
        /// put in order first, so mn 20 and mx 5 become 5 and 20. Only the collection matching
        /// isCol is used, and the other argument may be null.
        /// </summary>
        void ReadBreak(bool isCol, VerticalPageBreakCollection vPageBreaks, HorizontalPageBreakCollection hPageBreaks)
        {
            recordData = reader.ReadRecordData();
            int v = BitConverter.ToInt32(recordData, 0);
            int mn = BitConverter.ToInt32(recordData, 4);
            int mx = BitConverter.ToInt32(recordData, 8);
            if (mx < mn)
            {
                int temp = mn;
                mn = mx;
                mx = temp;
            }
            // The two collections take their arguments in different orders: span first for
            // vertical breaks, position first for horizontal ones.
            if (isCol)
            {
                vPageBreaks.AddRead(mn, mx, v);
            }
            else
            {
                hPageBreaks.AddRead(v, mn, mx);
            }
        }

        /// <summary>
        /// Before the range is read, the filter is linked to the sheet-scoped _FILTERDATABASE name
        /// when the workbook defines one for this sheet index.
        /// </summary>
        void ReadAfilter()
        {
            AutoFilter af = sheet.AutoFilter;
            Name n = workbook.Worksheets.m_Names["_FILTERDATABASE", sheet.Index];
            if (n != null)
            {
                af.SetName(n.GetRange());
            }
            ReadAutoFilter(af, reader);
        }

        /// <summary>
        /// Reads an autofilter block from any reader into any AutoFilter, so it keeps its record
        /// bytes in locals rather than the instance fields. The range is stored as first row, last
        /// row, first column, last column. Filter columns follow until closing id 162.
        /// </summary>
        internal static void ReadAutoFilter(AutoFilter autoFilter, XlsbBinaryReader reader)
        {
            byte[] recordData = reader.ReadRecordData();
            int firstRow = BitConverter.ToInt32(recordData, 0);
            int lastRow = BitConverter.ToInt32(recordData, 4);
            int firstCol = BitConverter.ToInt32(recordData, 8);
            int lastCol = BitConverter.ToInt32(recordData, 12);
            autoFilter.SetRange0(firstRow, firstCol, lastRow, lastCol, false);
        ProcessRecord:
            int id = reader.ReadRecordId();
            switch (id)
            {
                case 162:
                    reader.Seek(1);
                    goto EndReadAFilter;
                case 163:
                    ReadFilterColumn(autoFilter, reader);
                    break;
                default:
                    reader.Seek(reader.ReadRecordSize());
                    break;
            }
            goto ProcessRecord;
            EndReadAFilter:;
        }

        /// <summary>
        /// Reads one filter column up to closing id 164. The column index is at 0. In byte 4, bit 0
        /// is the union flag and a clear bit 1 means the smart flag is true. Each filter record
        /// builds a new FilterColumn that replaces the previous one, so only the last filter kind
        /// read is kept.
        /// </summary>
        static void ReadFilterColumn(AutoFilter autoFilter, XlsbBinaryReader reader)
        {
            byte[] recordData = reader.ReadRecordData();
            int col = BitConverter.ToInt32(recordData, 0);
            bool hasUnion = (recordData[4] & 1) == 1;
            bool hasSmart = (recordData[4] & 2) == 0;
            FilterColumn fc = null;
        ProcessRecord:
            int id = reader.ReadRecordId();
            switch (id)
            {
                // At the close, a built filter is added. Without one, an empty column is still
                // added when the union flag is set or the smart flag is false. Otherwise the
                // column is left out.
                case 164:
                    reader.Seek(1);
                    if (fc != null)
                    {
                        autoFilter.m_FilterColumns.AddRead(fc);
                    }
                    else if (hasUnion || !hasSmart)
                    {
                        fc = new FilterColumn(autoFilter.m_FilterColumns, col, hasUnion, hasSmart);
                        autoFilter.m_FilterColumns.AddRead(fc);
                    }
                    goto EndReadFilterColumn;
                // Dynamic filter: type Int32 at 0 and a flag bit in byte 4, then two doubles at 5
                // and 13. The value is always stored, and the maximum only when the flag bit is
                // set.
                case 171:
                    recordData = reader.ReadRecordData();
                    fc = new FilterColumn(autoFilter.m_FilterColumns, col, hasUnion, hasSmart);
                    fc.FilterType = FilterType.DynamicFilter;
                    DynamicFilter df;
                    df = new DynamicFilter(fc);
                    fc.Filter = df;
                    int dfType = BitConverter.ToInt32(recordData, 0);
                    df.m_Type = XlsbUtil.GetDynamicFilterType(dfType);
                    bool valIsSet = (recordData[4] & 1) == 1;
                    double val = BitConverter.ToDouble(recordData, 5);
                    double maxVal = BitConverter.ToDouble(recordData, 13);
                    if (valIsSet)
                    {
                        df.MaxValue = maxVal;
                    }
                    df.Value = val;
                    break;
                // Top-N filter: byte 0 bits 0–2 are top, percent, and use-the-stored-count. The
                // count defaults to 10, and with bit 2 set it is the double at 1 truncated, so 5.0
                // gives 5. The double at 9 is kept as the criterion.
                case 170:
                    recordData = reader.ReadRecordData();
                    fc = new FilterColumn(autoFilter.m_FilterColumns, col, hasUnion, hasSmart);
                    fc.FilterType = FilterType.Top10;
                    bool isTop = (recordData[0] & 0x0001) == 0 ? false : true;
                    bool isPercent = (recordData[0] & 0x0002) == 0 ? false : true;
                    bool filterVal = (recordData[0] & 0x0004) == 0 ? false : true;
                    double uppedPer = BitConverter.ToDouble(recordData, 1);
                    double critic = BitConverter.ToDouble(recordData, 9);
                    int n = 10;
                    if (filterVal) n = (int)uppedPer;
                    Top10Filter t10 = new Top10Filter(fc, isTop, isPercent, n);
                    fc.Filter = t10;
                    t10.m_Criteria = critic;
                    break;
                // Color filter: the dxf index is the Int32 at 0, and byte 4 equal to 1 means the
                // fill color is matched.
                case 168:
                    recordData = reader.ReadRecordData();
                    fc = new FilterColumn(autoFilter.m_FilterColumns, col, hasUnion, hasSmart);
                    fc.FilterType = FilterType.ColorFilter;
                    ColorFilter cf = new ColorFilter(fc);
                    fc.Filter = cf;
                    cf.FilterByFillColor = recordData[4] == 1;
                    cf.DxfId = BitConverter.ToInt32(recordData, 0);
                    break;
                // Icon filter: an icon set type of -1 means no icon filter, and then fc is left as
                // it was. Otherwise the icon id is the Int32 at 4.
                case 169:
                    recordData = reader.ReadRecordData();
                    int it = BitConverter.ToInt32(recordData, 0);
                    if (it != -1)
                    {
                        int iconId = BitConverter.ToInt32(recordData, 4);
                        fc = new FilterColumn(autoFilter.m_FilterColumns, col, hasUnion, hasSmart);
                        fc.FilterType = FilterType.IconFilter;
                        IconFilter icf = new IconFilter(fc);
                        fc.Filter = icf;
                        icf.IconSetType = XlsbUtil.GetIconSetType(it);
                        icf.IconId = iconId;
                    }
                    break;
                // Value list and custom filters have their own nested blocks, read by the helpers
                // below, which consume up to their own closing ids.
                case 165:
                    fc = new FilterColumn(autoFilter.m_FilterColumns, col, hasUnion, hasSmart);
                    fc.FilterType = FilterType.MultipleFilters;
                    MultipleFilterCollection mfc = new MultipleFilterCollection(fc);
                    fc.Filter = mfc;
                    ReadFilters(mfc, reader);
                    break;
                case 172:
                    fc = new FilterColumn(autoFilter.m_FilterColumns, col, hasUnion, hasSmart);
                    fc.FilterType = FilterType.CustomFilters;
                    CustomFilterCollection cfc = new CustomFilterCollection(fc);
                    fc.Filter = cfc;
                    ReadCustomFilters(fc, cfc, reader);
                    break;
                default:
                    reader.Seek(reader.ReadRecordSize());
                    break;
            }
            goto ProcessRecord;
        EndReadFilterColumn:;
        }

        /// <summary>
        /// Custom filter block up to closing id 173. Byte 0 equal to 1 joins the criteria with And.
        /// Each criterion record has a kind byte at 0 and an operator byte at 1. Kind 6 carries a
        /// string at 10, and any other kind a double at 2.
        /// </summary>
        static void ReadCustomFilters(FilterColumn filterColumn, CustomFilterCollection customFilters, XlsbBinaryReader reader)
        {
            byte[] recordData = reader.ReadRecordData();
            customFilters.m_And = recordData[0] == 1;
        ProcessRecord:
            int id = reader.ReadRecordId();
            switch (id)
            {
                case 173:
                    reader.Seek(1);
                    return;
                case 174:
                    recordData = reader.ReadRecordData();
                    byte flag0 = recordData[0];
                    byte operatorType = recordData[1];
                    CustomFilter filter = new CustomFilter(filterColumn);
                    customFilters.Add(filter);
                    if (flag0 == 6)
                    {
                        filter.SetCriteria(XlsbUtil.GetFilterOperatorType(operatorType), RawCellValueType.String, XlsbHelper.ReadString(recordData, 10));
                    }
                    else
                    {
                        filter.SetCriteria(XlsbUtil.GetFilterOperatorType(operatorType), RawCellValueType.Double, BitConverter.ToDouble(recordData, 2));
                    }
                    break;
                default:
                    reader.Seek(reader.ReadRecordSize());
                    break;
            }
            goto ProcessRecord;
        }

        /// <summary>
        /// Value list block up to closing id 166. Byte 0 equal to 1 also matches blanks, and the
        /// Int32 at 4 gives the calendar type. Record 167 adds one string value and record 175 one
        /// date group.
        /// </summary>
        static void ReadFilters(MultipleFilterCollection multiFilters, XlsbBinaryReader reader)
        {
            byte[] recordData = reader.ReadRecordData();
            multiFilters.m_MatchBlank = recordData[0] == 1;
            int calendarType = BitConverter.ToInt32(recordData, 4);
            multiFilters.CalendarType = XlsbUtil.GetFilterCalendarType(calendarType);
        ProcessRecord:
            int id = reader.ReadRecordId();
            switch (id)
            {
                case 166:
                    reader.Seek(1);
                    return;
                case 167:
                    recordData = reader.ReadRecordData();
                    multiFilters.InnerAdd(XlsbHelper.ReadString(recordData, 0));
                    break;
                // Date group layout: year Int16 at 0, month Int16 at 2, day Int32 at 4, hour,
                // minute and second Int16 at 8, 10 and 12, and grouping type Int32 at 20.
                case 175:
                    recordData = reader.ReadRecordData();
                    DateTimeGroupItem dt = new DateTimeGroupItem();
                    multiFilters.Add(dt);
                    dt.Year = BitConverter.ToInt16(recordData, 0);
                    dt.Month = BitConverter.ToInt16(recordData, 2);
                    dt.Day = BitConverter.ToInt32(recordData, 4);
                    dt.Hour = BitConverter.ToInt16(recordData, 8);
                    dt.Minute = BitConverter.ToInt16(recordData, 10);
                    dt.Second = BitConverter.ToInt16(recordData, 12);
                    dt.DateTimeGroupingType = XlsbUtil.GetDateTimeGroupingType(BitConverter.ToInt32(recordData, 20));
                    break;
                default:
                    reader.Seek(reader.ReadRecordSize());
                    break;
            }
            goto ProcessRecord;
        }

        /// <summary>
        /// Reads the extension conditional format block up to closing id 1136. Collections opened
        /// here reach the sheet only when they gain a rule of their own. A rule whose GUID matches
        /// a condition already in the sheet, such as one tagged by record 1146 in ReadCFs, updates
        /// that condition in place. condition tracks the rule that the style, icon, color scale and
        /// data bar records belong to.
        /// </summary>
        void ReadConditionalFormattings14()
        {
            reader.Seek(1);
            FormatConditionCollection conditionalFormatting = null;
            FormatCondition condition = null;
        ReadBegin:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 1136:
                    reader.Seek(1);
                    goto EndReadCFs;
                // Opens a collection that is not yet added to the sheet. The pivot flag is one
                // byte 4 past the header, and the ranges come from the header's sqref.
                case 1046:
                    {
                        int stp = 0;
                        recordData = reader.ReadRecordData();
                        conditionalFormatting = new FormatConditionCollection(sheet.InitConditionalFormattings());
                        DataInfo.XlsbFRTHeader frt = new DataInfo.XlsbFRTHeader();
                        stp = frt.Read(recordData, stp);
                        conditionalFormatting._isPivot = recordData[stp + 4] == 1;
                        conditionalFormatting.mAreas = frt.GetSqrefAreas();
                    }
                    break;
                // Closing a collection adds it to the sheet only if at least one new rule went
                // into it. Rules that only updated existing conditions leave it empty, so it is
                // dropped.
                case 1047:
                    condition = null;
                    if (conditionalFormatting.Count > 0)
                    {
                        sheet.m_ConditionalFormattings.Add(conditionalFormatting);
                    }
                    conditionalFormatting = null;
                    reader.Seek(1);
                    break;
                // Rule record. The rule GUID is at header end + 46 and its presence byte at + 62.
                // All sheet collections are searched for a condition with that GUID, and the first
                // match is reused.
                case 1048:
                    {
                        condition = null;
                        bool isNew = true;
                        int stp = 0;
                        recordData = reader.ReadRecordData();
                        DataInfo.XlsbFRTHeader frt = new DataInfo.XlsbFRTHeader();
                        stp = frt.Read(recordData, stp);
                        bool hasGuid = recordData[stp + 46 + 16] == 1;
                        if (hasGuid)
                        {
                            byte[] uids = new byte[16];
                            Array.Copy(recordData, stp + 46, uids, 0, 16);
                            Guid guid = new Guid(uids);
                            if (sheet.HasConditionalFormattings)
                            {
                                foreach (FormatConditionCollection fcs in sheet.m_ConditionalFormattings)
                                {
                                    for (int i = 0; i < fcs.Count; i++)
                                    {
                                        FormatCondition fc = fcs[i];
                                        if (guid.Equals(fc.ID))
                                        {
                                            isNew = false;
                                            condition = fc;
                                            break;
                                        }
                                    }
                                    if (condition != null)
                                        break;
                                }
                            }
                        }
                        // A new condition is created only when no match was found. isNew then
                        // stays true, and that is what adds it to the open collection at the end
                        // of this case.
                        if (condition == null)
                        {
                            condition = new FormatCondition(conditionalFormatting);
                        }

                        int type = recordData[stp];
                        int templateType = BitConverter.ToInt32(recordData, stp + 4);
                        int dxf = BitConverter.ToInt32(recordData, stp + 8);
                        short pri = BitConverter.ToInt16(recordData, stp + 12);
                        // Priority -1 keeps the existing condition's priority. Any other value
                        // overwrites it.
                        if (pri != -1)
                        {
                            condition.m_priority = pri;
                        }
                        int opt = BitConverter.ToInt32(recordData, stp + 16);
                        XlsbUtil.GetFormatConditionTypeFromRule(recordData, type, templateType, opt, condition);
                        condition.Operator = XlsbUtil.ToOperatorType(opt);
                        // The style is copied from the workbook dxf list only when the index is
                        // within it. A negative or too large index leaves the style as it is.
                        if (dxf >= 0 && dxf < workbook.Worksheets.Dxfs.Count)
                            condition.Style.InnerCopy(workbook.Worksheets.Dxfs[dxf], null);
                        condition.StopIfTrue = (recordData[stp + 28] & 0x0002) != 0;

                        int formSize1 = BitConverter.ToInt32(recordData, stp + 30);
                        int formSize2 = BitConverter.ToInt32(recordData, stp + 34);
                        int formSize3 = BitConverter.ToInt32(recordData, stp + 38);

                        // The header's first formula becomes Formula1. Each later formula is
                        // written to Formula2, so with three formulas the third one wins.
                        if (frt.Formulas != null)
                        {
                            for (int fi = 0; fi < frt.Formulas.Length; fi++)
                            {
                                if (fi == 0) condition.BinaryFormula1 = frt.Formulas[0];
                                else condition.BinaryFormula2 = frt.Formulas[fi];
                            }
                        }
                        // The fixed part of the rule body ends 66 bytes after the header. Text
                        // follows only when at least a 4-byte length fits, and ReadString is asked
                        // for its extended form here.
                        stp += 46;
                        stp += 20;
                        if (stp + 4 <= recordData.Length)
                        {
                            condition.Text = XlsbHelper.ReadString(recordData, stp, true);
                        }
                        if (isNew)
                        {
                            conditionalFormatting.AddCondition(condition);
                        }
                    }
                    break;
                case 1049:
                    condition = null;
                    reader.Seek(1);
                    break;
                // A dxf record inside a rule replaces the condition's style outright. The dxf
                // starts 4 bytes into the body. With no open rule it is parsed and dropped.
                case 507:
                case 1171:
                    recordData = reader.ReadRecordData();
                    DataInfo.XlsbBrtDXF dxf0 = XlsbStylesReader.ReadDXF(recordData, 4, sheet.Sheets);
                    if (condition != null)
                    {
                        condition._style = dxf0.Style;
                    }
                    break;
                case 1052:
                    ReadIconSet14(condition);
                    break;
                case 1157:
                    ReadColorScale14(condition);
                    break;
                case 1051:
                    ReadDataBar14(condition);
                    break;
                default:
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ReadBegin;
        EndReadCFs:;
        }

        /// <summary>
        /// Fills fc from an extension rule record. When the rule's GUID matches a condition already
        /// in the sheet, fc replaces it in its collection and the method returns false. The
        /// priority is inherited there if fc's priority was -1 on entry. Otherwise fc is filled
        /// field by field, with the same offsets as ReadConditionalFormattings14, and the method
        /// returns true. fc.ID takes the GUID whenever the presence byte is set.
        /// </summary>
        bool ReadBrtBeginCFRule14(FormatCondition fc)
        {
            recordData = reader.ReadRecordData();
            int stp = 0;
            DataInfo.XlsbFRTHeader frt = new DataInfo.XlsbFRTHeader();
            stp = frt.Read(recordData, stp);
            bool hasGuid = recordData[stp + 46 + 16] == 1;
            if (hasGuid)
            {
                byte[] uids = new byte[16];
                Array.Copy(recordData, stp + 46, uids, 0, 16);
                fc.ID = new Guid(uids);
                if (sheet.HasConditionalFormattings)
                {
                    foreach (FormatConditionCollection fcs in sheet.m_ConditionalFormattings)
                    {
                        for (int i = 0; i < fcs.Count; i++)
                        {
                            FormatCondition fci = fcs[i];
                            if (fc.ID.Equals(fci.ID))
                            {
                                if (fc.m_priority == -1)
                                {
                                    fc.m_priority = fci.m_priority;
                                }
                                fcs.Replace(i, fc);
                                return false;
                            }
                        }
                    }
                }
            }

            int type = recordData[stp];
            int templateType = BitConverter.ToInt32(recordData, stp + 4);
            int dxf = BitConverter.ToInt32(recordData, stp + 8);
            fc.Priority = BitConverter.ToInt16(recordData, stp + 12);
            int opt = BitConverter.ToInt32(recordData, stp + 16);
            XlsbUtil.GetFormatConditionTypeFromRule(recordData, type, templateType, opt, fc);
            fc.Operator = XlsbUtil.ToOperatorType(opt);
            if (dxf >= 0 && dxf < workbook.Worksheets.Dxfs.Count)
                fc.Style.InnerCopy(workbook.Worksheets.Dxfs[dxf], null);
            fc.StopIfTrue = (recordData[stp + 28] & 0x0002) != 0;

            int formSize1 = BitConverter.ToInt32(recordData, stp + 30);
            int formSize2 = BitConverter.ToInt32(recordData, stp + 34);
            int formSize3 = BitConverter.ToInt32(recordData, stp + 38);

            if (frt.Formulas != null)
            {
                for (int fi = 0; fi < frt.Formulas.Length; fi++)
                {
                    if (fi == 0) fc.BinaryFormula1 = frt.Formulas[0];
                    else fc.BinaryFormula2 = frt.Formulas[fi];
                }
            }
            stp += 46;
            stp += 20;
            // The text is read when at least one byte lies past the 66-byte fixed part, using the
            // plain form of ReadString.
            if (stp < recordData.Length)
            {
                fc.Text = XlsbHelper.ReadString(recordData, stp);
            }
            return true;
        }

        /// <summary>
        /// Reads a classic conditional format block into a collection that is added to the sheet
        /// before any rule is read, so an empty block still leaves an empty collection. The pivot
        /// flag is byte 4 and the areas start at 8. It returns false at closing id 462 and true at
        /// id 0.
        /// </summary>
        Boolean ReadCFs()
        {
            recordData = reader.ReadRecordData();
            int fI = sheet.InitConditionalFormattings().Add();
            FormatConditionCollection conditionalFormatting = sheet.m_ConditionalFormattings[fI];
            conditionalFormatting._isPivot = recordData[4] == 1;
            FormatCondition fc = null;
            conditionalFormatting.mAreas = XlsbHelper.ReadSQREFsToAreas(recordData, 8);

        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 0: return true;
                case 462:
                    reader.Seek(1);
                    return false;
                // Classic rule: type byte at 0, dxf index Int32 at 8, priority Int16 at 12, option
                // Int32 at 16 that supplies the operator, stop-if-true in bit 1 of byte 28, and
                // three formula sizes at 30, 34 and 38. The rule is added before its text and
                // formulas are read.
                case 463:
                    recordData = reader.ReadRecordData();
                    fc = new FormatCondition(conditionalFormatting);
                    int type = recordData[0];
                    int dxf = BitConverter.ToInt32(recordData, 4);
                    int stopIfTrue = BitConverter.ToInt32(recordData, 16);
                    // The type helper is given the Int32 at 4 and the option Int32 at 16 here,
                    // while the extension readers pass it the template type and option fields.
                    XlsbUtil.GetFormatConditionTypeFromRule(recordData, type, dxf, stopIfTrue, fc);
                    fc.Operator = XlsbUtil.ToOperatorType(BitConverter.ToInt32(recordData, 16));
                    int dfxId = BitConverter.ToInt32(recordData, 8);
                    if (dfxId != -1 && dfxId < workbook.Worksheets.Dxfs.Count)
                    {
                        fc.Style.InnerCopy(workbook.Worksheets.Dxfs[dfxId], null);
                    }
                    fc.StopIfTrue = (recordData[28] & 0x0002) != 0;
                    fc.m_priority = BitConverter.ToInt16(recordData, 12);
                    conditionalFormatting.AddCondition(fc);
                    int formSize1 = BitConverter.ToInt32(recordData, 30);
                    int formSize2 = BitConverter.ToInt32(recordData, 34);
                    int formSize3 = BitConverter.ToInt32(recordData, 38);
                    fc.Text = XlsbHelper.ReadString(recordData, 42);
                    // Formulas start after the text at 42, at 46 plus two bytes per character.
                    // Each formula is copied as its Int32 size, the size bytes, and 4 more: text
                    // "abc" puts Formula1 at 52, and size 10 copies 18 bytes, so Formula2 starts
                    // at 70.
                    int pos = 46;
                    if (fc.Text != null)
                    {
                        pos = 46 + fc.Text.Length * 2;
                    }
                    // A size that would run past the record ends the rule with break. The rest of
                    // that rule is left unset, and the stream is unaffected because the whole body
                    // is already read.
                    if (formSize1 != 0)
                    {
                        formSize1 = BitConverter.ToInt32(recordData, pos);
                        if (formSize1 < 0 || formSize1 > recordData.Length - pos - 8) break;
                        fc.BinaryFormula1 = new byte[formSize1 + 8];
                        Array.Copy(recordData, pos, fc.BinaryFormula1, 0, fc.BinaryFormula1.Length);
                        pos += fc.BinaryFormula1.Length;
                    }
                    if (formSize2 != 0)
                    {
                        formSize2 = BitConverter.ToInt32(recordData, pos);
                        if (formSize2 < 0 || formSize2 > recordData.Length - pos - 8) break;
                        fc.BinaryFormula2 = new byte[formSize2 + 8];
                        Array.Copy(recordData, pos, fc.BinaryFormula2, 0, fc.BinaryFormula2.Length);
                        pos += fc.BinaryFormula2.Length;
                    }
                    if (formSize3 != 0)
                    {
                    }
                    break;
                case 465:
                    ReadIconSet(fc);
                    break;
                case 469:
                    ReadColorScale(fc);
                    break;
                case 467:
                    ReadDataBar(fc);
                    break;

                // Tags the most recent rule with the GUID at offset 4, which is how the extension
                // block later finds and updates it. The record is ignored when no rule has been
                // read yet.
                case 1146:
                    recordData = reader.ReadRecordData();

                    pos = 4;
                    byte[] uids = new byte[16];
                    Array.Copy(recordData, pos, uids, 0, 16);
                    if (fc != null)
                    {
                        fc.ID = new Guid(uids);
                    }
                    break;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        }

        /// <summary>
        /// Icon set: type Int32 at 0. In byte 4, a clear bit 1 shows the cell value and bit 2
        /// reverses the icon order. The set is attached before its threshold records 471 are read,
        /// up to closing id 466.
        /// </summary>
        void ReadIconSet(FormatCondition fc)
        {
            IconSet icSet = new IconSet(fc);
            recordData = reader.ReadRecordData();
            int iconSetType = BitConverter.ToInt32(recordData, 0);
            icSet.SetInternalType(XlsbUtil.GetIconSetType(iconSetType));
            if ((recordData[4] & 0x0002) == 0)
            {
                icSet.ShowValue = true;
            }
            else
            {
                icSet.ShowValue = false;
            }
            if ((recordData[4] & 0x0004) != 0)
            {
                icSet._reverse = true;
            }
            fc.SetInternalIconSet(icSet);
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 471:
                    ConditionalFormattingValue cfVal = ReadCFVO(fc);
                    icSet.Cfvos.Add(cfVal);
                    break;
                case 466:
                    reader.Seek(1);
                    goto EndReadIcon;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        EndReadIcon:;
        }

        /// <summary>
        /// Extension icon set, with the same fields as the classic one shifted 4 bytes. Threshold
        /// records 1050 are added in order, and each custom icon record 1112 overwrites the next
        /// entry of CfIcons, starting at the first. Closes at id 1155.
        /// </summary>
        void ReadIconSet14(FormatCondition fc)
        {
            IconSet icSet = new IconSet(fc);
            recordData = reader.ReadRecordData();
            int pos = 4;
            int iconSetType = BitConverter.ToInt32(recordData, pos);
            icSet.SetInternalType(XlsbUtil.GetIconSetType(iconSetType));
            if ((recordData[pos + 4] & 0x0002) == 0)
            {
                icSet.ShowValue = true;
            }
            else
            {
                icSet.ShowValue = false;
            }
            if ((recordData[pos + 4] & 0x0004) != 0)
            {
                icSet._reverse = true;
            }
            fc.SetInternalIconSet(icSet);
            int icIndex = 0;
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 1050:
                    ConditionalFormattingValue cfVal = ReadCFVO14(fc);
                    icSet.Cfvos.Add(cfVal);
                    break;
                case 1112:
                    recordData = reader.ReadRecordData();
                    pos = 4;
                    iconSetType = BitConverter.ToInt32(recordData, pos);
                    pos += 4;
                    ConditionalFormattingIcon ci = icSet.CfIcons[icIndex++];
                    ci.Type = XlsbUtil.GetIconSetType(iconSetType);
                    ci.Index = BitConverter.ToInt32(recordData, pos);
                    break;
                case 1155:
                    reader.Seek(1);
                    return;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        }

        /// <summary>
        /// Classic threshold: type Int32 at 0, value double at 4. When byte 12 is 1, byte 16
        /// decides whether the comparison is greater-or-equal; otherwise IsGTE keeps its default. A
        /// formula size above zero at 20 makes every byte from 24 to the end of the body the
        /// formula.
        /// </summary>
        ConditionalFormattingValue ReadCFVO(FormatCondition fc)
        {
            ConditionalFormattingValue cfVal = new ConditionalFormattingValue(fc);
            recordData = reader.ReadRecordData();
            int type = BitConverter.ToInt32(recordData, 0);
            cfVal.Type = XlsbUtil.GetFormatConditionValueType(type);
            double val = BitConverter.ToDouble(recordData, 4);
            cfVal.SetDoubleValue(val);
            if (recordData[12] == 1)
            {
                if (recordData[16] == 1)
                    cfVal.IsGTE = true;
                else
                    cfVal.IsGTE = false;
            }
            int pos = 20;
            int formSize = BitConverter.ToInt32(recordData, pos);
            if(formSize > 0)
            {
                byte[] bins = new byte[recordData.Length - 24];
                Array.Copy(recordData, 24, bins, 0, bins.Length);
                cfVal.BinaryFormula = bins;
            }
            return cfVal;
        }

        /// <summary>
        /// Extension threshold: type, value and flag fields follow the header as in the classic
        /// layout. The formula is not taken from the body; a positive size means the header's first
        /// formula is used.
        /// </summary>
        ConditionalFormattingValue ReadCFVO14(FormatCondition fc)
        {
            ConditionalFormattingValue cfVal = new ConditionalFormattingValue(fc);
            recordData = reader.ReadRecordData();
            int pos = 0;
            DataInfo.XlsbFRTHeader frt = new DataInfo.XlsbFRTHeader();
            pos = frt.Read(recordData, pos);
            int type = BitConverter.ToInt32(recordData, pos);
            pos += 4;
            cfVal.Type = XlsbUtil.GetFormatConditionValueType(type);
            double val = BitConverter.ToDouble(recordData, pos);
            cfVal.SetDoubleValue(val);
            pos += 8;
            if (recordData[pos] == 1)
            {
                if (recordData[pos + 4] == 1)
                    cfVal.IsGTE = true;
                else
                    cfVal.IsGTE = false;
            }
            pos += 8;
            int formSize = BitConverter.ToInt32(recordData, pos);
            if (formSize > 0)
            {
                cfVal.BinaryFormula = frt.Formulas[0];
            }
            return cfVal;
        }

        /// <summary>
        /// Classic data bar: minimum and maximum length in bytes 0 and 1, and show-value when byte
        /// 2 is 1. The bar is attached to fc only at closing id 468.
        /// </summary>
        void ReadDataBar(FormatCondition fc)
        {
            DataBar dBar = new DataBar(fc);
            recordData = reader.ReadRecordData();
            dBar.MinLength = (int)(recordData[0]);
            dBar.MaxLength = (int)(recordData[1]);
            dBar.ShowValue = recordData[2] == 1;
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 471:
                    ConditionalFormattingValue cfVal = ReadCFVO(fc);
                    // The first threshold read is the minimum. Every later one overwrites the
                    // maximum.
                    if (dBar._minCfvo == null) dBar._minCfvo = cfVal;
                    else dBar._maxCfvo = cfVal;
                    break;
                case 564:
                    int pos = 0;
                    bool isNotSet = false;
                    recordData = reader.ReadRecordData();
                    dBar.ColorInfo = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet);
                    break;
                case 468:
                    reader.Seek(1);
                    fc.SetInternalDataBar(dBar);
                    goto EndReadDataBar;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        EndReadDataBar:;
        }

        /// <summary>
        /// Extension data bar: it works on fc.DataBar rather than a new object and stores it back
        /// at closing id 1156. Fields start 4 bytes in: lengths, show-value, direction, axis
        /// position, then an option byte. Its bits turn on a solid border, a gradient fill, and own
        /// colors for negative fill and negative border.
        /// </summary>
        void ReadDataBar14(FormatCondition fc)
        {
            DataBar dBar = fc.DataBar;
            recordData = reader.ReadRecordData();
            int pos = 4;
            dBar.MinLength = (int)recordData[pos];
            dBar.MaxLength = (int)recordData[pos + 1];
            dBar.ShowValue = recordData[pos + 2] == 1;
            dBar.Direction = XlsbUtil.ToTextDirectionType(recordData[pos + 3]);
            dBar.AxisPosition = XlsbUtil.ToDataBarAxisPositionType(recordData[pos + 4]);
            byte opt = recordData[pos + 5];
            if ((opt & 0x01) != 0)
            {
                dBar.BarBorder.Type = DataBarBorderType.Solid;
            }
            else dBar.BarBorder.Type = DataBarBorderType.None;
            if ((opt & 0x02) != 0)
            {
                dBar.BarFillType = DataBarFillType.Gradient;
            }
            else dBar.BarFillType = DataBarFillType.Solid;
            if ((opt & 0x04) != 0)
            {
                dBar.NegativeBarFormat.ColorType = DataBarNegativeColorType.Color;
            }
            if ((opt & 0x08) != 0)
            {
                dBar.NegativeBarFormat.BorderColorType = DataBarNegativeColorType.Color;
            }
            
            // The color records that follow carry no target, so the targets are listed here in a
            // fixed order: border if solid, negative fill, negative border, and axis unless the
            // axis position is None. With a solid border and an automatic axis, the first color
            // goes to the border and the second to the axis.
            int cIndex = 0;
            ArrayList colorList = new ArrayList();
            if (dBar.BarBorder.Type == DataBarBorderType.Solid)
            {
                colorList.Add(dBar.BarBorder.ColorInfo);
            }
            if (dBar.NegativeBarFormat.ColorType == DataBarNegativeColorType.Color)
            {
                colorList.Add(dBar.NegativeBarFormat.ColorInfo);
            }
            if (dBar.NegativeBarFormat.BorderColorType == DataBarNegativeColorType.Color)
            {
                colorList.Add(dBar.NegativeBarFormat.BorderColorInfo);
            }
            if (dBar.AxisPosition != DataBarAxisPosition.None)
            {
                colorList.Add(dBar.AxisColorInfo);
            }
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 1050:
                    ConditionalFormattingValue cfVal = ReadCFVO14(fc);
                    if (dBar._minCfvo == null) dBar._minCfvo = cfVal;
                    else dBar._maxCfvo = cfVal;
                    break;
                case 1055:
                    pos = 4;
                    bool isNotSet = false;
                    recordData = reader.ReadRecordData();
                    InternalColor col = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet);
                    // Each color is copied into the next listed target. Colors beyond the list are
                    // read and dropped, but still advance cIndex.
                    if (cIndex < colorList.Count)
                    {
                        ((InternalColor)colorList[cIndex]).InnerCopy(col);
                    }
                    cIndex++;
                    break;
                case 1156:
                    reader.Seek(1);
                    fc.SetInternalDataBar(dBar);
                    goto EndReadDataBar;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        EndReadDataBar:;
        }

        /// <summary>
        /// Classic color scale: thresholds and colors are collected in file order and assigned at
        /// closing id 470. Two thresholds give minimum and maximum, three add a midpoint, and the
        /// colors go by the same index. Any other count leaves the scale's ends unset, although the
        /// scale is still attached.
        /// </summary>
        void ReadColorScale(FormatCondition fc)
        {
            ColorScale colorScale = new ColorScale(fc);
            ConditionalFormattingValueCollection cfVals = new ConditionalFormattingValueCollection(fc);
            ArrayList colorList = new ArrayList(3);
            recordData = reader.ReadRecordData();
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 471:
                    ConditionalFormattingValue cfVal = ReadCFVO(fc);
                    cfVals.Add(cfVal);
                    break;
                case 564:
                    int pos = 0;
                    bool isNotSet = false;
                    recordData = reader.ReadRecordData();
                    InternalColor col = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet);
                    colorList.Add(col);
                    break;
                case 470:
                    reader.Seek(1);
                    if (cfVals.Count == 2)
                    {
                        colorScale._minCfvo = cfVals[0];
                        colorScale._maxCfvo = cfVals[1];
                        colorScale._minColorInfo = (InternalColor)colorList[0];
                        colorScale.MaxColorInfo = (InternalColor)colorList[1];
                    }
                    else if (cfVals.Count == 3)
                    {
                        colorScale._minCfvo = cfVals[0];
                        colorScale._midCfvo = cfVals[1];
                        colorScale._maxCfvo = cfVals[2];
                        colorScale.MinColorInfo = (InternalColor)colorList[0];
                        colorScale.MidColorInfo = (InternalColor)colorList[1];
                        colorScale.MaxColorInfo = (InternalColor)colorList[2];
                    }
                    fc.SetInternalColorScale(colorScale);
                    goto EndReadColorScale;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        EndReadColorScale:;
        }

        /// <summary>
        /// Extension color scale: the same assembly as the classic reader, with threshold records
        /// 1050, color records 1055 whose color starts 4 bytes in, and closing id 1158.
        /// </summary>
        void ReadColorScale14(FormatCondition fc)
        {
            ColorScale colorScale = new ColorScale(fc);
            ConditionalFormattingValueCollection cfVals = new ConditionalFormattingValueCollection(fc);
            ArrayList colorList = new ArrayList(3);
            recordData = reader.ReadRecordData();
            
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 1050:
                    ConditionalFormattingValue cfVal = ReadCFVO14(fc);
                    cfVals.Add(cfVal);
                    break;
                case 1055:
                    int pos = 4;
                    bool isNotSet = false;
                    recordData = reader.ReadRecordData();
                    InternalColor col = XlsbStylesReader.ReadBtrColor(recordData, pos, false, out isNotSet);
                    colorList.Add(col);
                    break;
                case 1158:
                    reader.Seek(1);
                    if (cfVals.Count == 2)
                    {
                        colorScale._minCfvo = cfVals[0];
                        colorScale._maxCfvo = cfVals[1];
                        colorScale._minColorInfo = (InternalColor)colorList[0];
                        colorScale.MaxColorInfo = (InternalColor)colorList[1];
                    }
                    else if (cfVals.Count == 3)
                    {
                        colorScale._minCfvo = cfVals[0];
                        colorScale._midCfvo = cfVals[1];
                        colorScale._maxCfvo = cfVals[2];
                        colorScale.MinColorInfo = (InternalColor)colorList[0];
                        colorScale.MidColorInfo = (InternalColor)colorList[1];
                        colorScale.MaxColorInfo = (InternalColor)colorList[2];
                    }
                    fc.SetInternalColorScale(colorScale);
                    goto EndReadColorScale;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        EndReadColorScale:;
        }

        /// <summary>
        /// Reads classic data validations up to closing id 574, adding each rule to the sheet's
        /// list before its fields are filled. The opening record's body is read and not used.
        /// </summary>
        void ReadDVs()
        {
            recordData = reader.ReadRecordData();
            ValidationCollection validationList = sheet.m_Validations;
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 64:
                    recordData = reader.ReadRecordData();
                    Validation dv = new Validation(validationList);
                    validationList.Add(dv);
                    // Byte 0: the low nibble is the type 0–7, and bits 4–6 give the alert style (0
                    // stop, 16 warning, 32 information). Values outside these cases keep the
                    // defaults.
                    int val = recordData[0] & 0x0f;
                    switch (val)
                    {
                        case 0:
                            dv.Type = ValidationType.AnyValue;
                            break;
                        case 1:
                            dv.Type = ValidationType.WholeNumber;
                            break;
                        case 2:
                            dv.Type = ValidationType.Decimal;
                            break;
                        case 3:
                            dv.Type = ValidationType.List;
                            break;
                        case 4:
                            dv.Type = ValidationType.Date;
                            break;
                        case 5:
                            dv.Type = ValidationType.Time;
                            break;
                        case 6:
                            dv.Type = ValidationType.TextLength;
                            break;
                        case 7:
                            dv.Type = ValidationType.Custom;
                            break;
                    }
                    val = recordData[0] & 0x70;
                    switch (val)
                    {
                        case 0:
                            dv.AlertStyle = ValidationAlertType.Stop;
                            break;
                        case 16:
                            dv.AlertStyle = ValidationAlertType.Warning;
                            break;
                        case 32:
                            dv.AlertStyle = ValidationAlertType.Information;
                            break;
                    }
                    // Byte 1 bit 0 ignores blanks. A clear bit 1 shows the in-cell drop-down.
                    val = recordData[1];
                    dv.IgnoreBlank = (val & 1) != 0;
                    dv.InCellDropDown = (val & 0x02) == 0;
                    // The IME mode joins byte 2's low two bits, as the high part, with byte 1's
                    // top six bits. Byte 1 = 0x09 and byte 2 = 0 give 2, which is Off. Values 4–10
                    // leave IMEMode unchanged, and any other unlisted value sets NoControl.
                    val = ((recordData[2] & 0x03) << 6) + ((recordData[1] & 0xFC) >> 2);
                    switch (val)
                    {
                        case 0:
                            dv.IMEMode = IMEModeType.NoControl;
                            break;
                        case 1:
                            dv.IMEMode = IMEModeType.On;
                            break;
                        case 2:
                            dv.IMEMode = IMEModeType.Off;
                            break;

                        case 4: break;// Katakana
                        case 5: break;// KatakanaHalf
                        case 6: break;// Alpha
                        case 7: break;// AlphaFull
                        case 8: break;// Hangul
                        case 9: break;// Hangul Full
                        case 10: break;// ImeModeHiragana
                        default:
                            dv.IMEMode = IMEModeType.NoControl;
                            break;
                    }
                    // Byte 2 bit 2 shows the input message and bit 3 the error alert. The high
                    // nibble, 0x00 to 0x70, picks the operator: 0x4C, for example, shows both
                    // messages and means GreaterThan.
                    val = recordData[2];
                    dv.ShowInput = (val & 4) != 0;
                    dv.ShowError = (val & 8) != 0;
                    val = recordData[2] & 0xf0;
                    switch (val)
                    {
                        case 0:
                            dv.Operator = OperatorType.Between;
                            break;
                        case 0x10:
                            dv.Operator = OperatorType.NotBetween;
                            break;
                        case 0x20:
                            dv.Operator = OperatorType.Equal;
                            break;
                        case 0x30:
                            dv.Operator = OperatorType.NotEqual;
                            break;
                        case 0x40:
                            dv.Operator = OperatorType.GreaterThan;
                            break;
                        case 0x50:
                            dv.Operator = OperatorType.LessThan;
                            break;
                        case 0x60:
                            dv.Operator = OperatorType.GreaterOrEqual;
                            break;
                        case 0x70:
                            dv.Operator = OperatorType.LessOrEqual;
                            break;
                    }

                    // The area count is at 4, and each area is 16 bytes: first row, last row,
                    // first column, last column. Areas outside 1048575 rows or 16383 columns are
                    // dropped. The four strings start after the areas, at 8 + 16 × count.
                    int pos = 4;
                    int cellCount = BitConverter.ToInt32(recordData, pos);
                    pos += 4;
                    for (int i = 0; i < cellCount; i++)
                    {
                        CellArea area = new CellArea();
                        area.StartRow = BitConverter.ToInt32(recordData, pos);
                        area.EndRow = BitConverter.ToInt32(recordData, pos + 4);
                        area.StartColumn = BitConverter.ToInt32(recordData, pos + 8);
                        area.EndColumn = BitConverter.ToInt32(recordData, pos + 12);
                        if (area.IsValid(1048575, 16383))
                        {
                            dv.mAreas.Add(area);
                        }
                        pos += 16;
                    }

                    dv.ErrorTitle = XlsbHelper.GetString(recordData, ref pos);
                    dv.ErrorMessage = XlsbHelper.GetString(recordData, ref pos);
                    dv.InputTitle = XlsbHelper.GetString(recordData, ref pos);
                    dv.InputMessage = XlsbHelper.GetString(recordData, ref pos);

                    // Each formula is stored as its Int32 size, the size bytes and 4 more, and
                    // only when it fits in the record. An empty or oversized first formula leaves
                    // pos in place, so the second size is read at that same spot.
                    int binSize = BitConverter.ToInt32(recordData, pos);
                    if (binSize > 0 && binSize <= recordData.Length - pos - 8)
                    {
                        dv.BinaryFormula1 = new byte[binSize + 8];
                        Array.Copy(recordData, pos, dv.BinaryFormula1, 0, dv.BinaryFormula1.Length);
                        pos += dv.BinaryFormula1.Length;
                    }
                    binSize = BitConverter.ToInt32(recordData, pos);
                    if (binSize > 0 && binSize <= recordData.Length - pos - 8)
                    {
                        dv.BinaryFormula2 = new byte[binSize + 8];
                        Array.Copy(recordData, pos, dv.BinaryFormula2, 0, dv.BinaryFormula2.Length);
                    }
                    break;
                case 574:
                    reader.Seek(1);
                    goto EndReadDVs;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        EndReadDVs:;
        }

        /// <summary>
        /// Reads extension data validations up to closing id 1154. Unlike the classic reader, areas
        /// are kept without a range check, the formulas come from a formula list in the body, and
        /// the option bits sit after them.
        /// </summary>
        void ReadDVs14()
        {
            recordData = reader.ReadRecordData();
            ValidationCollection validationList = sheet.m_Validations;
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 1053:
                    recordData = reader.ReadRecordData();
                    Validation dv = new Validation(validationList);
                    validationList.Add(dv);

                    // Bits 1 and 2 of byte 0 flag the formulas. The Int32 at 4 and the following 4
                    // bytes are passed over, and the area count sits at 12.
                    byte opt = recordData[0];
                    bool hasFormula1 = (opt & 0x02) != 0;
                    bool hasFormula2 = (opt & 0x04) != 0;
                    int pos = 4;
                    int val = BitConverter.ToInt32(recordData, pos); pos += 4;
                    pos += 4;
                    int cellCount = BitConverter.ToInt32(recordData, pos); pos += 4;
                    if (cellCount > 0)
                    {
                        for (int i = 0; i < cellCount; i++)
                        {
                            CellArea area = new CellArea();
                            area.StartRow = BitConverter.ToInt32(recordData, pos);
                            area.EndRow = BitConverter.ToInt32(recordData, pos + 4);
                            area.StartColumn = BitConverter.ToInt32(recordData, pos + 8);
                            area.EndColumn = BitConverter.ToInt32(recordData, 12 + pos);
                            dv.mAreas.Add(area);
                            pos += 16;
                        }
                    }

                    // The formula list is read only when bit 2 is set. The one-element array
                    // carries the end offset back, so the option bits are then read after the
                    // formulas; otherwise they directly follow the areas.
                    if (hasFormula2)
                    {
                        int[] p = new int[1] { pos };
                        byte[][] bins =  XlsbHelper.ReadFRTFormulas(recordData, p);
                        if (bins != null)
                        {
                            if (bins.Length > 0 && bins[0] != null)
                            {
                                dv.BinaryFormula1 = bins[0];
                            }
                            if (bins.Length > 1 && bins[1] != null)
                            {
                                dv.BinaryFormula2 = bins[1];
                            }
                        }
                        pos = p[0];
                    }
                    SetDvsOption(pos, dv);
                    break;
                case 1154:
                    reader.Seek(1);
                    goto EndReadDVs;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        EndReadDVs:;
        }

        /// <summary>
        /// Decodes the validation option bits found at pos with the same bit layout as the classic
        /// record: type, alert, ignore-blank, drop-down, IME mode, messages and operator, all
        /// shifted by pos.
        /// </summary>
        void SetDvsOption(int pos, Validation dv)
        {
            int val = recordData[pos] & 0x0f;
            switch (val)
            {
                case 0:
                    dv.Type = ValidationType.AnyValue;
                    break;
                case 1:
                    dv.Type = ValidationType.WholeNumber;
                    break;
                case 2:
                    dv.Type = ValidationType.Decimal;
                    break;
                case 3:
                    dv.Type = ValidationType.List;
                    break;
                case 4:
                    dv.Type = ValidationType.Date;
                    break;
                case 5:
                    dv.Type = ValidationType.Time;
                    break;
                case 6:
                    dv.Type = ValidationType.TextLength;
                    break;
                case 7:
                    dv.Type = ValidationType.Custom;
                    break;
            }
            val = recordData[pos] & 0x70;
            switch (val)
            {
                case 0:
                    dv.AlertStyle = ValidationAlertType.Stop;
                    break;
                case 16:
                    dv.AlertStyle = ValidationAlertType.Warning;
                    break;
                case 32:
                    dv.AlertStyle = ValidationAlertType.Information;
                    break;
            }
            val = recordData[pos + 1] & 1;
            dv.IgnoreBlank = val != 0 ? true : false;
            val = recordData[pos + 1] & 2;
            dv.InCellDropDown = val == 0 ? true : false;
            val = ((recordData[pos + 2] & 0x03) << 6) + ((recordData[pos + 1] & 0xFC) >> 2);
            switch (val)
            {
                case 0:
                    dv.IMEMode = IMEModeType.NoControl;
                    break;
                case 1:
                    dv.IMEMode = IMEModeType.On;
                    break;
                case 2:
                    dv.IMEMode = IMEModeType.Off;
                    break;

                case 4: break;// Katakana
                case 5: break;// KatakanaHalf
                case 6: break;// Alpha
                case 7: break;// AlphaFull
                case 8: break;// Hangul
                case 9: break;// Hangul Full
                case 10: break;// ImeModeHiragana
                default:
                    dv.IMEMode = IMEModeType.NoControl;
                    break;
            }
            val = recordData[pos + 2] & 4;
            if (val == 0)
                dv.ShowInput = false;
            else
                dv.ShowInput = true;
            val = recordData[pos + 2] & 8;
            if (val == 0)
                dv.ShowError = false;
            else
                dv.ShowError = true;
            val = recordData[pos + 2] & 0xf0;
            switch (val)
            {
                case 0:
                    dv.Operator = OperatorType.Between;
                    break;
                case 0x10:
                    dv.Operator = OperatorType.NotBetween;
                    break;
                case 0x20:
                    dv.Operator = OperatorType.Equal;
                    break;
                case 0x30:
                    dv.Operator = OperatorType.NotEqual;
                    break;
                case 0x40:
                    dv.Operator = OperatorType.GreaterThan;
                    break;
                case 0x50:
                    dv.Operator = OperatorType.LessThan;
                    break;
                case 0x60:
                    dv.Operator = OperatorType.GreaterOrEqual;
                    break;
                case 0x70:
                    dv.Operator = OperatorType.LessOrEqual;
                    break;
            }
        }

        /// <summary>
        /// Byte 0 holds the header/footer option bits. Six strings follow from offset 2 in order:
        /// header, footer, even-page header and footer, first-page header and footer. A null or
        /// empty string leaves that slot as it was.
        /// </summary>
        void ReadHeaderFooter(PageSetup pageSetup)
        {
            recordData = reader.ReadRecordData();
            pageSetup.HeaderFooterOption = recordData[0];
            string[] datas;

            int pos = 2;
            string val = XlsbHelper.GetString(recordData, ref pos);
            if (!string.IsNullOrEmpty(val))
            {
                // The helper splits each string into sections, and section i goes to slot i. A
                // null section is skipped, so only the sections present in the string are set.
                datas = PageUtility.SplitHeaderFooter(val);
                for (int i = 0; i < datas.Length; i++)
                {
                    if (datas[i] != null)
                    {
                        pageSetup.SetHeader(i, datas[i]);
                    }
                }
            }
            val = XlsbHelper.GetString(recordData, ref pos);
            if (!string.IsNullOrEmpty(val))
            {
                datas = PageUtility.SplitHeaderFooter(val);
                for (int i = 0; i < datas.Length; i++)
                {
                    if (datas[i] != null)
                    {
                        pageSetup.SetFooter(i, datas[i]);
                    }
                }
            }
            val = XlsbHelper.GetString(recordData, ref pos);//lEvenHeader
            if (!string.IsNullOrEmpty(val))
            {
                datas = PageUtility.SplitHeaderFooter(val);
                for (int i = 0; i < datas.Length; i++)
                {
                    if (datas[i] != null)
                    {
                        pageSetup.SetEvenHeader(i, datas[i]);
                    }
                }
            }
            val = XlsbHelper.GetString(recordData, ref pos);//lEvenFooter
            if (!string.IsNullOrEmpty(val))
            {
                datas = PageUtility.SplitHeaderFooter(val);
                for (int i = 0; i < datas.Length; i++)
                {
                    if (datas[i] != null)
                    {
                        pageSetup.SetEvenFooter(i, datas[i]);
                    }
                }
            }
            val = XlsbHelper.GetString(recordData, ref pos);//firstHeader
            if (!string.IsNullOrEmpty(val))
            {
                datas = PageUtility.SplitHeaderFooter(val);
                for (int i = 0; i < datas.Length; i++)
                {
                    if (datas[i] != null)
                    {
                        pageSetup.SetFirstPageHeader(i, datas[i]);
                    }
                }
            }
            val = XlsbHelper.GetString(recordData, ref pos);//firstFooter
            if (!string.IsNullOrEmpty(val))
            {
                datas = PageUtility.SplitHeaderFooter(val);
                for (int i = 0; i < datas.Length; i++)
                {
                    if (datas[i] != null)
                    {
                        pageSetup.SetFirstPageFooter(i, datas[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Hyperlink: a 16-byte cell reference, then four strings from offset 16: a relationship
        /// id, a location, a screen tip, and a fourth string that is only read. The link covers the
        /// whole reference: a range A1:B3 gives 3 rows and 2 columns.
        /// </summary>
        void ReadHyperlink()
        {
            recordData = reader.ReadRecordData();
            CellArea area = XlsbHelper.ReadRef(recordData, 0);
            int pos = 16;
            string url0 = XlsbHelper.GetString(recordData, ref pos);
            string url = XlsbHelper.GetString(recordData, ref pos);
            string screenTip = XlsbHelper.GetString(recordData, ref pos);
            string locationSheet = XlsbHelper.GetString(recordData, ref pos);
            // The relationship target supplies the address only when the second string is null or
            // empty; a non-empty second string is kept as the address.
            if (url0 != null)
            {
                Hashtable relmap = sheetInfo.RelationsMap;
                if (relmap != null && relmap.ContainsKey(url0))
                {
                    DataRelationship rel = (DataRelationship)relmap[url0];
                    if (url == null || url == "")
                        url = rel.Target;
                }
            }

            int linkIndex = sheet.m_Hyperlinks.AddRead(area.StartRow, area.StartColumn,
                area.EndRow - area.StartRow + 1, area.EndColumn - area.StartColumn + 1, url, false, UpdateHyperlinkCellType.None);
            Hyperlink link = sheet.m_Hyperlinks[linkIndex];
            // An empty screen tip is not applied, so the link keeps its default tip.
            if (screenTip != null && screenTip.Length > 0)
                link.ScreenTip = screenTip;
        }

        /// <summary>
        /// Applies the page setup record to pageSetup. With a custom view, the printer settings
        /// relationship id goes to that view; otherwise it goes to sheetInfo. Byte 32 holds most of
        /// the option bits.
        /// </summary>
        internal void ReadPageSetup(PageSetup pageSetup, CustomSheetView cView)
        {
            recordData = reader.ReadRecordData();
            // Bit 2 of byte 32 set means paper size, zoom, resolution and orientation are not
            // valid, so all of them are skipped.
            if ((recordData[32] & 4) == 0)
            {
                pageSetup.PaperSize = (PaperSizeType)(BitConverter.ToInt32(recordData, 0));
                int zoom = BitConverter.ToInt32(recordData, 4);
                // The zoom is clamped to 10–400, so 5 becomes 10 and 500 becomes 400.
                if (zoom < 10)
                {
                    zoom = 10;
                }
                else if (zoom > 400)
                {
                    zoom = 400;
                }
                // With fit-to-page on, as last set by ReadWsProp, the fit counts at 24 and 28 are
                // stored and the zoom only internally; otherwise the zoom is set directly.
                if (this.fitToPage)
                {
                    pageSetup.FitToPagesWide = BitConverter.ToInt32(recordData, 24);
                    pageSetup.FitToPagesTall = BitConverter.ToInt32(recordData, 28);
                    pageSetup.SetInternalZoom(zoom);
                }
                else
                {
                    pageSetup.Zoom = zoom;
                }
                pageSetup.HPrintResolution = BitConverter.ToInt32(recordData, 8);
                pageSetup.VPrintResolution = BitConverter.ToInt32(recordData, 12);
                // The orientation is applied only when bit 6 is clear, and then bit 1 picks
                // landscape. For example, byte 32 = 0x82 gives landscape, an explicit first page
                // number, and down-then-over order.
                if ((recordData[32] & 0x40) == 0)
                {
                    pageSetup.Orientation = ((recordData[32] & 2) != 0) ? PageOrientationType.Landscape : PageOrientationType.Portrait;
                }
            }
            // Bit 7 makes the Int32 at 20 an explicit first page number and turns off the
            // automatic numbering.
            if ((recordData[32] & 0x80) != 0)
            {
                pageSetup.FirstPageNumber = BitConverter.ToInt32(recordData, 20);
                pageSetup.IsAutoFirstPageNumber = false;
            }
            pageSetup.Order = (recordData[32] & 1) == 0 ? PrintOrderType.DownThenOver : PrintOrderType.OverThenDown;
            pageSetup.BlackAndWhite = (recordData[32] & 8) != 0;
            pageSetup.PrintDraft = (recordData[32] & 0x10) != 0;

            if ((recordData[32] & 0x20) != 0)
            {
                pageSetup.PrintComments = PrintCommentsType.PrintInPlace;
            }
            // Comment printing: bit 5 of byte 32 prints comments in place, and bit 0 of byte 33
            // prints them at the sheet end. When both bits are set, the sheet-end setting is the
            // one kept.
            if ((recordData[33] & 1) != 0)
            {
                pageSetup.PrintComments = PrintCommentsType.PrintSheetEnd;
            }

            // Bits 1–2 of byte 33 pick how errors print: 0 displayed, 1 blank, 2 dash, 3 as #N/A.
            switch ((recordData[33] & 6) >> 1)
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

            // This local id hides the field of the same name. The printer settings relationship id
            // string starts at 34.
            int pos = 34;
            string id = XlsbHelper.GetString(recordData, ref pos);
            if (cView == null)
                sheetInfo.PageSetupRid = id;
            else
                cView.PrinterSettingRelId = id;
        }

        /// <summary>
        /// Byte 0: bit 0 centers horizontally, bit 1 vertically, and bit 2 prints headings.
        /// </summary>
        internal void ReadPrintOptions(PageSetup pageSetup)
        {
            recordData = reader.ReadRecordData();
            pageSetup.CenterHorizontally = (recordData[0] & 1) != 0;
            pageSetup.CenterVertically = (recordData[0] & 2) != 0;
            pageSetup.PrintHeadings = (recordData[0] & 4) != 0;
            // Gridlines print only when both bits 3 and 4 are set (0x18); 0x08 alone gives false.
            pageSetup.PrintGridlines = (recordData[0] & 0x18) == 24;
        }

        /// <summary>
        /// Six consecutive doubles, all in inches, in the order left, right, top, bottom, header
        /// and footer.
        /// </summary>
        internal void ReadMargins(PageSetup pageSetup)
        {
            recordData = reader.ReadRecordData();
            pageSetup.LeftMarginInch = BitConverter.ToDouble(recordData, 0);
            pageSetup.RightMarginInch = BitConverter.ToDouble(recordData, 8);
            pageSetup.TopMarginInch = BitConverter.ToDouble(recordData, 16);
            pageSetup.BottomMarginInch = BitConverter.ToDouble(recordData, 24);
            pageSetup.HeaderMarginInch = BitConverter.ToDouble(recordData, 32);
            pageSetup.FooterMarginInch = BitConverter.ToDouble(recordData, 40);
        }

        /// <summary>
        /// The Int32 at 0 says how many merge records 176 follow. Each one adds one merged range to
        /// the sheet's cells.
        /// </summary>
        internal void ReadMergedCells()
        {
            recordData = reader.ReadRecordData();
            int count = BitConverter.ToInt32(recordData, 0);
            MergedCellsCollection mergeLink = sheet.Cells.mergeAreaList;
            for (int i = 0; i < count; i++)
            {
                this.id = this.reader.ReadRecordId();
                // A different id ends the loop early. Closing id 178 is consumed by skipping its
                // one-byte size. For any other id the stream steps back two bytes before leaving,
                // handing that record back to Read's loop.
                if (this.id != 176)
                {
                    if (this.id == 178)
                    {
                        this.reader.Seek(1);
                    }
                    else
                    {
                        this.reader.Seek(-2);
                    }
                    break;
                }
                this.recordData = this.reader.ReadRecordData();
                mergeLink.Add(XlsbHelper.ReadRef(this.recordData, 0));
            }
        }

        /// <summary>
        /// Protected range with hashed-password details. The Int32 at 0 is passed on to the
        /// encryption reader. The sqref list and name follow, then a size-prefixed block that is
        /// stepped over, then the algorithm info.
        /// </summary>
        void ReadRangeProtectionIso()
        {
            recordData = reader.ReadRecordData();
            int pos = 0;
            int pwd = BitConverter.ToInt32(recordData, pos);
            pos += 4;
            ProtectedRange pr = new ProtectedRange(sheet.AllowEditRanges);
            pr.m_Areas = XlsbHelper.ReadSQREFs(recordData, pos);
            // A sqref list takes 4 bytes of count plus 16 per area, and the name takes 4 bytes
            // plus 2 per character; for example, 2 areas and name "Edit" move the offset 36 then
            // 12 bytes.
            pos += 4 + pr.m_Areas.Count * 16;
            pr.Name = XlsbHelper.ReadString(recordData, pos);
            pos += 4 + pr.Name.Length * 2;
            int size = BitConverter.ToInt32(recordData, pos);
            pos += 4 + size;

            XlsbWorkbookReader.ReadEncrypterInfo(pr.AlgorithmInfo, recordData, pos, pwd);

            // If the last range read has the same name, it is replaced by this one. Together with
            // the check in ReadRangeProtection, each name that has both records keeps one entry,
            // holding this record's data, whichever record comes first.
            if (sheet.AllowEditRanges.Count > 0)
            {
                ProtectedRange last = sheet.AllowEditRanges[sheet.AllowEditRanges.Count - 1];
                if (last.Name == pr.Name)
                {
                    sheet.AllowEditRanges.RemoveAt(sheet.AllowEditRanges.Count - 1);
                }
                sheet.AllowEditRanges.Add(pr);
            }
            else
            {
                sheet.AllowEditRanges.Add(pr);
            }
        }

        /// <summary>
        /// Protected range with a 16-bit legacy password hash at 0, followed by the sqref list and
        /// the name.
        /// </summary>
        void ReadRangeProtection()
        {
            recordData = reader.ReadRecordData();
            int pos = 0;
            ProtectedRange pr = new ProtectedRange(sheet.AllowEditRanges);
            pr.HashPassword = BitConverter.ToUInt16(recordData, pos);
            pos += 2;
            pr.m_Areas = XlsbHelper.ReadSQREFs(recordData, pos);
            pos += 4 + pr.m_Areas.Count * 16;
            pr.Name = XlsbHelper.ReadString(recordData, pos);
            // Added only when the last range read has another name, so it does not duplicate a
            // range already read from the hashed-password record.
            if (sheet.AllowEditRanges.Count > 0)
            {
                ProtectedRange last = sheet.AllowEditRanges[sheet.AllowEditRanges.Count - 1];
                if (last.Name != pr.Name)
                {
                    sheet.AllowEditRanges.Add(pr);
                }
            }
            else
            {
                sheet.AllowEditRanges.Add(pr);
            }
        }

        /// <summary>
        /// Legacy sheet protection: the hash is a UInt16 at 0. Both the hash and the permission
        /// flags are applied only if no hashing algorithm is already set on the protection, so they
        /// do not overwrite what ReadProtectionIso stored.
        /// </summary>
        void ReadProtection()
        {
            recordData = reader.ReadRecordData();
            Protection protection = sheet.InitProtection();
            ushort pws = BitConverter.ToUInt16(recordData, 0);
            if (protection._AlgorithmInfo == null || protection._AlgorithmInfo.AlgorithmName == null)
            {
                protection.HashPassword = pws;
                ReadProtectionInfo(protection, 0);
            }
        }

        /// <summary>
        /// Sheet protection with algorithm info. The password field is 4 bytes instead of 2, so the
        /// permission flags start 2 bytes later, and the encryption info starts right after them,
        /// at 68.
        /// </summary>
        internal void ReadProtectionIso()
        {
            recordData = reader.ReadRecordData();
            Protection protection = sheet.InitProtection();
            int pws = BitConverter.ToInt32(recordData, 0);
            int pos = ReadProtectionInfo(protection, 2);

            XlsbWorkbookReader.ReadEncrypterInfo(protection.AlgorithmInfo, recordData, pos, pws);
        }

        /// <summary>
        /// Sixteen permission flags, each at a 4-byte stride starting at 2 + additional. Editing
        /// content is allowed when its byte is 0, and every other permission when its byte is 1.
        /// With additional = 2 the flags are read at 4, 8, …, 64, and 68 is returned.
        /// </summary>
        int ReadProtectionInfo(Protection protection, int additional)
        {
            protection.AllowEditingContent = recordData[2 + additional] == 0;
            protection.AllowEditingObject = recordData[6 + additional] == 1;
            protection.AllowEditingScenario = recordData[10 + additional] == 1;
            protection.AllowFormattingCell = recordData[14 + additional] == 1;
            protection.AllowFormattingColumn = recordData[18 + additional] == 1;
            protection.AllowFormattingRow = recordData[22 + additional] == 1;
            protection.AllowInsertingColumn = recordData[26 + additional] == 1;
            protection.AllowInsertingRow = recordData[30 + additional] == 1;
            protection.AllowInsertingHyperlink = recordData[34 + additional] == 1;
            protection.AllowDeletingColumn = recordData[38 + additional] == 1;
            protection.AllowDeletingRow = recordData[42 + additional] == 1;
            protection.AllowSelectingLockedCell = recordData[46 + additional] == 1;
            protection.AllowSorting = recordData[50 + additional] == 1;
            protection.AllowFiltering = recordData[54 + additional] == 1;
            protection.AllowUsingPivotTable = recordData[58 + additional] == 1;
            protection.AllowSelectingUnlockedCell = recordData[62 + additional] == 1;
            return 66 + additional;
        }

        /// <summary>
        /// Packs the row above the low 16 bits, which hold the column: row 3, column 5 gives
        /// 0x30005. The byte-array overload builds the same key from a formula body, so both give
        /// equal keys for the same cell.
        /// </summary>
        protected override object GetFormulaCacheKey(FormulaCell formulaHeader)
        {
            return ((long)formulaHeader.CellRow << 16) | formulaHeader.CellColumn;
        }

        /// <summary>
        /// Reads the row from body bytes 5–8 into bits 16–47 and the column from bytes 9–10 into
        /// bits 0–15. This matches the layout UpdateRangeFormulaBody writes and the 15-byte body
        /// ProcessFormulaCell builds.
        /// </summary>
        protected override object GetFormulaCacheKey(byte[] formulaBody)
        {
            return (long)formulaBody[5] << 16
                | (long)formulaBody[6] << 24
                | (long)formulaBody[7] << 32
                | (long)formulaBody[8] << 40
                | (long)formulaBody[9] << 0
                | (long)formulaBody[10] << 8;
        }

        /// <summary>
        /// Writes the row at offset 5 and the column, as a 16-bit value, at offset 9, which is the
        /// layout GetFormulaCacheKey(byte[]) reads back.
        /// </summary>
        protected override void UpdateRangeFormulaBody(byte[] binary, int row,int col)
        {
            PalConvertUtil.ToBytes(binary, 5, row);
            PalConvertUtil.ToBytes(binary, 9, (short)col);
        }

        /// <summary>
        /// A string cell is first offered to an open data table, then to a pending rich value, and
        /// only then stored as text. The table check is skipped entirely when no table is open.
        /// </summary>
        internal override void ProcessStringCell(int xf, string v)
        {
            if (mTableFormulaCount <= 0 || !ProcessTableFormula(xf, RawCellValueType.String, v))
            {
                if (!ProcessRichValue(xf))
                {
                    base.ProcessStringCell(xf, v);
                }
            }
        }

        /// <summary>
        /// Same order as the string overload: data table first, then rich value, then the base
        /// importer.
        /// </summary>
        internal override void ProcessCell(int xf, RawCellValueType t, object v)
        {
            if (mTableFormulaCount <= 0 || !ProcessTableFormula(xf, t, v))
            {
                if (!ProcessRichValue(xf))
                {
                    base.ProcessCell(xf, t, v);
                }
            }
        }

        /// <summary>
        /// Looks for a cached data-table header whose range covers the current row
        /// (rowPropsCurrent) and the column in celldata. It returns false when none does, and then
        /// the caller stores the cell normally.
        /// </summary>
        private bool ProcessTableFormula(int xf, RawCellValueType t, object v)
        {
            int r = rowPropsCurrent.RowIndex;
            foreach (object o in RangeFormulaTable.Values)
            {
                FormulaCellRangeHeader f = (FormulaCellRangeHeader)o;
                if (f.IsTableFormulaHeader)
                {
                    CellArea fr = f.FormulaRange;
                    // The top-left cell becomes the formula cell: the header takes this cell's
                    // value as its cached result, the cell points to the header, and the header
                    // joins the formula pool. A single-cell table closes here.
                    if (fr.StartRow == r && fr.StartColumn == celldata.Column)
                    {
                        if (fr.IsSingle)
                        {
                            mTableFormulaCount--;
                        }
                        f.RawType = t;
                        f.Value = v;
                        celldata.RawType = RawCellValueType.Formula;
                        celldata.Value = f;
                        cells.FormulaPool.Add(f);
                        ProcessCell();
                        return true;
                    }
                    // The bottom-right cell closes the table and decrements the open count. For a
                    // table over B2:C3, B2 anchors the table, C3 closes it, and B3 and C2 fall to
                    // the Contains branch.
                    if (fr.EndRow == r && fr.EndColumn == celldata.Column)
                    {
                        mTableFormulaCount--;
                        ProcessCellByHead(f, xf, t, v);
                        return true;
                    }
                    if (fr.Contains(r, celldata.Column))
                    {
                        ProcessCellByHead(f, xf, t, v);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Steps over a full cell record but returns its leading column field. The short records
        /// that follow number their columns from it.
        /// </summary>
        private int SkipCellRecord()
        {
            length = reader.ReadRecordSize();
            int val = reader.ReadInt32();
            reader.Seek(length - 4);
            return val;
        }

        /// <summary>
        /// Reads the column field and asks FindCell whether to keep the cell. If so, the remaining
        /// size bytes go into recordData and the column is returned. If not, they are skipped and
        /// -column-1 is returned, for example column 5 gives -6, so a skipped column 0 is still
        /// negative and the column can be recovered later.
        /// </summary>
        private int HandleCellRecord(int size)
        {
            int r = reader.ReadInt32();
            if (FindCell(r))
            {
                recordData = reader.ReadBytes(size);
                return r;
            }
            reader.Seek(size);
            return -r - 1;
        }

        /// <summary>
        /// Same as the sized overload, but it reads the size itself. A declared size under 4 bytes
        /// returns -1 without reading a column.
        /// </summary>
        private int HandleCellRecord()
        {
            int size = reader.ReadRecordSize() - 4;
            if (size < 0)
            {
                return -1;
            }
            int r = reader.ReadInt32();
            if (FindCell(r))
            {
                recordData = reader.ReadBytes(size);
                return r;
            }
            reader.Seek(size);
            return -r - 1;
        }

        /// <summary>
        /// Reads rows and cells up to closing id 146. It returns true there and false when a row or
        /// short cell record is too small. Row records set rowPropsCurrent, and full cell records
        /// carry their column. Short records 12–18 have no column and take the one after the
        /// previous cell.
        /// </summary>
        bool ReadCellTable()
        {
            // When the load filter leaves out cell data, every row record is skipped and skipRow
            // stays true, so all cell records are skipped too.
            bool isFilterData = (GlobalData.loadFilters & LoadDataFilterOptions.CellData) == 0;
            skipRow = true;
            // b0 is true when the last formula cell was not stored, because its row or cell was
            // skipped. A following array or shared formula record is then only cached, not
            // applied.
            bool b0 = isFilterData;
            int r = 0;
            int d = 0;
            // Dynamic-array flag announced by record 49. It is used by the next array formula
            // record and then reset to -1.
            int arrayFlag = -1;

        ProcessRecord:

            id = reader.ReadRecordId();
            switch (id)
            {
                // A row record first finishes the previous row. Its body after the 4-byte row
                // index must exceed 8 bytes, or the whole sheet read stops.
                case 0:
                    if (isFilterData)
                    {
                        reader.SkipRecordData();
                    }
                    else
                    {
                        FinishRow();
                        int rsize = reader.ReadRecordSize() - 4;
                        if (rsize <= 8)
                        {
                            return false;
                        }
                        r = reader.ReadInt32();
                        // A cells handler may reject the row. Then the row body is skipped and
                        // both skipRow and b0 are set, so the row's cells and single-row formulas
                        // are dropped.
                        if (hasHandler && !cellsHandler.StartRow(r))
                        {
                            reader.Seek(rsize);
                            skipRow = true;
                            b0 = true;
                        }
                        else
                        {
                            recordData = reader.ReadBytes(rsize);
                            skipRow = false;
                            rowPropsCurrent = new RowProperties();
                            rowPropsCurrent.RowIndex = r;
                            // Offsets count from after the row index: the style at 0, the height
                            // at 4, and byte 7 shifted left one bit for the common options, with
                            // its low three bits as the outline level. The style is mapped only
                            // for rows with an explicit format.
                            rowPropsCurrent.RawHeight = BitConverter.ToInt16(recordData, 4);
                            rowPropsCurrent.OptionCommon = (byte)(recordData[7] << 1);
                            rowPropsCurrent.RowOutlineLevel = (byte)(recordData[7] & 7);
                            if (rowPropsCurrent.IsRowExplicit)
                            {
                                rowPropsCurrent.XfIndex = GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0));
                            }
                            InitRow();
                        }
                    }
                    break;
                // Full cell records share one layout after the column field: the style index in
                // the low 24 bits of the Int32 at 0, mapped through GetMapXf, then the value from
                // offset 4.
                case 1:
                    if (skipRow || !readBlank)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        // A blank record with no body past its column aborts the sheet read.
                        int size = reader.ReadRecordSize() - 4;
                        if (size <= 0)
                        {
                            return false;
                        }
                        d = HandleCellRecord(size);
                        if (d < 0)
                        {
                            break;
                        }
                        ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Null, null);
                    }
                    break;
                case 2:
                    if (skipRow || !readNumeric)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            break;
                        }
                        ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.RK, BitConverter.ToInt32(recordData, 4));
                    }
                    break;
                case 3:
                    if (skipRow || !readError)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            break;
                        }
                        ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Error, PalConvertUtil.ToByte(recordData[4]));
                    }
                    break;
                case 4:
                    if (skipRow || !readBool)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            break;
                        }
                        ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Bool, recordData[4] != 0 ? Constants.True : Constants.False);
                    }
                    break;
                case 5:
                    if (skipRow || !readNumeric)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            break;
                        }
                        ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Double, BitConverter.ToDouble(recordData, 4));
                    }
                    break;
                case 6:
                    if (skipRow || !readString)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            break;
                        }
                        ProcessStringCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), XlsbHelper.ReadString(recordData, 4));
                    }
                    break;
                case 7:
                    if (skipRow || !readString)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            break;
                        }
                        // The index overload belongs to the base importer. Any pending rich value
                        // is cleared after it, so it cannot attach to a later cell.
                        ProcessStringCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), BitConverter.ToInt32(recordData, 4));
                        crv = null;
                    }
                    break;
                // Formula with a string result: the string starts at 4, two flag bytes follow it,
                // and the formula comes after those. The formula length is the body minus 10 bytes
                // (style, string length, flags) minus two per character. For example, "ab" in a
                // 30-byte body leaves 16 formula bytes starting at 14.
                case 8:
                    if (skipRow || (!readFormula && !readString))
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            b0 = true;
                        }
                        else
                        {
                            int pos = 4;
                            string str = XlsbHelper.GetString(recordData, ref pos);
                            int len = recordData.Length - 10 - str.Length * 2;
                            if (readFormula && len > 0)
                            {
                                b0 = false;
                                byte[] binary = new byte[len];
                                Array.Copy(recordData, pos + 2, binary, 0, binary.Length);
                                // Bit 1 of the first flag byte marks the formula volatile. Without
                                // formula loading, or without formula bytes, the cached string is
                                // stored as a plain value.
                                ProcessFormulaCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.String, str, binary, (recordData[pos] & 2) != 0);
                            }
                            else
                            {
                                ProcessStringCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), str);
                            }
                        }
                    }
                    break;
                case 9:
                    if (skipRow || (!readFormula && !readNumeric))
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            b0 = true;
                        }
                        else if (readFormula)
                        {
                            b0 = false;
                            // Numeric formula: style 4 bytes, double 8, flags 2, so the formula
                            // starts at 14 and the flags are at 12.
                            byte[] binary = new byte[recordData.Length - 14];
                            Array.Copy(recordData, 14, binary, 0, binary.Length);
                            ProcessFormulaCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Double, BitConverter.ToDouble(recordData, 4), binary, (recordData[12] & 2) != 0);
                        }
                        else
                        {
                            ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Double, BitConverter.ToDouble(recordData, 4));
                        }
                    }
                    break;
                case 10:
                    if (skipRow || (!readFormula && !readBool))
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            b0 = true;
                        }
                        else if (readFormula)
                        {
                            b0 = false;
                            // Boolean formula: style 4 bytes, value 1, flags 2, so the formula
                            // starts at 7 and the flags are at 5. The error formula below uses the
                            // same layout.
                            byte[] binary = new byte[recordData.Length - 7];
                            Array.Copy(recordData, 7, binary, 0, binary.Length);
                            ProcessFormulaCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Bool, recordData[4] == 1 ? Constants.True : Constants.False, binary, (recordData[5] & 2) != 0);
                        }
                        else
                        {
                            ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Bool, recordData[4] == 1 ? Constants.True : Constants.False);
                        }
                    }
                    break;
                case 11:
                    if (skipRow || (!readFormula && !readError))
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            b0 = true;
                        }
                        else if (readFormula)
                        {
                            b0 = false;
                            byte[] binary = new byte[recordData.Length - 7];
                            Array.Copy(recordData, 7, binary, 0, binary.Length);
                            ProcessFormulaCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Error, PalConvertUtil.ToByte(recordData[4]), binary, (recordData[5] & 2) != 0);
                        }
                        else
                        {
                            ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Error, PalConvertUtil.ToByte(recordData[4]));
                        }
                    }
                    break;
                // Short records carry no column. A negative d, meaning the last cell was skipped,
                // becomes column -d, which is the skipped column plus one; otherwise d steps on by
                // one. If a full record at column 4 was skipped, d is -5 and this cell is column
                // 5.
                case 12:
                    {
                        if (d < 0)
                        {
                            d = -d;
                        }
                        else
                        {
                            d++;
                        }
                        if (!skipRow && readBlank && FindCell(d))
                        {
                            recordData = reader.ReadRecordData();
                            // A short blank record without a 4-byte style aborts the sheet read.
                            // The short RK record below only skips its value when it is shorter
                            // than 8 bytes.
                            if (recordData.Length < 4)
                            {
                                return false;
                            }
                            ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Null, null);
                        }
                        else
                        {
                            reader.SkipRecordData();
                        }
                        break;
                    }
                case 13:
                    if (d < 0)
                    {
                        d = -d;
                    }
                    else
                    {
                        d++;
                    }
                    if (!skipRow && readNumeric && FindCell(d))
                    {
                        recordData = reader.ReadRecordData();
                        if (recordData.Length < 8)
                        {
                            break;
                        }
                        ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.RK, BitConverter.ToInt32(recordData, 4));
                    }
                    else
                    {
                        reader.SkipRecordData();
                    }
                    break;
                case 14:
                    if (d < 0)
                    {
                        d = -d;
                    }
                    else
                    {
                        d++;
                    }
                    if (!skipRow && readError && FindCell(d))
                    {
                        recordData = reader.ReadRecordData();
                        if (recordData.Length > 4)
                        {
                            ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Error, PalConvertUtil.ToByte(recordData[4]));
                        }
                    }
                    else
                    {
                        reader.SkipRecordData();
                    }
                    break;
                case 15:
                    {
                        if (d < 0)
                        {
                            d = -d;
                        }
                        else
                        {
                            d++;
                        }
                        if (!skipRow && readBool && FindCell(d))
                        {
                            recordData = reader.ReadRecordData();
                            if (recordData.Length < 4)
                            {
                                return false;
                            }

                            ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Bool, ((recordData[4] != 0) ? Constants.True : Constants.False));
                        }
                        else
                        {
                            reader.SkipRecordData();
                        }
                        break;
                    }
                case 16:
                    if (d < 0)
                    {
                        d = -d;
                    }
                    else
                    {
                        d++;
                    }
                    if (!skipRow && readNumeric && FindCell(d))
                    {
                        recordData = reader.ReadRecordData();
                        ProcessCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), RawCellValueType.Double, BitConverter.ToDouble(recordData, 4));
                    }
                    else
                    {
                        reader.SkipRecordData();
                    }
                    break;
                case 17:
                    if (d < 0)
                    {
                        d = -d;
                    }
                    else
                    {
                        d++;
                    }
                    if (!skipRow && readString && FindCell(d))
                    {
                        recordData = reader.ReadRecordData();
                        ProcessStringCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), XlsbHelper.ReadString(recordData, 4));
                    }
                    else
                    {
                        reader.SkipRecordData();
                    }
                    break;
                case 18:
                    if (d < 0)
                    {
                        d = -d;
                    }
                    else
                    {
                        d++;
                    }
                    // A short shared-string cell gives a pending rich value first choice. Only if
                    // there is none does it store the string index.
                    if (!skipRow && readString && FindCell(d))
                    {
                        recordData = reader.ReadRecordData();
                        int xf = GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff);
                        if (!ProcessRichValue(xf))
                        {
                            ProcessStringCell(xf, BitConverter.ToInt32(recordData, 4));
                        }
                    }
                    else
                    {
                        reader.SkipRecordData();
                    }
                    break;
                // Rich text cell: the string and its runs are read with the workbook's font map.
                // The raw type is set to String before storing.
                case 62:
                    if (skipRow || !readString)
                    {
                        d = SkipCellRecord();
                    }
                    else
                    {
                        d = HandleCellRecord();
                        if (d < 0)
                        {
                            break;
                        }
                        celldata.RawType = RawCellValueType.String;
                        ProcessStringCell(GlobalData.GetMapXf(BitConverter.ToInt32(recordData, 0) & 0xffffff), XlsbSSTReader.ReadRefString(recordData, 4, sheetInfo.ImpData.FontMap));
                    }
                    break;
                // Seek(1) steps over the one-byte size, then the Int32 body is kept as the
                // dynamic-array flag for the next array formula.
                case 49:
                    if (!readFormula)
                    {
                        reader.SkipRecordData();
                    }
                    else
                    {
                        reader.Seek(1);
                        arrayFlag = reader.ReadInt32();
                    }
                    break;
                // Announces rich value metadata for the next cell. Metadata of Unknown type is
                // discarded here, so that cell keeps its plain value.
                case 50:
                    recordData = reader.ReadRecordData();
                    int vmIndex = BitConverter.ToInt32(recordData, 0);
                    crv = workbook.Worksheets.GetValueMetadata(vmIndex);
                    if (crv != null && crv.Type == CellRichValueType.Unknown)
                        crv = null;
                    break;
                // Array formula: a 16-byte range, then formula bytes from 17. The header sits at
                // the cell just read: the current row r, and the column recovered from d even when
                // that cell was skipped.
                case 426:
                    {
                        if (!readFormula)
                        {
                            reader.SkipRecordData();
                            break;
                        }
                        recordData = reader.ReadRecordData();
                        CellArea area = XlsbHelper.ReadRef(recordData, 0);
                        // In a skipped row, a range that spans only that row is dropped. In a kept
                        // row, a single-cell range is dropped when its cell was skipped. Larger
                        // ranges are still cached for the cells that were not skipped.
                        if (skipRow)
                        {
                            if (area.IsSingleRow)
                            {
                                break;
                            }
                        }
                        else if (b0 && area.IsSingle)
                        {
                            break;
                        }
                        byte[] binary = new byte[recordData.Length - 17];
                        Array.Copy(recordData, 17, binary, 0, binary.Length);
                        FormulaCellExp f = new FormulaCellExp(r, d < 0 ? -d - 1 : d, area, binary);
                        // The flag from record 49 marks the formula as a dynamic array only when
                        // the workbook's meta settings say so. It is then cleared either way.
                        if (arrayFlag > -1)
                        {
                            Aspose.Cells.Metas.MetaSettings ms = this.sheet.Sheets._MetaSettings;
                            if (ms != null && ms.IsDynamicArrayFormula(arrayFlag))
                            {
                                f.DynamicArrayFlag = 1;
                            }
                            arrayFlag = -1;
                        }
                        f.IsInArrayFormula = true;
                        // When the anchor cell was stored, the header takes that cell's cached
                        // value and its formula body becomes a reference to its own range. The
                        // header is cached for the other cells only if it covers more than one
                        // cell, and as a clone when a handler is active.
                        if (!b0)
                        {
                            f.RawType = celldata.RawType;
                            f.Value = celldata.Value;
                            f.BinaryFormula = FormulaParseRelInfo.CreateAreaFormulaBinary(f.CellRow, f.CellColumn, false, 1);
                            if (!area.IsSingle)
                            {
                                CacheFormulaHeader(hasHandler ? CloneFormulaHeaderForHandler(f) : f);
                            }
                            ProcessFormulaCell(f);
                        }
                        else
                        {
                            CacheFormulaHeader(f);
                        }
                        break;
                    }
                // Shared formula, with formula bytes from offset 16. It is handled like the array
                // case, except that a stored anchor's header is cached only when a handler is
                // active and the range has more than one cell.
                case 427:
                    {
                        if (!readFormula)
                        {
                            reader.SkipRecordData();
                            break;
                        }
                        recordData = reader.ReadRecordData();
                        CellArea area = XlsbHelper.ReadRef(recordData, 0);
                        if (skipRow)
                        {
                            if (area.IsSingleRow)
                            {
                                break;
                            }
                        }
                        else if (b0 && area.IsSingle)
                        {
                            break;
                        }
                        byte[] binary = new byte[recordData.Length - 16];
                        Array.Copy(recordData, 16, binary, 0, binary.Length);
                        FormulaCellExp f = new FormulaCellExp(r, d < 0 ? -d - 1 : d, area, binary);
                        if (!b0)
                        {
                            f.RawType = celldata.RawType;
                            f.Value = celldata.Value;
                            f.BinaryFormula = FormulaParseRelInfo.CreateAreaFormulaBinary(f.CellRow, f.CellColumn, false, 1);
                            if (hasHandler && !area.IsSingle)
                            {
                                CacheFormulaHeader(CloneFormulaHeaderForHandler(f));
                            }
                            ProcessFormulaCell(f);
                        }
                        else
                        {
                            CacheFormulaHeader(f);
                        }
                        break;
                    }
                // Data table: flag bits in byte 32 and four Int32 fields at 16–28 feed the table
                // header, which is anchored at the range's first column. It is always cached, and
                // the open-table count rises so the cells in the range are routed through
                // ProcessTableFormula.
                case 428:
                    {
                        if (!readFormula)
                        {
                            reader.SkipRecordData();
                            break;
                        }
                        recordData = reader.ReadRecordData();
                        CellArea area = XlsbHelper.ReadRef(recordData, 0);
                        if (skipRow)
                        {
                            if (area.IsSingleRow)
                            {
                                break;
                            }
                        }
                        else if (b0 && area.IsSingle)
                        {
                            break;
                        }
                        int flag = recordData[32];
                        FormulaCellTable f = new FormulaCellTable(r, area.StartColumn, area, cells, (flag & 2) != 0, (flag & 1) != 0, BitConverter.ToInt32(recordData, 16), BitConverter.ToInt32(recordData, 20), BitConverter.ToInt32(recordData, 24), BitConverter.ToInt32(recordData, 28), (flag & 4) != 0, (flag & 8) != 0);
                        f.AlwaysCalc = (flag & 0x10) != 0;
                        CacheFormulaHeader(hasHandler ? CloneFormulaHeaderForHandler(f) : f);
                        mTableFormulaCount++;
                        break;
                    }
                // Closing record of the cell table; its one-byte size is skipped before returning
                // true.
                case 146:
                    reader.Seek(1);
                    return true;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        }

        /// <summary>
        /// Stores a pending rich value as the cell's Meta value in place of the value read from the
        /// record, then clears it. It returns false, leaving the cell to the caller, when nothing
        /// is pending.
        /// </summary>
        private bool ProcessRichValue(int xf)
        {
            if (crv == null)
            {
                return false;
            }
            base.ProcessCell(xf, RawCellValueType.Meta, crv);
            crv = null;
            return true;
        }

        /// <summary>
        /// Stores a formula cell for the current row and column. Bodies whose only content is a
        /// reference to an array or shared formula range get special handling first.
        /// </summary>
        private void ProcessFormulaCell(int xf, RawCellValueType t, object v, byte[] binary, bool hasVolatile)
        {
            bool readReference = false;
            // A body starting with 0x05 and kind 1 or 2 has its row at 5 and its column at 13. If
            // the reference points at this same cell, it is the range anchor, so the cell takes
            // only its style and value here, and the following record 426 or 427 reads that value
            // from celldata.
            if (binary[0] == 0x05 && (binary[4] == 0x01 || binary[4] == 0x02))
            {
                if (BitConverter.ToInt32(binary, 5) == rowPropsCurrent.RowIndex
                    && BitConverter.ToUInt16(binary, 13) == celldata.Column)
                {
                    celldata.XfIndex = xf;
                    if (!ProcessRichValue(xf))
                    {
                        celldata.RawType = t;
                        celldata.Value = v;
                    }
                    return;
                }
                else
                {
                    // A reference to another cell is rewritten into a 15-byte body: 0x07, the same
                    // kind byte, the row at 5 and the column at 9. This is the layout the cache
                    // key and UpdateRangeFormulaBody use.
                    byte[] newBinary = new byte[15];
                    newBinary[0] = 0x07;
                    newBinary[4] = binary[4];
                    Array.Copy(binary, 5, newBinary, 5, 4);
                    Array.Copy(binary, 13, newBinary, 9, 2);
                    binary = newBinary;
                    readReference = true;
                }
            }
            else if (hasHandler && binary[0] == 0x07 && binary[1] == 0x00 && binary[2] == 0x00 && binary[3] == 0x00 && (binary[4] == 0x01 || binary[4] == 0x02))
            {
                // With a handler, a body already in the 15-byte layout is checked for
                // self-reference in the same way, with the column at 9.
                if (BitConverter.ToInt32(binary, 5) == rowPropsCurrent.RowIndex
                    && BitConverter.ToUInt16(binary, 9) == celldata.Column)
                {
                    celldata.XfIndex = xf;
                    if (crv != null)
                    {
                        celldata.RawType = RawCellValueType.Meta;
                        celldata.Value = crv;
                        crv = null;
                    }
                    else
                    {
                        celldata.RawType = t;
                        celldata.Value = v;
                    }
                    return;
                }
                readReference = true;
            }

            // A pending rich value replaces the cached result as the formula's value and is
            // cleared.
            FormulaCell f = new FormulaCell(rowPropsCurrent.RowIndex, celldata.Column);
            f.IsVolatile = hasVolatile;
            if (crv != null)
            {
                f.RawType = RawCellValueType.Meta;
                f.Value = crv;
                crv = null;
            }
            else
            {
                f.RawType = t;
                f.Value = v;
            }
            f.BinaryFormula = binary;
            // A rewritten reference is first offered to the range formula cache. If that fails, or
            // the body was an ordinary formula, the cell is stored as its own formula.
            if (!readReference || !ProcessRangeFormulaBody(xf, f))
            {
                ProcessFormulaCell(xf, f);
            }
        }

        /// <summary>
        /// Column record: first and last column, width in 1/256 character units, style, then flag
        /// bytes 16 and 17. Byte 16 bit 0 hides the columns and bit 1 marks a manually set width.
        /// Byte 17 bit 4 marks them collapsed, and its low three bits give the outline level.
        /// </summary>
        void ReadColInfo()
        {
            recordData = reader.ReadRecordData();

            int firstCol = BitConverter.ToInt32(recordData, 0);
            int lastCol = BitConverter.ToInt32(recordData, 4);
            int width = BitConverter.ToInt32(recordData, 8);
            int xf = BitConverter.ToInt32(recordData, 12);
            // A negative mapped style falls back to style index 15.
            int map = GlobalData.GetMapXf(xf);
            if (map >= 0)
            {
                xf = map;
            }
            else
            {
                xf = 15;
            }
            bool hidden = (recordData[16] & 0x01) != 0;
            bool noChange = (recordData[16] & 0x02) != 0;
            bool collapsed = (recordData[17] & 0x010) != 0;
            int group = recordData[17] & 0x07;
            ColumnCollection columns = sheet.Cells.Columns;
            for (int i = firstCol; i <= lastCol; i++)
            {
                Column col;
                // A range reaching column 16383 updates only the default column info, indexed at
                // the first column, once; the loop then stops instead of creating every column.
                if (lastCol >= 16383)
                {
                    col = columns.DefColInfo;
                    col.SetIndex(i);
                }
                else
                {
                    col = columns[i];
                }
                col.XFIndex = xf;
                int fontConst = ColumnHelper.GetFontConst(workbook.Worksheets);
                // Widths below one character plus the font constant scale down linearly. Above
                // that, the constant is subtracted first. With a constant of 5, 2565 gives (2565 −
                // 5) / 256 = 10.0, and 100 gives 100 / 261 ≈ 0.38.
                if (width < 256 + fontConst)
                {
                    col._width = (double)width / (double)(256 + fontConst);
                }
                else
                {
                    col._width = (width - fontConst) / 256.0f;
                }
                // Hidden is only ever turned on here, so a record without the flag does not unhide
                // a column.
                if (hidden)
                {
                    col.IsHidden = true;
                }
                col.OutlineLevel = (byte)group;
                col.IsCollapsed = collapsed;
                col.IsAutoWidth = !noChange;
                if (lastCol >= 16383)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Sheet properties: byte 0 bits 6 and 7 put outline summaries below or to the right. Byte
        /// 1 bit 0 sets fitToPage for later page setup records, and bit 2 shows outlines. The tab
        /// color takes 8 bytes from offset 3.
        /// </summary>
        void ReadWsProp()
        {
            bool IsNotSet = false;
            recordData = reader.ReadRecordData();
            sheet.m_Outline._SummaryRowBelow = (recordData[0] & 0x40) != 0;
            sheet.m_Outline._SummaryColumnRight = (recordData[0] & 0x80) != 0;
            fitToPage = (recordData[1] & 0x01) != 0;
            sheet.IsOutlineShown = (recordData[1] & 0x04) != 0;
            InternalColor cc = ReadBtrColor(recordData, 3, out IsNotSet);
            sheet.TabInternalColor = cc;
            // Visible-cell fields of -1 leave the selected view's first visible row or column
            // unchanged. The code name string starts at 19.
            int v = BitConverter.ToInt32(recordData, 11);
            if (v != -1)
            {
                sheet.SelectedView._FirstVisibleRow = v;
            }
            v = BitConverter.ToInt32(recordData, 15);
            if (v != -1)
            {
                sheet.SelectedView._FirstVisibleColumn = v;
            }
            sheet.m_CodeName = XlsbHelper.ReadString(recordData, 19);
        }

        /// <summary>
        /// Reads the view block up to closing id 134. The first view record fills the sheet's
        /// selected view, and each later one adds a new view. Pane and selection records apply to
        /// the view opened last.
        /// </summary>
        void ReadViews()
        {
            reader.Seek(1);
            WorksheetView view = null;
        ProcessRecord:
            id = reader.ReadRecordId();
            switch (id)
            {
                case 137:
                    {
                        if (view == null)
                        {
                            view = sheet.SelectedView;
                        }
                        else
                        {
                            view = new WorksheetView(sheet);
                            sheet.Views.Add(view);
                        }
                        // Byte 0 bits 1–7 and byte 1 bit 0 map to display flags. Byte 2 picks page
                        // break preview (1) or page layout (2), and any other value keeps the
                        // current type. The first visible row and column are at 6 and 10, the
                        // gridline color index is byte 14, the zoom is an Int16 at 18, and the
                        // workbook view id is at 26.
                        recordData = reader.ReadRecordData();
                        view.ShowFormulas = (recordData[0] & 0x02) != 0;
                        view.IsGridlinesVisible = (recordData[0] & 0x04) != 0;
                        view.IsRowColumnHeadersVisible = (recordData[0] & 0x08) != 0;
                        view.DisplayZeros = (recordData[0] & 0x10) != 0;
                        view.DisplayRightToLeft = (recordData[0] & 0x20) != 0;
                        view.IsSelected = (recordData[0] & 0x40) != 0;
                        view._IsRulerVisible = (recordData[0] & 0x80) != 0;
                        view.IsOutlineShown = (recordData[1] & 1) != 0;
                        switch (recordData[2])
                        {
                            case 0x01:
                                view.ViewType = ViewType.PageBreakPreview;
                                break;
                            case 0x02:
                                view.ViewType = ViewType.PageLayoutView;
                                break;
                        }
                        view._FirstVisibleRow = BitConverter.ToInt32(recordData, 6);
                        view._FirstVisibleColumn = BitConverter.ToInt32(recordData, 10);
                        view.GridlineColorIndex = recordData[14];
                        view.Zoom = BitConverter.ToInt16(recordData, 18);
                        view._WorkbookViewId = BitConverter.ToInt32(recordData, 26);
                        break;
                    }
                case 151:
                    ReadPanes(view.InnerPanes);
                    break;
                case 152:
                    ReadSelections(view);
                    break;
                case 134:
                    reader.Seek(1);
                    return;
                default:;
                    length = reader.ReadRecordSize();
                    reader.Seek(length);
                    break;
            }
            goto ProcessRecord;
        }

        /// <summary>
        /// Freeze counts are stored as doubles and truncated to whole columns and rows. The
        /// top-left cell is at 16 and 20, and the active pane Int32 at 24 is cut to a byte. The
        /// frozen flags at byte 28 go to the sheet and its selected view, whichever pane collection
        /// is passed.
        /// </summary>
        void ReadPanes(PaneCollection pane)
        {
            recordData = reader.ReadRecordData();
            pane.FreezedColumns = (int)BitConverter.ToDouble(recordData, 0);
            pane.FreezeRows = (int)BitConverter.ToDouble(recordData, 8);
            pane.Row = BitConverter.ToInt32(recordData, 16);
            pane.Column = BitConverter.ToInt32(recordData, 20);
            pane.ActivePane = (byte)BitConverter.ToInt32(recordData, 24);
            sheet.IsPaneFrozen = (recordData[28] & 0x01) != 0;
            sheet.SelectedView.FrozenNoSplit = (recordData[28] & 0x02) != 0;
        }

        /// <summary>
        /// Appends one selection, creating the view's selection list the first time. The pane id is
        /// at 0, the active row, column and index are at 4, 8 and 12, and the selected areas are a
        /// sqref list from 16.
        /// </summary>
        void ReadSelections(WorksheetView v)
        {
            SelectionCollection list = v._Selections;
            if (list == null)
            {
                list = new SelectionCollection(v);
                v._Selections = list;
            }
            recordData = reader.ReadRecordData();
            Selection s = new Selection(BitConverter.ToInt32(recordData, 0));
            s.ActiveRow = BitConverter.ToInt32(recordData, 4);
            s.ActiveColumn = BitConverter.ToInt32(recordData, 8);
            s.ActiveIndex = BitConverter.ToInt32(recordData, 12);
            s.Areas = XlsbHelper.ReadSQREFs(recordData, 16);
            list.Add(s);
        }


        /// <summary>
        /// Default column width, row height and outline depth. A width of -1 means the width is
        /// given in characters as a UInt16 at 4. It is then rounded up to whole character steps in
        /// pixels and turned back into characters.
        /// </summary>
        void ReadDefaultOptions()
        {
            recordData = reader.ReadRecordData();
            int colWidth = BitConverter.ToInt32(recordData, 0);
            double sheetWidth = 0.0;
            if (colWidth == -1)
            {
                int charWidth = BitConverter.ToUInt16(recordData, 4);
                // With a char width of 7, a one-width of 5 and 8 characters, k = (56 + 5) / 8 + 1
                // = 8. That makes 64 pixels, and (64 − 5) / 7 ≈ 8.43 characters.
                int k = (workbook.Worksheets.CharWidth * charWidth + workbook.Worksheets.WidthForOne) / charWidth + 1;
                colWidth = k * charWidth;
                sheetWidth = (double)(colWidth - workbook.Worksheets.WidthForOne) / workbook.Worksheets.CharWidth;
            }
            else
            {
                // A width given in 1/256 units uses the same two-range conversion as ReadColInfo,
                // and a negative result is raised to 0.
                if (256 + ColumnHelper.GetFontConst(workbook.Worksheets) > colWidth)
                {
                    sheetWidth = (double)colWidth / (256.0f + ColumnHelper.GetFontConst(workbook.Worksheets));
                }
                else
                {
                    sheetWidth = (colWidth - ColumnHelper.GetFontConst(workbook.Worksheets)) / 256.0f;
                }
                if (sheetWidth < 0.0f)
                {
                    sheetWidth = 0.0f;
                }
            }
            sheet.Cells.Columns.Width = sheetWidth;
            int defHeight = BitConverter.ToUInt16(recordData, 6);
            // Byte 8 bit 1 sets the default row height to zero instead of the UInt16 in twips at
            // 6. Bytes 10 and 11 give the deepest row and column outline levels.
            if ((recordData[8] & 0x02) != 0)
            {
                defHeight = 0;
            }
            sheet.Cells.DefRowHeightTwip = defHeight;
            sheet.Cells.MaxGroupRowsLevel = recordData[10];
            sheet.Cells.MaxGroupColumnsLevel = recordData[11];
        }

        /// <summary>
        /// Decodes an 8-byte color. The kind is in bits 1–7 of the first byte; for example, 0x05
        /// gives kind 2, RGB. IsNotSet is true only for kinds above 3, and those also return an
        /// automatic color.
        /// </summary>
        internal InternalColor ReadBtrColor(byte[] buffer, int offset, out bool IsNotSet)
        {

            ColorType type = ColorType.Automatic;
            IsNotSet = false;
            InternalColor color = new InternalColor(false);
            switch ((buffer[offset] >> 1) & 0x7F)
            {
                case 0:
                    color.InnerAuto = true;
                    break;
                case 1:
                    // An index of 64 or more is treated as automatic rather than as an indexed
                    // color.
                    if (buffer[offset + 1] >= 64)
                    {
                        color.InnerAuto = true;
                    }
                    else
                    {
                        color.SetInnerColor(ColorType.IndexedColor, (int)buffer[offset + 1]);
                    }
                    break;
                case 2:
                    // An RGB color stores red, green and blue at offsets 4, 5 and 6, packed as R
                    // << 16 | G << 8 | B.
                    offset += 4;
                    color.SetInnerColor(ColorType.RGB, (int)buffer[offset] << 16 | (int)buffer[offset + 1] << 8 | (int)buffer[offset + 2]);
                    break;

                case 3:
                    color.SetInnerColor(ColorType.Theme, (int)buffer[offset + 1]);
                    // A theme color takes its index from byte 1 and its tint from the Int16 at 2
                    // divided by 32767, so -16384 gives about -0.5.
                    color.Tint = BitConverter.ToInt16(buffer, offset + 2) / 32767.0;
                    break;
                default:
                    IsNotSet = true;
                    color.InnerAuto = true;
                    break;
            }

            return color;
        }
    }
}
#pragma warning restore 1591
