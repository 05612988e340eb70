/*
 * Reads one worksheet's records from a BIFF8-style binary record stream and turns them into sheet
 * settings and cells. ReadCellsData loops over 16-bit record ids. Each id is sent to a reader that
 * fills the formula settings, page setup, view, protection, filters, drawings or the cell store.
 * Unknown records are skipped by their length. Each cell reader decodes a row and column and goes
 * through FindRow and FindCell before producing a value. FindRow and ProcessBlankRows share the
 * block state (blockRowsProps, rowCount, curRowSn, curRowIndex), which FinishBlockRows resets. The
 * read* flags, loadFilterOptions and an optional cellsHandler decide what is parsed, skipped or
 * handed on.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Framework;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Record;
using CfRuleBase = Aspose.Cells.CellsSs.CfRule;
using Array = System.Array;
using StringBuilder = System.Text.StringBuilder;
using FormulaType = Aspose.Cells.FormulaModel.FormulaType;
namespace Aspose.Cells.Xls
{
    internal partial class XlsWorkbookReader : CellsDataImportBinary
    {
        #region Methods

        /// <summary>
        /// Main record loop for one sheet. Each pass reads only the record id into the shared id
        /// field, and the chosen reader then consumes the length and body. ReadRecordData leaves
        /// the body in recordData and its size in length for the code that follows. The loop
        /// returns on the end record (after DoAfterReadCells), when ReadBiff2Record reports
        /// completion, or at stream end in the default branch.
        /// </summary>
        private void ReadCellsData(DataInStream stream)
        {
            // Captured once here but replaced by the view that ReadWindow2Record returns. Later
            // selection, zoom and pane records then act on that view.
            WorksheetView view = cells.sheet.SelectedView;
            // Makes sure the requested row auto-fit runs only once: at the first drawing record,
            // or at the end record if the sheet has no drawings.
            bool isPageBreackViewNotReaded = true;
            m_window2 = 0;
            // One default XF index per column 0 to 255, matching the single-byte column field of
            // the cell records. ReadColinfoRecord overwrites entries, and ReadMulBlankRecord
            // compares blanks against them.
            ushort[] colXFs = new ushort[256];
            for (int i = 0; i < colXFs.Length; i++)
            {
                colXFs[i] = 15;
            }
            // Clears per-sheet reader state. FinishBlockRows then empties the row block, so
            // FindRow has no stored row properties until row records arrive.
            Reset(cells, loadFilterOptions);
            FinishBlockRows();
            finishBlock = false;
            Cf12Table = new Hashtable();
            // Set when a zoom record is seen and passed to DoAfterReadCells at the end record. It
            // stays true even when the zoom denominator was zero.
            bool zoom = false;
            FormulaSettings formulaSettings = workbook.m_settings.InnerFormulaSettings;
            while (true)
            {
                // The id is stored in a field rather than a local because nested readers such as
                // ReadFormulaRecord also overwrite it while looking ahead.
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                #region Biff8 Workbook records for sheet
                case 0x809: // BIFF8
                    this.ReadRecordData(stream, 0);
                    // The byte at offset 13 is kept as verLastXLSaved only when the body is longer
                    // than 13 bytes; shorter bodies give 0.
                    this.verLastXLSaved = this.recordData.Length <= 13 ? 0 : (int)this.recordData[13];
                    break;
                case 0x42:
                    this.ReadCodePage(stream);
                    break;
                case 0x0C:
                    //Max iteration.
                    ReadRecordData(stream, 2);
                    formulaSettings.MaxIteration = BitConverter.ToUInt16(this.recordData, 0);
                    break;
                case 0x0D:
                    //calc mode.
                    ReadRecordData(stream, 2);
                    // Mapping of the 16-bit value: 0 gives Manual, 1 gives Automatic, and every
                    // other value gives AutomaticExceptTable.
                    switch (BitConverter.ToUInt16(this.recordData, 0))
                    {
                        case 0x00:
                            formulaSettings.CalculationMode = CalcModeType.Manual;
                            break;
                        case 0x01:
                            formulaSettings.CalculationMode = CalcModeType.Automatic;
                            break;
                        default:
                            formulaSettings.CalculationMode = CalcModeType.AutomaticExceptTable;
                            break;
                    }
                    break;
                case 0x0F:
                    //Reference Style
                    ReadRecordData(stream, 2);
                    // A stored value of 0 selects R1C1 style; any nonzero value selects A1.
                    formulaSettings.IsR1C1ReferenceStyle = BitConverter.ToUInt16(this.recordData, 0) == 0;
                    break;
                case 0x10:
                    //max change.
                    ReadRecordData(stream, 8);
                    formulaSettings.MaxChange = BitConverter.ToDouble(recordData, 0);
                    break;
                case 0x11:
                    //enable iterative calculation.
                    ReadRecordData(stream, 2);
                    // Only an exact 1 in the first byte enables iteration; other nonzero bytes
                    // leave it off.
                    formulaSettings.EnableIterativeCalculation = recordData[0] == 1;
                    break;
                case 0x5E:
                    //has been calculated or not.
                    ReadRecordData(stream, 0);
                    // The record's presence alone sets HasUnCalculated; its body is read and
                    // ignored.
                    formulaSettings.HasUnCalculated = true;
                    break;
                case 0x5F:
                    //Calculating on save.
                    ReadRecordData(stream, 2);
                    formulaSettings.CalculateOnSave = recordData[0] == 1;
                    break;
                case 0x14:
                    // The two header and footer record ids share ReadHF and differ only in the
                    // boolean argument.
                    ReadHF(stream, this.cells.PageSetup, true);
                    break;
                case 0x15:
                    ReadHF(stream, this.cells.PageSetup, false);
                    break;
                case 0x1A:
                    // Each page-break record fills exactly one collection; null is passed for the
                    // other.
                    ReadPageBreaks(stream, null, this.sheet.InnerVerticalPageBreaks);
                    break;
                case 0x1B:
                    ReadPageBreaks(stream, this.sheet.InnerHorizontalPageBreaks, null);
                    break;
                case 0x1C:
                    ReadNote(stream);
                    break;
                case 0x1D:
                    // Selections are created lazily on the first selection record, so a sheet
                    // without one keeps a null collection.
                    if (view._Selections == null)
                    {
                        view._Selections = new SelectionCollection(sheet.SelectedView);
                    }
                    // Tells the selection reader whether a pane record has already been applied to
                    // this view.
                    ReadSelectionRecords(stream, view._Panes != null, view._Selections);
                    break;
                case 0x26:
                    //LeftMargin
                    ReadRecordData(stream, 8);
                    double leftMargin = BitConverter.ToDouble(this.recordData, 0);
                    // Margins below 0 or above 49 inches are replaced with 0. For example, 55.0
                    // becomes 0 and 0.75 is kept. The same clamp is used for the right, top and
                    // bottom margins below.
                    if (leftMargin < 0 || leftMargin > 49)
                        leftMargin = 0;
                    this.cells.PageSetup.LeftMarginInch = leftMargin;
                    break;
                case 0x27:
                    //Right Margin
                    ReadRecordData(stream, 8);
                    double rightMargin = BitConverter.ToDouble(this.recordData, 0);
                    if (rightMargin < 0 || rightMargin > 49)
                        rightMargin = 0;
                    this.cells.PageSetup.RightMarginInch = rightMargin;
                    break;
                case 0x28:
                    //Top Margin
                    ReadRecordData(stream, 8);
                    double topMargin = BitConverter.ToDouble(this.recordData, 0);
                    if (topMargin < 0 || topMargin > 49)
                        topMargin = 0;
                    this.cells.PageSetup.TopMarginInch = topMargin;
                    break;
                case 0x29:
                    //Bottom Margin
                    ReadRecordData(stream, 8);
                    double bottomMargin = BitConverter.ToDouble(this.recordData, 0);
                    if (bottomMargin < 0 || bottomMargin > 49)
                        bottomMargin = 0;
                    this.cells.PageSetup.BottomMarginInch = bottomMargin;
                    break;
                case 0x2A:
                    //Print Headers
                    this.ReadPrintHeaders(stream);
                    break;
                case 0x2B:
                    //Print Gridlines
                    this.ReadPrintGridlines(stream);
                    break;
                case 0x4D:
                    //Printer settings
                    this.ReadPrintSetting(stream);
                    break;
                case 0x17:
                    ReadExternSheetRecordInSheet(stream);
                    break;
                case 549:
                    // Clearing ColumnWidthAccessor makes the next drawing record build a fresh
                    // width accessor, since width data changed after any earlier one.
                    ColumnWidthAccessor = null;
                    ReadDefaultRowHeight(stream);
                    break;
                case 85:
                    //default col width
                    ColumnWidthAccessor = null;
                    ReadDefaultColumnWidth(stream);
                    break;
                case 0x7D:
                    //coslinfo
                    ColumnWidthAccessor = null;
                    // Besides setting column widths, this fills colXFs with each column's format
                    // index, which ReadMulBlankRecord uses afterwards.
                    ReadColinfoRecord(stream, colXFs);
                    break;
                case 0xAE:
                    ReadScenarios(stream);
                    break;
                case 129:
                    //WSBOOL WSBool
                    ReadRecordData(stream, 2);
                    // Bit 16 marks a dialog sheet. Bit 256 clear sets percent scaling and set
                    // clears it. Bits 64 and 128 clear turn off summary row below and summary
                    // column right; set bits leave those outline values unchanged. Example: 0x04C1
                    // (1217) has 64 and 128 set and 16 and 256 clear, so the sheet stays a
                    // worksheet with percent scale and outline defaults untouched.
                    this.sheet.WsBoolOptions = BitConverter.ToInt16(this.recordData, 0);
                    if ((this.sheet.WsBoolOptions & 16) != 0)
                    {
                        this.sheet.Type = SheetType.Dialog;
                    }
                    if ((this.sheet.WsBoolOptions & 256) == 0)
                        ((PageSetup)(this.cells.PageSetup)).IsPercentScale = true;
                    else
                        ((PageSetup)(this.cells.PageSetup)).IsPercentScale = false;
                    //Row Below output formatting
                    if ((this.sheet.WsBoolOptions & 64) == 0)
                        this.sheet.m_Outline._SummaryRowBelow = false;
                    //Column Left output formatting
                    if ((this.sheet.WsBoolOptions & 128) == 0)
                        this.sheet.m_Outline._SummaryColumnRight = false;
                    break;
                case 0x83:
                    //Center Horizontally
                    ReadRecordData(stream, 2);

                    // Any nonzero byte in the two-byte value turns centering on; only an all-zero
                    // value turns it off.
                    if (this.recordData[0] == 0 && this.recordData[1] == 0)
                        ((PageSetup)(this.cells.PageSetup)).CenterHorizontally = false;
                    else
                        ((PageSetup)(this.cells.PageSetup)).CenterHorizontally = true;
                    break;
                case 0x84:
                    //Center Vertically
                    ReadRecordData(stream, 2);
                    if (this.recordData[0] == 0 && this.recordData[1] == 0)
                        ((PageSetup)(this.cells.PageSetup)).CenterVertically = false;
                    else
                        ((PageSetup)(this.cells.PageSetup)).CenterVertically = true;
                    break;
                case 0x90:
                    ReadSorter(stream);
                    break;
                case 0x99:
                    //StandardWidth
                    ColumnWidthAccessor = null;
                    ReadRecordData(stream, 2);
                    ushort stdWidth = BitConverter.ToUInt16(this.recordData, 0);
                    double width = 0;
                    // Converts the stored standard width using the font constant f from
                    // ColumnHelper. Below 256 + f the value is divided by 256 + f; otherwise f is
                    // subtracted and the result divided by 256. If f were 5, 2565 would give (2565
                    // − 5) / 256 = 10 and 200 would give 200 / 261 ≈ 0.77.
                    if (256 + ColumnHelper.GetFontConst(this.sheets) > stdWidth)
                    {
                        width = stdWidth / (256.0 + ColumnHelper.GetFontConst(this.sheets));
                    }
                    else
                    {
                        width = (stdWidth - ColumnHelper.GetFontConst(this.sheets)) / 256.0;
                    }
                    // Guards against a negative width when the font constant is larger than the
                    // stored value.
                    if (width < 0)
                    {
                        width = 0;
                    }
                    this.cells.Columns.Width = width;
                    break;
                case 0x9D:
                    //AutoFilter, available ones include blank, all, top10. ...;
                    ReadRecordData(stream, 0);
                    // Uses the sheet-scoped _FILTERDATABASE name to set the auto-filter range.
                    // Without that name the record has no effect.
                    Name name = sheets.m_Names["_FILTERDATABASE", this.sheet.Index];
                    if (name != null)
                    {
                        byte[] data = name.BinaryFormula;
                        // A 13-byte formula with 0x3B at byte 2 and 0xFF in bytes 3 and 4 gets
                        // those two bytes replaced by the first two bytes of this sheet's internal
                        // extern-sheet index before GetRange resolves it.
                        if (data.Length == 13 && data[2] == 0x3B && data[3] == 0xFF && data[4] == 0xFF)
                        {
                            int index = sheets.ExternSheets.FindIndex(sheets.InternalSupbook, this.sheet.Index);
                            Array.Copy(BitConverter.GetBytes(index), 0, data, 3, 2);
                        }
                        Range range = name.GetRange();
                        if (range != null)
                        {
                            this.sheet.AutoFilter.SetName(range);
                        }
                    }

                    break;
                case 0x9B://The FILTERMODE record specifies whether there is a sheet filter drop-down arrow applied to the sheet.
                    // Moves past only the two-byte length field, so this record is handled as
                    // having an empty body.
                    stream.SeekFromCurrent(2);
                    break;
                case 0x9E:
                    ReadRecordData(stream, 0);
                    // The filter entry is parsed from recordData starting at offset 0.
                    ReadFilter(0, this.sheet.AutoFilter);
                    break;
                case 0x87E:
                    ReadFilter12(stream);
                    break;
                case 0xA0:
                    ReadRecordData(stream, 4);
                    zoom = true;
                    ushort normal = BitConverter.ToUInt16(this.recordData, 0);
                    ushort zoomScale = BitConverter.ToUInt16(this.recordData, 2);
                    if (zoomScale != 0)
                    {
                        // Integer percentage from the numerator and denominator. For example, 3
                        // and 4 give 3 * 100 / 4 = 75. A zero denominator leaves Zoom unchanged.
                        view.Zoom = normal * 100 / zoomScale;
                    }
                    break;
                case 0xA1:
                    // When sheet settings are not being loaded, the record is skipped and the
                    // look-ahead below is not done.
                    if ((this.loadFilterOptions & LoadDataFilterOptions.SheetSettings) == LoadDataFilterOptions.None)
                    {
                        this.SkipRecord(stream);
                        break;
                    }
                    this.ReadRecordData(stream, 0);
                    cells.PageSetup.GetSetting(recordData);
                    // Looks ahead at the next id. A header/footer extension record is read at
                    // once; otherwise the stream is moved back two bytes so the main loop reads
                    // that id again.
                    id = stream.ReadUShort(this.tempData);
                    if (id == 0x89C)
                    {
                        ReadHeaderFooter(cells.PageSetup, stream, null);
                    }
                    else
                    {
                        stream.SeekFromCurrent(-2);
                    }
                    break;
                case 0xB0:
                    ReadSheetPivotData(stream);
                    break;
                case 0xe9:
                    ReadBackgroundBitMap(stream);
                    break;
                case 0x1b8:
                    this.ReadHLinkRecords(stream);
                    break;
                case 0x1aa:
                    //Custom sheetview
                    ReadCustomSheetView(stream);
                    break;
                case 0xD7:
                    // Ends a block of rows. It checks for interruption, flushes the current row,
                    // and emits every remaining block row (Int32.MaxValue is never reached as an
                    // end row). It then resets the block and skips the record body.
                    workbook.m_InterruptMonitor.CheckInterrupt();
                    FinishRow();
                    ProcessBlankRows(Int32.MaxValue);
                    FinishBlockRows();
                    SkipRecord(stream);
                    break;
                #endregion
                #region Biff8 sheet records
                case 0x24:
                    ReadColWidth(stream);
                    break;
                case 0x06:
                case 0x0406:
                    // Formula records are decoded when formulas or their cached values are wanted;
                    // otherwise their whole body is skipped.
                    if (!this.skipSheet && (readFormula || readValue))
                    {
                        ReadFormulaRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x0201:
                    if (readBlank)
                    {
                        ReadBlankRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x0204:
                    if (readString)
                    {
                        ReadLabelRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x00D6:
                    if (readString)
                    {
                        ReadRStringRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x0208://Specifies the beginning of the data table of a row of bounded cells. 
                    // A row record invalidates the stored row-height accessor so the next drawing
                    // record rebuilds it. The first row record of the sheet also triggers
                    // CheckStartSheet exactly once.
                    RowHeightAccessor = null;
                    if (checkStartSheet)
                    {
                        checkStartSheet = false;
                        CheckStartSheet(sheet);
                    }
                    if (readValue)
                    {
                        ReadRowRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x01:
                case 0x02:
                case 0x03:
                case 0x04:
                case 0x05:
                case 0x07:
                    // These ids go to ReadBiff2Record. A true result ends reading of this sheet
                    // immediately, without DoAfterReadCells.
                    if (ReadBiff2Record(stream))
                    {
                        return;
                    }
                    else
                    {
                        break;
                    }
                case 0x203:
                    if (readNumeric)
                    {
                        ReadNumberRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x205:
                    if (readBool || readError)
                    {
                        ReadBoolErrRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x27E:
                    if (readNumeric)
                    {
                        ReadRKRecord(stream);

                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0xBD:
                    if (readNumeric)
                    {
                        ReadMulRKRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0xBE:
                    if (readBlank)
                    {
                        // colXFs lets the multi-blank reader recognise blanks whose format equals
                        // the column default.
                        ReadMulBlankRecord(stream, colXFs);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x0862:
                    ReadTabColor(stream, null);
                    break;

                #endregion
                #region sheet auxiliary records

                case 0x0866://It can decide some size and position of print areas.
                    this.ReadDrawing0866(stream, this.sheet.InnerPageSetup);
                    break;
                case 0xE5:
                    ReadMergeCellsRecord(stream);
                    break;
                case 0x5D:
                    ReadObj(stream);
                    break;
                case 0x0EC://MsoDrawing
                    // Auto-fit, when options request it, runs here before the first drawing
                    // records are read and never again for this sheet.
                    if (isPageBreackViewNotReaded)
                    {
                        if (this.opts != null)
                        {
                            if (this.opts.AutoFitterOptions != null)
                            {
                                this.sheet.AutoFitRows(opts.AutoFitterOptions);
                            }
                        }
                        isPageBreackViewNotReaded = false;
                    }
                    if ((this.loadFilterOptions & LoadDataFilterOptions.Drawing) != LoadDataFilterOptions.None)
                    {
                        // Drawing reading needs width and height accessors. A missing one is built
                        // (pixel-based widths, or a pixel row-height cache), and an existing one
                        // is installed into the cell store. After MsoDrawingReader finishes, the
                        // cells recover their own accessors.
                        if (ColumnWidthAccessor == null)
                        {
                            this.ColumnWidthAccessor = new Aspose.Cells.CellsSs.ColumnWidthAccessorImmutablePixelBased(cells, 255);
                        }
                        else
                        {
                            this.cells.ColumnWidthAccessor = ColumnWidthAccessor;
                        }
                        if (RowHeightAccessor == null)
                        {
                            cells.Rows.BuildRowHeightCache(Aspose.Cells.CellsSs.RowHeightModelUnitType.Pixel);
                            RowHeightAccessor = cells.Rows.RowHeightAccessor;
                        }
                        else
                        {
                            this.cells.Rows.RowHeightAccessor = RowHeightAccessor;
                        }
                        MsoDrawingReader readerObj = new MsoDrawingReader(this, stream, sheets, sheet, sheet);
                        readerObj.ReadMSODrawingRecords();
                        // Kept on the reader so later processing can use the count of extra combo
                        // boxes found by the drawing reader.
                        CountOfAdditionalCombox = readerObj.CountOfAdditionalCombox;
                        this.cells.RecoverColumnWidthAccessor();
                        this.cells.Rows.RecoverRowHeightAccessor();
                    }
                    else
                    {
                        // Without the Drawing load option, the drawing records are consumed
                        // without building shapes so the loop stays aligned.
                        this.SkipMSODrawingRecords(stream);
                    }
                    break;
                case 0x0FD:
                    if (readString)
                    {
                        ReadLabelSSTRecord(stream);
                    }
                    else
                    {
                        SkipRecord(stream);
                    }
                    break;
                case 0x0041://split window record, used to determine pan attribute. This record is just defined with frozen attribute,which is not default. 
                    // A true result from ReadPaneRecord drops the pane collection from the view.
                    if (ReadPaneRecord(stream, view.InnerPanes))
                    {
                        view._Panes = null;
                    }
                    break;
                case 0x3C://continue record
                    SkipRecord(stream);
                    break;
                case 0x0A:
                    // End of the sheet. The code skips the length field, flushes the last row and
                    // emits any remaining property-only rows. It then runs the pending auto-fit
                    // and finalises the sheet through DoAfterReadCells before leaving the loop.
                    stream.SeekFromCurrent(2);
                    FinishRow();
                    ProcessBlankRows(Int32.MaxValue);
                    if (isPageBreackViewNotReaded)
                    {
                        if (this.opts != null)
                        {
                            if (this.opts.AutoFitterOptions != null)
                            {
                                this.sheet.AutoFitRows(opts.AutoFitterOptions);
                            }
                        }
                        isPageBreackViewNotReaded = false;
                    }
                    DoAfterReadCells(zoom);
                    return;
                case 0x1b0:
                    ReadCondFmt(stream);
                    break;
                case 0x879:
                    ReadCondFmt12(stream);
                    break;
                case 0x87b:
                    ReadCFEx(stream);
                    break;
                case 0x12:
                    //Protection.
                    ReadRecordData(stream, 2);
                    ((SheetProtection)(this.sheet.InitProtection())).AllowEditingContent = this.recordData[0] == 0;
                    break;
                case 0xdd:
                    //Scenario protection.
                    ReadRecordData(stream, 2);
                    ((SheetProtection)(this.sheet.InitProtection())).AllowEditingScenario = this.recordData[0] == 0;
                    break;
                case 0x63:
                    //protect objects
                    ReadRecordData(stream, 2);
                    ((SheetProtection)(this.sheet.InitProtection())).AllowEditingObject = this.recordData[0] == 0;
                    break;
                case 0x013://HIDE PASSWORD
                    ReadRecordData(stream, 0);
                    // The password hash is stored only when the body has at least two bytes; a
                    // shorter body leaves it unset.
                    if (length >= 2)
                    {
                        ((SheetProtection)(this.sheet.InitProtection())).HashPassword = BitConverter.ToUInt16(this.recordData, 0);
                    }
                    break;
                case 0x1ad://QSI, QUERY TABLE SETUP,Query records
                    ReadQSIRecords(stream);
                    break;
                case 0x01B2:
                    {
                        // Data validations come as one header record followed by validationCount
                        // validation records. Those records are consumed even when validations are
                        // not loaded, so the main loop stays aligned.
                        bool readValidations = (this.loadFilterOptions & LoadDataFilterOptions.DataValidation) != LoadDataFilterOptions.None;
                        this.ReadRecordData(stream, 4);
                        if (readValidations)
                        {
                            this.sheet.m_Validations.GetData(this.recordData);
                        }
                        // The count is the 32-bit value at offset 14, used only when the header
                        // body has at least 18 bytes; otherwise no following records are read
                        // here.
                        int validationCount = this.recordData.Length >= 18 ? BitConverter.ToInt32(this.recordData, 14) : 0;
                        for (int i = 0; i < validationCount; i++)
                        {
                            // Each validation record's id is skipped without being checked, so the
                            // header's count alone decides how many records are consumed.
                            stream.SeekFromCurrent(2);
                            if (readValidations)
                            {
                                this.ReadRecordData(stream, 0);

                                DVRecord dvRecord = new DVRecord(sheet);
                                // Validations that CreateValidation cannot build come back as null
                                // and are dropped.
                                Validation validation = dvRecord.CreateValidation(this.recordData, length);
                                if (validation != null)
                                {
                                    this.sheet.m_Validations.AddInner(validation);
                                }
                            }
                            else
                            {
                                this.SkipRecord(stream);
                            }
                        }
                    }
                    break;
                case 0x1ba://Sheet code name
                    ReadSheetCodeNameData(stream);
                    break;
                case 0x867://FEATHEADR
                    ReadRecordData(stream, 13);
                    // Only a header whose byte 12 equals 2 carries protection settings; other
                    // values leave protection unchanged.
                    if (recordData[12] == 0x02)
                    {
                        this.sheet.InitProtection().GetProtectionSetting(recordData);
                    }
                    break;
                case 0x868://FEAT
                    this.ReadErrorCheck(stream);
                    break;
                #endregion
                #region biff8 view records
                //The fifth record after BOF must be WINDOW2 or CHART if there is no other view record.
                case 0x023e:
                    // The returned view replaces the local one for the rest of the loop.
                    view = ReadWindow2Record(stream, view);
                    break;
                case 0x88b:
                    //for filter,format,etc..
                    ReadPlvRecord(stream, view);
                    break;
                #endregion
                case 0x871://FEATHEADR11
                    ReadRecordData(stream, 13);
                    // When byte 12 equals 5, the record describes a table. Its id is the 32-bit
                    // value at offset 23 (0 when the body is shorter than 27 bytes) and raises the
                    // workbook-wide MaxTableId. Any other kind is kept as raw bytes in XmlMapList.
                    if (recordData[12] == 0x05)
                    {
                        int tableId = recordData.Length >= 27 ? BitConverter.ToInt32(recordData, 23) : 0;
                        if (tableId > sheets.MaxTableId)
                        {
                            sheets.MaxTableId = tableId;
                        }
                        ReadListObject(stream);
                    }
                    else
                    {
                        if (sheet.XmlMapList == null)
                        {
                            sheet.XmlMapList = new ArrayList();
                        }
                        // Rebuilds the record as 2 id bytes, 2 length bytes and the body, so the
                        // stored entry is a whole record.
                        byte[] data = new byte[length + 4];
                        Array.Copy(BitConverter.GetBytes(id), 0, data, 0, 2);
                        Array.Copy(BitConverter.GetBytes(length), 0, data, 2, 2);
                        Array.Copy(recordData, 0, data, 4, recordData.Length);
                        sheet.XmlMapList.Add(data);
                    }
                    break;
                case 0x877://LIST12
                    ReadList12(stream);
                    break;
                case 0x872://FEATURE11
                case 0x878://FEATURE12
                    ReadTable(stream);
                    break;
                case 0x875:
                    if ((this.loadFilterOptions & LoadDataFilterOptions.Table) != LoadDataFilterOptions.None)
                    {
                        if (sheet.XmlMapList == null)
                        {
                            sheet.XmlMapList = new ArrayList();
                        }
                        // Stored as a whole raw record only when tables are loaded; otherwise the
                        // record is skipped.
                        this.ReadWholeRecord(stream, (int)id);
                        sheet.XmlMapList.Add(this.recordData);
                    }
                    else
                    {
                        this.SkipRecord(stream);
                    }
                    break;
                case 0x418://Sheet Custom Property.There may be multi records.
                    ReadSheetCustomProperty(stream);
                    break;
                case 0x895://SortData
                    ReadRecordData(stream, 13);
                    DataSorter sorter = null;
                    // Bits 3 to 5 of byte 12 pick the target. 2 selects the auto-filter's sorter,
                    // 0 the sheet's sorter, and other values are ignored. For example, a byte of
                    // 0x10 gives (0x10 >> 3) & 7 = 2, so the auto-filter sorter is used.
                    int srt = ((recordData[12] >> 3) & 0x07);
                    if (srt == 0x02)
                    {
                        sorter = sheet.AutoFilter.Sorter;
                    }
                    else if (srt == 0x00)
                    {
                        sorter = sheet.Sorter;
                    }
                    if (sorter != null)
                        ReadSorter(sorter, stream);
                    break;
                case 0xEF://Phonetic Info Record
                    this.ReadPhoneticInfo(stream);
                    break;
                default:
                    // Unknown ids: at stream end the loop stops; otherwise the length is read into
                    // the shared field and the body is skipped.
                    if (stream.IsEnd)
                        return;
                    length = stream.ReadUShort(tempData);
                    stream.SeekFromCurrent(length);
                    break;
                }
            }



        }

        /// <summary>
        /// Cache key from a formula header: row shifted left 8 bits with the column in the low
        /// byte, which fits the 0 to 255 column range. For example, row 3 and column 2 give 768 | 2
        /// = 770.
        /// </summary>
        protected override object GetFormulaCacheKey(FormulaCell formulaHeader)
        {
            return formulaHeader.CellRow << 8 | formulaHeader.CellColumn;
        }

        /// <summary>
        /// Builds a key from the row bytes at 3 and 4 and the column byte at 5. With the row stored
        /// low byte first, this equals the header key: row 3 and column 2 give bytes 3, 0, 2, and
        /// 768 | 0 | 2 = 770.
        /// </summary>
        protected override object GetFormulaCacheKey(byte[] formulaBody)
        {
            return formulaBody[3] << 8 | (formulaBody[4] << 16) | formulaBody[5];
        }

        /// <summary>
        /// Points a range formula body at a new cell. The row is written as a short at offset 3 and
        /// the column as one byte at offset 5, the same positions the body-based cache key reads.
        /// </summary>
        protected override void UpdateRangeFormulaBody(byte[] binary, int row, int col)
        {
            PalConvertUtil.ToBytes(binary, 3, (short)row);
            binary[5] = (byte)col;
        }

        /// <summary>
        /// Positions the reader on rowIndex. Rows with stored properties in the block use them;
        /// other rows use rowPropsDefault relabelled to that index. Property-only rows passed on
        /// the way are emitted through ProcessBlankRows. It returns false when the row is being
        /// skipped, either because the handler rejected it or InitRow refused it.
        /// </summary>
        internal override bool FindRow(int rowIndex)
        {
            finishBlock = true;
            // Repeated cells in the same row keep the row open and just report whether it is
            // skipped.
            if (curRowIndex == rowIndex)
            {
                return !skipRow;
            }
            FinishRow();
            if (rowCount > 0)
            {
                if (rowIndex > curRowIndex)
                {
                    // Moving forward emits the block rows in between. If none equals the target,
                    // default properties labelled with rowIndex are used.
                    if (!ProcessBlankRows(rowIndex))
                    {
                        curRowIndex = rowIndex;
                        this.rowPropsDefault.RowIndex = rowIndex;
                        this.rowPropsCurrent = rowPropsDefault;
                    }
                }
                else
                {
                    // ProcessBlankRows can leave curRowSn equal to rowCount after walking past the
                    // last block row, so it is pulled back to a valid index.
                    if (curRowSn >= rowCount)
                    {
                        curRowSn = rowCount - 1;
                    }
                    rowPropsCurrent = blockRowsProps[curRowSn];
                    this.curRowIndex = rowPropsCurrent.RowIndex;
                    // Moving backwards scans the block towards its start. For block rows 2, 5 and
                    // 9 positioned on 9 with target 4, it passes 5, reaches 2 (below 4), steps
                    // back to index 1 and uses default properties for row 4.
                    if (rowIndex < curRowIndex)
                    {

                        if (curRowSn > 0)
                        {
                            curRowSn--;
                            while (true)
                            {
                                this.rowPropsCurrent = blockRowsProps[curRowSn];
                                this.curRowIndex = this.rowPropsCurrent.RowIndex;
                                if (this.curRowIndex == rowIndex)
                                    break;
                                if (this.curRowIndex < rowIndex)
                                {
                                    curRowSn++;
                                    this.curRowIndex = rowIndex;
                                    this.rowPropsDefault.RowIndex = rowIndex;
                                    this.rowPropsCurrent = rowPropsDefault;
                                    break;
                                }
                                
                                if (curRowSn == 0)
                                {
                                    this.curRowIndex = rowIndex;
                                    this.rowPropsDefault.RowIndex = rowIndex;
                                    this.rowPropsCurrent = rowPropsDefault;
                                    break;
                                }
                                curRowSn--;
                            }
                        }
                        else
                        {
                            curRowIndex = rowIndex;
                            this.rowPropsDefault.RowIndex = rowIndex;
                            this.rowPropsCurrent = rowPropsDefault;
                        }
                    }
                    else  if (rowIndex > curRowIndex)
                    {
                        // The target lies after the stored row but before the next one, so the
                        // stored row counts as passed and default properties apply.
                        this.curRowSn++;
                        this.curRowIndex = rowIndex;
                        this.rowPropsDefault.RowIndex = rowIndex;
                        this.rowPropsCurrent = this.rowPropsDefault;
                    }
                }
            }
            else
            {
                this.curRowIndex = rowIndex;
                this.rowPropsDefault.RowIndex = rowIndex;
                this.rowPropsCurrent = this.rowPropsDefault;
            }

            // With a handler, its StartRow decides whether the row is read. A rejection marks the
            // row as skipped so later cells in it are ignored.
            if (this.hasHandler && !this.cellsHandler.StartRow(rowIndex))
            {
                this.skipRow = true;
                return false;
            }
            else
                return this.InitRow();
        }
        /// <summary>
        /// Walks the row block from curRowSn towards endRow, initialising and finishing every
        /// stored row before it so rows with only properties still appear. It returns true when
        /// positioned on a block row equal to endRow. It returns false when the block runs out or
        /// the next row lies beyond endRow; curRowSn and rowPropsCurrent then refer to that later
        /// row.
        /// </summary>
        private bool ProcessBlankRows(int endRow)
        {
            if (curRowSn >= rowCount)
                return false;
            rowPropsCurrent = blockRowsProps[curRowSn];
            // The entry equal to curRowIndex has already been handled as the current row, so the
            // walk starts from the next entry.
            if (this.rowPropsCurrent.RowIndex == this.curRowIndex)
            {
                curRowSn++;
                if (curRowSn == rowCount)
                {
                    return false;
                }
                this.rowPropsCurrent = blockRowsProps[curRowSn];
            }
            curRowIndex = this.rowPropsCurrent.RowIndex;

            if (curRowIndex == endRow)
            {
                return true;
            }
            if (curRowIndex > endRow)
            {
                return false;
            }
            while (true)
            {
                // A handler can veto a row, and InitRow may decline it; either way the walk moves
                // on to the next stored row.
                if (!hasHandler || cellsHandler.StartRow(curRowIndex))
                {
                    if (this.InitRow())
                    {
                        this.FinishRow();
                    }
                }
                // Example: block rows 2, 5 and 9 with the current row 2 and endRow 9. Row 5 is
                // emitted, then row 9 matches and true is returned. With Int32.MaxValue as endRow,
                // every remaining row is emitted and false is returned.
                curRowSn++;
                if (curRowSn == rowCount)
                {
                    return false;
                }
                this.rowPropsCurrent = blockRowsProps[curRowSn];
                curRowIndex = rowPropsCurrent.RowIndex;
                if (curRowIndex == endRow)
                {
                    return true;
                }
                if (curRowIndex > endRow)
                {
                    return false;
                }

            }
        }
        /// <summary>
        /// Empties the row block. With rowCount 0, FindRow always uses default properties, and
        /// int.MinValue ensures no real row index equals curRowIndex.
        /// </summary>
        private void FinishBlockRows()
        {
            this.rowCount = 0;
            this.curRowSn = 0;
            this.curRowIndex = int.MinValue;
        }
        /// <summary>
        /// The default reader skips this record; subclasses can override it to read column widths.
        /// </summary>
        internal virtual void ReadColWidth(DataInStream stream)
        {
            this.SkipRecord(stream);
        }
        /// <summary>
        /// Reads a formula cell together with the string, table, array or shared-formula records
        /// that follow it. When formulas are wanted, reading continues even if the row or cell is
        /// skipped. Multi-cell areas defined there still have to be cached for other cells. If only
        /// values are wanted, the cached result is emitted as a plain cell.
        /// </summary>
        internal void ReadFormulaRecord(DataInStream stream)
        {
            ReadRecordData(stream, 6);
            int rowIndex = BitConverter.ToUInt16(recordData, 0);
            if (!this.FindRow(rowIndex) && !this.readFormula)
                return;
            int colIndex = recordData[2];
            // skipRowFlag also covers a cell rejected by FindCell while the row itself is kept.
            // That lets the follow-up records below tell a skipped row from a skipped cell.
            bool skipRowFlag = skipRow;
            if (!skipRow && !FindCell(colIndex))
            {
                if (!this.readFormula)
                {
                    return;
                }
                skipRowFlag = true;
            }
            byte[] formulaBody = null;
            bool isVolatile = false;
            int xfIndex = -1;
            bool process = false;
            RawCellValueType rawType = RawCellValueType.Null;
            object value = null;
            // The formula bytes start at 16 + CellFormulaNotUsed. A record no longer than that has
            // no formula body, no value and no format index.
            if (!skipRowFlag &&
                length - (16 + CellFormulaNotUsed) > 0)
            {
                if (readFormula)
                {
                    formulaBody = new byte[length - (16 + CellFormulaNotUsed)];
                    Array.Copy(recordData, 16 + CellFormulaNotUsed, formulaBody, 0, formulaBody.Length);
                    formulaBody = ConvertFormula(formulaBody);
                    // A converted body whose second byte exceeds 0x80 ends processing of this cell
                    // at once.
                    if (formulaBody[1] > 0x80)
                        return;
                    // Bit 0 of byte 14 marks the formula as volatile.
                    isVolatile = (recordData[14] & 1) != 0;
                }
                xfIndex = BitConverter.ToUInt16(recordData, 4);
                // Format indexes beyond the known range fall back to 15, as in the other cell
                // readers.
                if (xfIndex > maxXf)
                    xfIndex = 15;
                // When bytes 12 and 13 are both 0xFF, byte 6 gives the cached result type. Types 0
                // and 3 only mark the cell for processing, and a following string record supplies
                // the value. Type 1 reads a boolean and type 2 an error code from byte 8. Other
                // types, and all other records, read a double from the 8 bytes at offset 6.
                if (recordData[12] == 0xff && recordData[13] == 0xff)
                {
                    switch (recordData[6])
                    {
                        case 0:
                        case 3:
                            process = readString || readFormula;
                            break;
                        case 1:
                            if (readBool || readFormula)
                            {
                                process = true;
                                rawType = RawCellValueType.Bool;
                                value = recordData[8] == 0 ? Constants.False : Constants.True;
                            }
                            break;
                        case 2:
                            if (readError || readFormula)
                            {
                                process = true;
                                rawType = RawCellValueType.Error;
                                value = PalConvertUtil.ToByte(recordData[8]);
                            }
                            break;
                        default:
                            if (readNumeric || readFormula)
                            {
                                process = true;
                                rawType = RawCellValueType.Double;
                                value = BitConverter.ToDouble(recordData, 6);
                            }
                            break;
                    }
                }
                else
                {
                    if (readNumeric || readFormula)
                    {
                        process = true;
                        rawType = RawCellValueType.Double;
                        value = BitConverter.ToDouble(recordData, 6);
                    }
                }
            }
            FormulaCell excepHeader = null;
            // Consumes follow-up records until one of another kind appears. That id is pushed back
            // for the main loop.
            while (true)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 0x0207:
                        if (this.readString || readFormula)
                        {
                            process = true;
                            rawType = RawCellValueType.String;
                            // A string record supplies the cached result. It replaces any earlier
                            // type and value, including the case where bytes 12 and 13 only set
                            // process.
                            value = this.ReadStringRecord(stream);
                        }
                        else
                        {
                            this.SkipStringRecord(stream);
                        }
                        break;
                    case 0x0236://table
                        if (readFormula)
                        {
                            ReadRecordData(stream, 12);
                            var area = CellArea.CreateCellArea(
                                BitConverter.ToUInt16(recordData, 0),
                                recordData[4],
                                BitConverter.ToUInt16(recordData, 2),
                                recordData[5]
                                );
                            // If the whole row is skipped, a single-row area lies entirely in it
                            // and is ignored. If only this cell is skipped, a single-cell area is
                            // ignored. Multi-cell areas are kept for the cells they cover.
                            if (skipRow)
                            {
                                if (area.IsSingleRow)
                                {
                                    continue;
                                }
                            }
                            else if (skipRowFlag && area.IsSingle)
                            {
                                continue;
                            }
                            var table = new FormulaCellTable(rowIndex, colIndex, area);
                            // The option byte decides the input layout. Two-input tables need 16
                            // bytes and are ignored when the body is shorter; one-input tables
                            // read a single input cell.
                            table.TableOption = recordData[6];
                            if (table.TwoInput)
                            {
                                if (recordData.Length < 16)
                                {
                                    continue;
                                }
                                table.RowOfRow = BitConverter.ToUInt16(recordData, 8);
                                table.ColumnOfRow = BitConverter.ToUInt16(recordData, 10);
                                table.RowOfColumn = BitConverter.ToUInt16(recordData, 12);
                                table.ColumnOfColumn = BitConverter.ToUInt16(recordData, 14);
                            }
                            else if (table.IsColumnInputed)
                            {
                                table.RowOfColumn = BitConverter.ToUInt16(recordData, 8);
                                table.ColumnOfColumn = BitConverter.ToUInt16(recordData, 10);
                            }
                            else
                            {
                                table.RowOfRow = BitConverter.ToUInt16(recordData, 8);
                                table.ColumnOfRow = BitConverter.ToUInt16(recordData, 10);
                            }
                            // With a handler, multi-cell table headers are cached as clones so
                            // other cells of the table can find them.
                            if (hasHandler && !area.IsSingle)
                            {
                                CacheFormulaHeader(CloneFormulaHeaderForHandler(table));
                            }
                            excepHeader = table;
                        }
                        else
                        {
                            SkipRecord(stream);
                        }
                        break;
                    case 0x221://2145 Array
                        if (readFormula)
                        {
                            ReadRecordData(stream, 6);
                            var area = CellArea.CreateCellArea(
                                BitConverter.ToUInt16(recordData, 0),
                                recordData[4],
                                BitConverter.ToUInt16(recordData, 2),
                                recordData[5]
                                );
                            if (skipRow)
                            {
                                if (area.IsSingleRow)
                                {
                                    continue;
                                }
                            }
                            else if (skipRowFlag && area.IsSingle)
                            {
                                continue;
                            }
                            // The array formula body starts at 8 + CellFormulaNotUsed and is
                            // converted like the cell's own formula.
                            byte[] data = new byte[length - (8 + CellFormulaNotUsed)];
                            Array.Copy(recordData, 8 + CellFormulaNotUsed, data, 0, data.Length);
                            data = ConvertFormula(data);

                            excepHeader = new FormulaCellExp(
                                rowIndex,
                                colIndex,
                                area,
                                data);
                            excepHeader.IsInArrayFormula = true;
                            if (!area.IsSingle)
                            {
                                // Multi-cell array headers are always cached, cloned when a
                                // handler is present. Single-cell arrays are only attached to this
                                // cell.
                                CacheFormulaHeader(hasHandler ? CloneFormulaHeaderForHandler((FormulaCellExp)excepHeader) : excepHeader);
                            }
                        }
                        else
                        {
                            SkipRecord(stream);
                        }
                        break;
                    case 0x04BC://1212 optimized share formula, single share with array index.
                        if (readFormula)
                        {
                            ReadRecordData(stream, 6);
                            var area = CellArea.CreateCellArea(
                                BitConverter.ToUInt16(recordData, 0),
                                recordData[4],
                                BitConverter.ToUInt16(recordData, 2),
                                recordData[5]
                                );
                            if (skipRow && area.IsSingleRow)
                            {
                                continue;
                            }
                            else if (skipRowFlag && area.IsSingle)
                            {
                                continue;
                            }
                            else
                            {
                                // The shared formula body starts at offset 8.
                                byte[] data = new byte[length - 8];
                                Array.Copy(recordData, 8, data, 0, data.Length);
                                data = ConvertFormula(data);

                                excepHeader = new FormulaCellExp(
                                    rowIndex,
                                    colIndex,
                                    area,
                                    data);
                                // Unlike arrays, shared-formula headers are cached only when a
                                // handler is present.
                                if (hasHandler && !area.IsSingle)
                                {
                                    CacheFormulaHeader(CloneFormulaHeaderForHandler((FormulaCellExp)excepHeader));
                                }
                            }
                        }
                        else
                        {
                            SkipRecord(stream);
                        }
                        break;
                    default:
                        stream.SeekFromCurrent(-2);
                        goto ext;
                }

            }
            // Nothing is emitted for a skipped row or cell, even though follow-up records were
            // consumed.
            ext:
            if (skipRowFlag || skipRow)
            {
                return;
            }
            if (!this.readFormula)
            {
                // Without formula reading, the cached result is stored as a plain value. xfIndex
                // is still −1 when no formula body was present, and such cells are dropped.
                if (process && xfIndex >= 0)
                {
                    if (rawType == RawCellValueType.String)
                    {
                        this.ProcessStringCell(xfIndex, (string)value);
                    }
                    else
                    {
                        this.ProcessCell(xfIndex, rawType, value);
                    }
                }
                return;
            }
            // No body means nothing to attach a formula to, so the cell is dropped.
            if(formulaBody == null)
            {
                return;
            }
            if (excepHeader != null)
            {
                // A table, array or shared header read above takes this cell's formula, volatility
                // and cached value and is processed in place of a plain formula cell.
                excepHeader.IsVolatile = isVolatile;
                excepHeader.BinaryFormula = formulaBody;
                excepHeader.RawType = rawType;
                excepHeader.Value = value;
                ProcessFormulaCell(xfIndex, excepHeader);
                return;
            }
            excepHeader = new FormulaCell(rowIndex, colIndex);
            excepHeader.IsVolatile = isVolatile;
            excepHeader.BinaryFormula = formulaBody;
            excepHeader.RawType = rawType;
            excepHeader.Value = value;
            // Only a body with first byte 0x05 and second byte 0 qualifies. Its third byte must be
            // 1, or 2 when a handler is present. A true result from ProcessRangeFormulaBody means
            // the cell was fully handled.
            if (formulaBody[0] == 0x05 && formulaBody[1] == 0 && (formulaBody[2] == 1 || (hasHandler && formulaBody[2] == 2))) //part of range.
            {
                if (ProcessRangeFormulaBody(xfIndex, excepHeader))
                {
                    return;
                }
            }
            ProcessFormulaCell(xfIndex, excepHeader);

        }
        /// <summary>
        /// Reads a boolean or error cell. Byte 7 chooses the kind (0 for boolean), and byte 6 holds
        /// the value or error code. Each kind is dropped when its read flag is off.
        /// </summary>
        private void ReadBoolErrRecord(DataInStream stream)
        {
            this.ReadRecordData(stream, 7);
            int rowIndex = BitConverter.ToUInt16(this.recordData, 0);
            if (!this.FindRow(rowIndex))
                return;

            int colIndex = recordData[2];
            if (!this.FindCell(colIndex))
                return;
            int xfIndex = BitConverter.ToUInt16(this.recordData, 4);
            if (recordData[7] == 0)
            {
                if (!this.readBool)
                {
                    return;
                }
                this.ProcessCell(xfIndex > maxXf ? 15 : xfIndex, RawCellValueType.Bool, recordData[6] != 0 ? Constants.True : Constants.False);
            }
            else
            {
                if (!readError)
                {
                    return;
                }
                this.ProcessCell(xfIndex > maxXf ? 15 : xfIndex, RawCellValueType.Error, PalConvertUtil.ToByte(recordData[6]));
            }

        }
        /// <summary>
        /// Reads a single blank cell with its format index, which falls back to 15 when out of
        /// range, and stores it through ProcessCell.
        /// </summary>
        private void ReadBlankRecord(DataInStream stream)
        {
            this.ReadRecordData(stream, 6);
            int rowIndex = BitConverter.ToUInt16(recordData, 0);
            if (!this.FindRow(rowIndex))
                return;

            int colIndex = recordData[2];
            if (!this.FindCell(colIndex))
                return;

            int xfIndex = BitConverter.ToUInt16(this.recordData, 4);
            this.ReadBlankCell(xfIndex > maxXf ? 15 : xfIndex);
            this.ProcessCell();
        }
        /// <summary>
        /// Reads a run of blank cells in one row. The row is at offset 0 and the first column at
        /// offset 2. Format indexes follow from offset 4, and the final two bytes are excluded from
        /// the loop. A 10-byte body therefore gives two cells.
        /// </summary>
        private void ReadMulBlankRecord(DataInStream stream, ushort[] colXFs)
        {
            this.ReadRecordData(stream, 2);
            int rowIndex = BitConverter.ToUInt16(recordData, 0);
            if (!this.FindRow(rowIndex))
                return;

            int firstColumn = this.recordData[2];

            // −1 marks a row without an explicit format; each blank is then compared with its
            // column's default format instead.
            int rowXFIndex = rowPropsCurrent.IsRowExplicit ? rowPropsCurrent.XfIndex : -1;
            bool b;

            for (int i = 4; i < this.recordData.Length - 2; i += 2)
            {
                // Columns rejected by FindCell, or at 256 and above (beyond colXFs), are skipped,
                // but the column still advances so later indexes stay in step.
                if (!this.FindCell(firstColumn))
                {
                    firstColumn++;
                    continue;
                }

                if (firstColumn >= 256)
                {
                    firstColumn++;
                    continue;
                }
                int xfIndex = BitConverter.ToUInt16(this.recordData, i);
                if (xfIndex > maxXf)
                    xfIndex = 15;
                if (rowXFIndex < 0)
                {
                    b = xfIndex == colXFs[firstColumn];
                }
                else
                {
                    b = rowXFIndex == xfIndex;
                }
                // With a handler, every blank is passed on. Otherwise a blank whose format equals
                // the row or column default is removed right after being read, since it adds
                // nothing.
                this.ReadBlankCell(xfIndex);
                if (hasHandler)
                {
                    HandlerProcessCell();
                }
                else if (b)
                {
                    this.RemoveCurrentCell();
                }
                firstColumn++;
            }
            // Reports the last column reached so the cell store can close the run.
            if (!hasHandler)
            {
                this.OnLastCell(firstColumn - 1);
            }
        }

        /// <summary>
        /// Reads a text cell. The 16-bit-length string starts at offset 6, read through the TOffset
        /// cursor. A null result is stored as an empty string, and the format index falls back to
        /// 15 when out of range.
        /// </summary>
        private void ReadLabelRecord(DataInStream stream)
        {

            this.ReadRecordData(stream, 6);
            int rowIndex = BitConverter.ToUInt16(recordData, 0);
            if (!this.FindRow(rowIndex))
                return;

            int colIndex = recordData[2];
            if (!this.FindCell(colIndex))
                return;

            int xfIndex = BitConverter.ToUInt16(recordData, 4);
            TOffset[0] = 6;
            string str = this.Read16BitString(recordData, TOffset);
            if (str == null)
            {
                str = "";
            }
            this.ProcessStringCell(xfIndex > maxXf ? 15 : xfIndex, str);

        }

        #endregion
    }
}
