/*
 * Picks the writer for each save format and implements two of them: CellsRender for page and image
 * output, and MarkdownWriter for Markdown tables. CreateWriter maps a SaveFormat to an
 * ICellsWriter. CellsRender records the workbook's access-cache options and caches cell display
 * and conditional formatting before rendering, then uses the recorded options again when it is
 * closed or disposed. MarkdownWriter emits each chosen sheet as a "# name" heading followed by a
 * pipe-delimited table, filling gaps with blank cells or blank rows and placing shapes and
 * embedded images as image links. MarkdownProcessor is an overridable element hook, and
 * NumbersFormat holds a number and a custom string.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Xml;
using Aspose.Cells.HTML;
using Aspose.Cells.Tables;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Charts;

using System.IO;
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing;
using Aspose.Cells.Collections;
using Aspose.Cells.Rendering;
using Aspose.Cells.Xml;
using Aspose.Cells.Format;
using Aspose.Cells.Markdown;


namespace Aspose.Cells
{
    /// <summary>
    /// Provides methods to render the object to images or to print it.
    /// </summary>
    internal class CellsRender : ICellsWriter
    {
        /// <summary>
        /// Holds the cache options in effect before Save changed them. Each Save branch sets it,
        /// and Close and Dispose pass its bitwise complement to ClearCacheByWorkbook. If Save
        /// matched no branch, it keeps its default value.
        /// </summary>
        private AccessCacheOptions _origCacheOptions;
        /// <summary>
        /// Dispatch depends only on saveOptions.SaveFormat. The formatType argument reaches only
        /// OoxmlWriter, and any format not listed falls through to XlsWorkbookWriter.
        /// </summary>
        internal static ICellsWriter CreateWriter(Workbook workbook, FileFormatType formatType, SaveOptions saveOptions)
        {
            SaveFormat sf = saveOptions.SaveFormat;
            switch (sf)
            {
                case SaveFormat.Dbf: return new Aspose.Cells.Dbf.DbfWriter(workbook, saveOptions);
                case SaveFormat.Dif: return new Aspose.Cells.Dif.DifWriter(workbook);
                case SaveFormat.Csv:
                case SaveFormat.Tsv: return new Aspose.Cells.CSV.ExcelTextWriter(workbook, saveOptions);
                case SaveFormat.Xlsx:
                case SaveFormat.Xlsm:
                case SaveFormat.Xltx:
                case SaveFormat.Xltm:
                case SaveFormat.Xlam: return new Aspose.Cells.OpenXML.OoxmlWriter(workbook, formatType, saveOptions);
                case SaveFormat.Pdf:
                case SaveFormat.Xps:
                case SaveFormat.Tiff:
				case SaveFormat.Svg:
                case SaveFormat.Emf:
                case SaveFormat.Jpg:
                case SaveFormat.Png:
                case SaveFormat.Bmp:
                case SaveFormat.Gif:
                case SaveFormat.Pcl:
                    // Every format routed here has a matching branch in Save below, so a
                    // CellsRender is never built for a format it cannot write.
                    return new CellsRender(workbook, saveOptions);
                case SaveFormat.Json: return new Aspose.Cells.Json.JsonFileWriter(workbook, saveOptions);
                case SaveFormat.Xml: return new Aspose.Cells.Json.ExpXml(workbook, saveOptions);
                case SaveFormat.SqlScript: return new Aspose.Cells.Sql.ExpSql(workbook, saveOptions);
                case SaveFormat.Ods:
                case SaveFormat.Ots:
                case SaveFormat.Sxc: return new Aspose.Cells.Ods.ODSWorkbookWriter(workbook, saveOptions);
                case SaveFormat.Fods: return new Aspose.Cells.Ods.FlatODSWriter(workbook, saveOptions);
                case SaveFormat.SpreadsheetML: return new Aspose.Cells.SSML.SSMLExporter(workbook, saveOptions);
                case SaveFormat.Html:
                case SaveFormat.XHtml:
                    return new Aspose.Cells.HTML.HTMLExport(workbook, saveOptions);
                case SaveFormat.MHtml:
                    return new Aspose.Cells.HTML.MhtmlExporter(workbook, saveOptions);
                case SaveFormat.Xlsb:
                    // The Xlsb writer is told up front whether the workbook carries macros, taken
                    // from workbook.HasMacro.
                    return new Aspose.Cells.OpenXLSB.XlsbWriter(workbook, workbook.HasMacro, saveOptions);
                case SaveFormat.Markdown:
                    return new MarkdownWriter(workbook, saveOptions);
                case SaveFormat.Pptx:
                    return new Aspose.Cells.Slides.Pptx.ExpPptx(workbook, saveOptions);
                case SaveFormat.Docx:
                    return new Aspose.Cells.Words.Docx.ExpDocx(workbook, saveOptions);
                case SaveFormat.Epub:
                    return new Aspose.Cells.EPUB.EpubWriter(workbook, saveOptions);
                case SaveFormat.Azw3:
                    return new Aspose.Cells.Kindle.Azw3Writer(workbook, saveOptions);
                case SaveFormat.Numbers:
                    return new Aspose.Cells.Numbers13.ExpNumbers13(workbook, saveOptions);
                default: return new Aspose.Cells.Xls.XlsWorkbookWriter(workbook, saveOptions);
            }
        }

        /// <summary>
        /// Set by the constructor. Close and Dispose set both references to null, so the instance
        /// can't be saved again afterwards.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook _workbook;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        SaveOptions saveOptions;

        internal CellsRender(Workbook workbook, SaveOptions options)
        {
            _workbook = workbook;
            this.saveOptions = options;
        }

        /// <summary>
        /// Close does the same work. The null check makes a second call do nothing, so the cache is
        /// cleared only once even when Close is followed by Dispose.
        /// </summary>
        public void Dispose()
        {
            if (_workbook!=null)
            {
                _workbook.AccessCache.ClearCacheByWorkbook(~_origCacheOptions, true);
                _workbook = null;
            }
            saveOptions = null;
        }

        public void Close()
        {
            if (_workbook != null)
            {
                _workbook.AccessCache.ClearCacheByWorkbook(~_origCacheOptions, true);
                _workbook = null;
            }
            saveOptions = null;
        }

        /// <summary>
        /// Each branch first stores the current cache options and then asks the workbook cache for
        /// cell-display and conditional-formatting data for the Saving process, before any renderer
        /// is built. A format outside this switch writes nothing to the stream.
        /// </summary>
        public void Save(System.IO.Stream stream)
        {
            switch (saveOptions.SaveFormat)
            {
                case SaveFormat.Pcl:
                    {
                        _origCacheOptions = _workbook.AccessCache.CurrentCacheOptions;
                        _workbook.AccessCache.CacheByWorkbook(AccessCacheUtil.BuildCacheOptions(
                            AccessCacheType.CellDisplay | AccessCacheType.ConditionalFormatting), CellsProcessType.Saving);
                        // Pcl, Pdf and Xps go through VisualRender with the unconverted
                        // saveOptions. The three branches differ only in the SaveToXxx call.
                        Aspose.Cells.PdfFD.VisualRender visualRender = new Aspose.Cells.PdfFD.VisualRender(_workbook);
                        visualRender.SaveToPcl(stream, saveOptions);
                    }
                    break;
                case SaveFormat.Pdf:
                    {
                        _origCacheOptions = _workbook.AccessCache.CurrentCacheOptions;
                        _workbook.AccessCache.CacheByWorkbook(AccessCacheUtil.BuildCacheOptions(
                            AccessCacheType.CellDisplay | AccessCacheType.ConditionalFormatting), CellsProcessType.Saving);
                        Aspose.Cells.PdfFD.VisualRender visualRender = new Aspose.Cells.PdfFD.VisualRender(_workbook);
                        visualRender.SaveToPdf(stream, saveOptions);
                    }
                    break;
                case SaveFormat.Xps:
                    {
                        _origCacheOptions = _workbook.AccessCache.CurrentCacheOptions;
                        _workbook.AccessCache.CacheByWorkbook(AccessCacheUtil.BuildCacheOptions(
                            AccessCacheType.CellDisplay | AccessCacheType.ConditionalFormatting), CellsProcessType.Saving);
                        Aspose.Cells.PdfFD.VisualRender visualRender = new Aspose.Cells.PdfFD.VisualRender(_workbook);
                        visualRender.SaveToXps(stream, saveOptions);
                    }
                    break;
                case SaveFormat.Tiff:
                    {
                        _origCacheOptions = _workbook.AccessCache.CurrentCacheOptions;
                        _workbook.AccessCache.CacheByWorkbook(AccessCacheUtil.BuildCacheOptions(
                            AccessCacheType.CellDisplay | AccessCacheType.ConditionalFormatting), CellsProcessType.Saving);
                        // Tiff converts the options to ImageSaveOptions and calls ToImage without
                        // a page index, so the whole workbook is written to the one stream. The
                        // single-image formats below write page by page instead.
                        ImageSaveOptions imgOptions = ImageSaveOptions.Convert(saveOptions);

                        Aspose.Cells.Rendering.WorkbookRender wr = new Aspose.Cells.Rendering.WorkbookRender(_workbook, imgOptions.ImageOrPrintOptions);
                        wr.ToImage(stream);
                    }
                    break;
				case SaveFormat.Svg:
				case SaveFormat.Emf:
                case SaveFormat.Jpg:
                case SaveFormat.Png:
                case SaveFormat.Bmp:
                case SaveFormat.Gif:
                    {
                        _origCacheOptions = _workbook.AccessCache.CurrentCacheOptions;
                        _workbook.AccessCache.CacheByWorkbook(AccessCacheUtil.BuildCacheOptions(
                            AccessCacheType.CellDisplay | AccessCacheType.ConditionalFormatting), CellsProcessType.Saving);
                        ImageSaveOptions imgOptions = ImageSaveOptions.Convert(saveOptions);
                        WorkbookRender wr = new Aspose.Cells.Rendering.WorkbookRender(_workbook, imgOptions.ImageOrPrintOptions);
                        // The first page goes to the caller's stream. With zero pages the stream
                        // is left untouched and the loop below does not run.
                        int pageCount = wr.PageCount;
                        if (pageCount > 0)
                        {
                            wr.ToImage(0, stream);
                        }

                        // Pages after the first are written only when a StreamProvider is
                        // supplied. Without one, just page 0 is produced.
                        if (imgOptions.StreamProvider != null)
                        {
                            string fileExt = FileFormatUtil.SaveFormatToExtension(saveOptions.SaveFormat);
                            // Builds the prefix for page files. With no save file name the
                            // workbook's FilePath is used as is; otherwise it is the save file's
                            // directory plus "/". For example, save name "C:\out\b.png" gives
                            // "C:\out/", and page 1 of a Png save becomes "C:\out/" + "1" + the
                            // Png extension.
                            string fileName = string.IsNullOrEmpty(saveOptions._SaveFileName) ? _workbook.FilePath : Path.GetDirectoryName(saveOptions._SaveFileName) + "/";
                            // Starts at 1 because page 0 was already written to the main stream.
                            // Each page file is named by its page index.
                            for (int i = 1; i < pageCount; i++)
                            {
                                string tempFile = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(i) + fileExt;

                                StreamProviderOptions spo = new StreamProviderOptions();

                                // With a null prefix, the default path is only the index plus the
                                // extension.
                                spo.defaultPath = null == fileName ? tempFile : fileName + tempFile;

                                imgOptions.StreamProvider.InitStream(spo);
                                Stream resultStream = spo.stream;
                                // The provider may leave the stream null. That page is then
                                // skipped, and CloseStream is called only after a page was
                                // actually written.
                                if (resultStream != null)
                                {
                                    wr.ToImage(i, resultStream);
                                    spo.CloseStream();
                                }
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Writes sheets as Markdown tables. The constructor resolves the options and output paths,
    /// Save walks the chosen sheets, and WriteData turns one sheet's cells into table rows.
    /// </summary>
    internal class MarkdownWriter : ICellsWriter
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Workbook _workbook;
        internal MarkdownSaveOptions _saveOptions;
        /// <summary>
        /// Receives streams for embedded images. It is the caller's provider when given, otherwise
        /// a StreamProviderExportMarkdown built from the save file name.
        /// </summary>
        internal IStreamProvider _expProvider;
        /// <summary>
        /// splitter opens each table row and closes each written cell. splitterNull is the full
        /// text of an empty cell including its closing bar, so n blank cells add n copies of " |".
        /// </summary>
        private const string splitter = "|";
        private const string splitterNull = " |";
        internal string _attachFilesDirName = null;
        internal string _mainFileDirPath = null;
        /// <summary>
        /// Stays true until Init sees a save file name. GetCustomPath uses it to decide whether
        /// relative image paths get the main directory in front.
        /// </summary>
        internal bool IsExpToStream = true;
        /// <summary>
        /// Init runs inside the constructor, so the provider and directory paths are ready before
        /// Save is called.
        /// </summary>
        internal MarkdownWriter(Workbook workbook, SaveOptions options)
        {
            _workbook = workbook;
            _saveOptions = MarkdownSaveOptions.Convert(this._workbook.Settings, options);
            this.Init();
        }

        /// <summary>
        /// With a save file name, the directory used for attached files is the file's directory
        /// plus a separator. For example, "out.md" has no directory, so the application base
        /// directory is used instead. Without a file name the paths stay null and IsExpToStream
        /// stays true.
        /// </summary>
        public void Init()
        {
            string fileName = _saveOptions._SaveFileName;
            _expProvider = _saveOptions.StreamProvider;
            if (_expProvider == null)
            {
                _expProvider = new StreamProviderExportMarkdown(fileName);
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                string mainfile = Path.GetFileNameWithoutExtension(fileName);
                string dir = Path.GetDirectoryName(fileName);
                if (string.IsNullOrEmpty(dir))
                {
                    dir = AppDomain.CurrentDomain.BaseDirectory;
                }
                _mainFileDirPath = dir + Path.DirectorySeparatorChar;
                IsExpToStream = false;
            }
        }

        /// <summary>
        /// Chooses the sheets, wraps the caller's stream in a StreamWriter (default or configured
        /// encoding), and writes each sheet in order. The writer is only flushed at the end, not
        /// disposed, so the caller's stream stays open.
        /// </summary>
        public void Save(Stream stream)
        {
            WorksheetCollection worksheets = _workbook.Worksheets;
            IntArrayList outputSheets = null;
            bool forEva = false;
            // When EvaHandler.IsEvaluation reports true, only the sheet at index 0 is written and
            // SheetSet is ignored.
            if (EvaHandler.IsEvaluation(_workbook, 8, FileFormatType.Markdown))
            {
                outputSheets = new IntArrayList();
                outputSheets.Add(0);
                forEva = true;
            }
            else
                outputSheets = _saveOptions.SheetSet.GetOutputSheets(worksheets);

            ICellsDataWrapper dataWrapper;
            LightCellsExpData expData = null;
            Aspose.Cells.Converter.GlobalExpData cleanUpExpData = null;

            StreamWriter mStream = _saveOptions.IsDefaultEncoding ?
                new StreamWriter(stream) : new StreamWriter(stream, _saveOptions.Encoding);

            for (int i = 0; i < outputSheets.Count; i++)
            {
                int idx = outputSheets[i];
                {
                    Cells cells = worksheets[idx].Cells;
                    // In light-cells mode the provider's StartSheet gets the position i in the
                    // output list, not the sheet index, and returning false skips the sheet. The
                    // shared export data is built once, for the first accepted sheet. At that
                    // point the worksheets' style and string pools are replaced, and the
                    // DisplayStyle strategy gets the gathering style pool.
                    if (_saveOptions.InnerLightCellsDataProvider != null && _workbook.AccessCache.ProcessAllowed)
                    {
                        if (!this._saveOptions.InnerLightCellsDataProvider.StartSheet(i))
                            continue;
                        if (expData == null)
                        {
                            cleanUpExpData = new Aspose.Cells.Converter.GlobalExpData(_workbook, SaveFormat.Csv);
                            expData = new LightCellsExpData(cleanUpExpData, _saveOptions.InnerLightCellsDataProvider);

                            if (_saveOptions.FormatStrategy == CellValueFormatStrategy.DisplayStyle)
                                worksheets.StylePool = new StylePoolGather(expData);
                            else
                                worksheets.StylePool = new StylePoolNoGather(cleanUpExpData);
                            worksheets.SetStringPool(new StringPoolGather(expData));
                        }
                        dataWrapper = expData.GetDataWrapper(cells.sheet);
                    }
                    else
                        dataWrapper = new CellsDataWrapperSheet(cells.sheet);

                    // The sheet's cache options are saved so that the finally block can close the
                    // sheet cache with their complement whether or not writing succeeds.
                    AccessCacheOptions oldOptions = cells.sheet.AccessCache.CacheOptions;
                    bool sheetDone = false;

                    try
                    {
                        // A character-based column width accessor is installed only when column
                        // widths are not already read-only. The 16383 argument is passed as given.
                        if (!cells.sheet.AccessCache.IsReadOnly(AccessModelType.ColumnWidth))
                        {
                            cells.ColumnWidthAccessor = new ColumnWidthAccessorImmutableCharBased(cells, 16383);
                            cells.sheet.AccessCache.CacheForAccess(AccessCacheUtil.BuildCacheOptions(
                                AccessCacheType.None, AccessModelType.ColumnWidth));
                        }
                        cells.sheet.StartAccessCache(AccessCacheUtil.BuildCacheOptions(
                            AccessCacheType.CellDisplay, AccessModelType.ColumnStyle));

                        // Sheets after the first get a blank line before their heading, so each
                        // table is separated from the one above it.
                        if (outputSheets.Count > 0)
                        {
                            if (i != 0)
                                mStream.WriteLine();
                            mStream.WriteLine("# " + cells.sheet.Name);
                            mStream.WriteLine();
                        }

                        cells.Sheets.PrepareSave(_saveOptions);
                        WriteData(mStream, cells, dataWrapper);
                        // sheetDone makes the finally block clean up the shared export data only
                        // when this sheet failed. On success, cleanup happens once after the loop.
                        sheetDone = true;
                    }
                    finally
                    {
                        cells.sheet.CloseAccessCache(~oldOptions);
                        if (!sheetDone && cleanUpExpData != null)
                        {
                            cleanUpExpData.CleanUp();
                        }
                    }
                }
            }
            // Runs once after all sheets so the shared export data stays alive across sheets in
            // light-cells mode.
            if (cleanUpExpData != null)
            {
                cleanUpExpData.CleanUp();
            }
            
            mStream.Flush();
        }

        public void Dispose()
        {
           _workbook = null;
            _saveOptions = null;
        }

        public void Close()
        {
            _workbook = null;
            _saveOptions = null;
        }

        /// <summary>
        /// Writes one sheet's table. It fixes the row and column bounds, writes the header lines
        /// chosen by the options, and then reads rows from the wrapper. Row gaps are filled with
        /// blank or shape rows and column gaps with blank cells. Each value is formatted, escaped
        /// and written, then the block pads trailing rows and appends any watermark. Bounds are
        /// exclusive, so a sheet whose last data cell is C5 gives endRow 5 and endCol 3.
        /// </summary>
        private void WriteData(StreamWriter mStream, Cells cells, ICellsDataWrapper dataWrapper)
        {
            CellValueFormatStrategy strategy = _saveOptions.FormatStrategy;
            // Any strategy other than None formats values through their cell styles. None writes
            // the raw value's ToString.
            bool keepCellStyle = strategy != CellValueFormatStrategy.None;
            WorkbookSettings settings = cells.sheet.InnerWorkbook.Settings;
            FormatRelInfo fri = settings.FormatRelInfo;
            FormatOptions defFormatOption = fri.DefaultFormatOptions;
            bool suppress = !cells.sheet.DisplayZeros;
            bool isShowFormula = cells.sheet.ShowFormulas;
            bool isContainDelimiter = splitter.Length == 0;

            int startRow = 0, startCol = 0, endRow, endCol;
            endRow = cells.MaxDataRow + 1;
            endCol = cells.MaxDataColumn + 1;
            string lineSpliter = _saveOptions.LineSeparator;

            // Processing print area
            Range[] printRanges = cells.sheet.InnerPageSetup.GetPrintRanges(false);
            // Only the first print range is used. For example, FirstRow 2 and RowCount 5 give
            // endRow 7; FirstColumn 1 and ColumnCount 3 give endCol 4.
            if (printRanges != null)
            {
                Range printRange = printRanges[0];
                startRow = printRange.FirstRow;
                startCol = printRange.FirstColumn;
                endRow = startRow + printRange.RowCount;
                endCol = startCol + printRange.ColumnCount;
            }

            // Shapes below the data extend the table so they get rows. A shape anchored at row 20
            // with endRow 10 raises endRow to 21. Comment shapes use the row of the comment they
            // belong to, and grouped shapes are skipped. Columns are not extended.
            if (cells.sheet.HasShapes)
            {
                for (int j = 0; j < cells.sheet.Shapes.Count; j++)
                {
                    Shape shape = cells.sheet.Shapes[j];
                    if (shape.IsInGroup) continue;
                    int shapeRowIndex = 0;
                    switch (shape.MsoDrawingType)
                    {
                        case MsoDrawingType.Comment: shapeRowIndex = ((CommentShape)shape).Embedded.Row + 1; break;
                        default: shapeRowIndex = shape.UpperLeftRow + 1; break;
                    }
                    if (shapeRowIndex > endRow) endRow = shapeRowIndex;
                }
            }

            int ridx;
            int ro = 0;
            // Built once for reuse. For 3 columns it is "|" + " |" three times ("| | | |") plus
            // the line separator.
            string tableEmptyRow = GetEmptyLine(splitter, splitterNull, endCol - startCol);
            bool showFilter = false;
            // ColumnHeader and Empty both emit an empty header row followed by the "---" separator
            // line. FirstRow delays the separator until one row has been written, so that row
            // becomes the header. Any other value writes no header lines.
            switch(_saveOptions._tableHeaderType)
            {
                case MarkdownTableHeaderType.ColumnHeader:
                     string colHead = GetColumnHeaderLine(splitter, endCol - startCol);
                    mStream.Write(tableEmptyRow);
                    mStream.Write(GetHeaderSepLine(splitter, endCol - startCol));
                    break;
                case MarkdownTableHeaderType.Empty:
                    mStream.Write(tableEmptyRow);
                    mStream.Write(GetHeaderSepLine(splitter, endCol - startCol));
                    break;
                case MarkdownTableHeaderType.FirstRow:
                    showFilter = true;
                    break;
                default:
                    break;
            }
            Style defaultStyle = cells.Sheets.DefaultStyle;
            IStylePool stylePool = cells.Sheets.StylePool;

            Style cachedStyle = null;
            bool useCachedStyle = false;

            RowProperties rp = new RowProperties();
            MarkdownHelperSheet mhs = new MarkdownHelperSheet( this, cells.sheet);
            while (true)
            {
                AbstractRow row = dataWrapper.NextRow();
                if (row == null)
                    break;
                if (keepCellStyle)
                {
                    // With styles, the row properties give the row index and any row-level style.
                    // An explicit row with XfIndex above 15 has its style cached, and that style
                    // is used below for its cells whose own XfIndex is under 15.
                    RowProperties rowProps = row.ToRowProperties(rp, 11);
                    ridx = rowProps.RowIndex;
                    if (rowProps.IsRowExplicit && rowProps.XfIndex > 15)
                    {
                        cachedStyle = stylePool.GetRefStyle(rowProps.XfIndex);
                        useCachedStyle = true;
                    }
                    else
                    {
                        useCachedStyle = false;
                    }
                }
                else
                    ridx = row.RowIndex;
                // The index is capped at endRow so the gap fill stops at the table's end, and the
                // check further down then ends the loop. For example, ro 3 and ridx 6 write filler
                // rows 3, 4 and 5 and leave ro at 6.
                if (ridx >= endRow)
                    ridx = endRow;
                if (ro < ridx)
                {
                    while (true)
                    {
                        MarkdownHelperRow mr2 = mhs.GetHelperRow(ro);
                        // A missing row becomes a line of its shapes when it has any, otherwise an
                        // empty table row.
                        if (!WriteShapesOfBlankRow(mStream, mr2, endCol))
                            mStream.Write(tableEmptyRow);
                        ro++;
                        if (ro == ridx)
                            break;
                    }
                }
                if (ridx >= endRow)
                    break;

                MarkdownHelperRow mhr = mhs.GetHelperRow(ridx);
                //Write the head seperator line when it first row.
                if (showFilter && ridx != startRow)
                {
                    MarkdownHelperRow mr2 = mhs.GetHelperRow(ro);
                    if (!WriteShapesOfBlankRow(mStream, mr2, endCol))
                        mStream.Write(tableEmptyRow);
                    mStream.Write(GetHeaderSepLine(splitter, endCol - startCol));
                    showFilter = false;
                }
                // ro moves past the current row, so the fill loops never write this index again.
                ro++;
                int co = startCol;
                mStream.Write(splitter);
                while (true)
                {
                    CellData cell = dataWrapper.NextCell();
                    if (cell == null)
                        break;
                    // Cells with a Null raw type write nothing here. Their column is later padded
                    // as a blank cell by the gap or trailing fill.
                    if (cell.RawType == RawCellValueType.Null)
                        continue;
                    int col = cell.Column;
                    // Columns past endCol are capped, so the gap fill pads up to endCol and the
                    // check below leaves the row.
                    if (col >= endCol)
                        col = endCol;
                    // Each skipped column gets any shapes anchored there, followed by an empty
                    // cell. For example, co 1 and col 4 write columns 1, 2 and 3 as blanks.
                    if (col > co)
                    {
                        // blank cells
                        while (true)
                        {
                            // Write the blank lines in shape
                            List<HTMLExpShapeInfo> siList = mhr.FillShapes(co, 1);
                            if (siList != null && siList.Count > 0)
                            {
                                for (int mi = 0; mi < siList.Count; mi++)
                                {
                                    HTMLExpShapeInfo hshs = siList[mi];
                                    WriteShape(mStream, hshs);
                                }
                            }
                            mStream.Write(splitterNull);
                            co++;
                            if (co == col)
                                break;
                        }
                    }
                    if (col >= endCol)
                        break;
                    co++;
                    string value = null;
                    // Shapes anchored at this column are looked up now and written after the
                    // value, inside the same cell.
                    List<Aspose.Cells.HTML.HTMLExpShapeInfo> siL = mhr.FillShapes(col, 1);
                    // When the sheet shows formulas, formula cells write their formula text and
                    // other cells write their export string instead of their display form.
                    if (isShowFormula)
                    {
                        if (cell.RawType == RawCellValueType.Formula)
                        {
                            value = dataWrapper.CurrentCellObject.InternalGetFormula();
                        }
                        else
                        {
                            //#4033, if show formula equals true, export format must be checked to get precision or date time
                            value = cell.GetExportString(true, settings);
                        }
                    }
                    else
                    {
                        #region Else
                        TypeCode typeCode = TypeCode.String;
                        CellData plainCell = cell.ToPlainData();
                        // After this switch, value is still null only when the cell must be
                        // formatted. Null raw values, suppressed zeros, errors and images set
                        // value directly.
                        switch (plainCell.RawType)
                        {
                            case RawCellValueType.Null:
                                value = "";
                                break;
                            case RawCellValueType.String:
                                typeCode = TypeCode.String;
                                break;
                            case RawCellValueType.RK:
                                // With DisplayZeros off, an RK value of 0 is written as an empty
                                // cell. Doubles equal to 0 get the same treatment below.
                                if (suppress && (int)plainCell.Value == 0)
                                    value = "";
                                else
                                    typeCode = TypeCode.Int32;
                                break;
                            case RawCellValueType.Error:
                                value = cells.sheet.Workbook.Settings.GlobalizationSettings.GetErrorValueString(plainCell.GetErrorString());
                                break;
                            case RawCellValueType.Meta:
                                CellRichValue rv = (CellRichValue)plainCell.Value;
                                // An inline image is written either inline as Base64 text or
                                // through the stream provider as "EmbededImage" plus the cell's VM
                                // plus the suffix for the configured image type. The cell text
                                // becomes "![]" followed by that path, and the decoded image and
                                // its stream are disposed afterwards.
                                if (rv.Image != null && rv.Image.Length != 0)
                                {
                                    MemoryStream imgStream = new MemoryStream(rv.Image);
                                    System.Drawing.Image imgTemp = System.Drawing.Image.FromStream(imgStream);

                                    string customPath = null;
                                    if (this._saveOptions.ExportImagesAsBase64)
                                    {
                                        customPath = Convert.ToBase64String(rv.Image, 0, (int)imgStream.Length);
                                    }
                                    else
                                    {
                                        StreamProviderOptions options = new StreamProviderOptions();
                                        options.IsImage = true;

                                        customPath = "EmbededImage" + rv.VM.ToString() + "." + Aspose.Cells.HTML.HTMLUtil.GetImageSuffix(this._saveOptions.ImageOptions.ImageType);
                                        // The default path goes through the attachment-directory
                                        // rules, and the provider's stream is closed right after
                                        // the image is saved to it.
                                        options.defaultPath = GetDefaultAttachedFilePath(customPath);
                                        this._expProvider.InitStream(options);
                                        customPath = GetCustomPath(options);

                                        System.Drawing.Imaging.ImageFormat imgf = Aspose.Cells.Drawing.ImageHelper.ImageTypeToImageFormat(this._saveOptions.ImageOptions.ImageType);
                                        imgTemp.Save(options.ResultStream, imgf);
                                        this._expProvider.CloseStream(options);
                                    }
                                    imgTemp.Dispose();
                                    imgStream.Dispose();
                                    value = "![]" + customPath;
                                }
                                else
                                    value = cells.sheet.Workbook.Settings.GlobalizationSettings.GetErrorValueString(plainCell.GetMetaString());
                                break;
                            case RawCellValueType.Double:
                                if (suppress && (double)plainCell.Value == 0d)
                                    value = "";
                                else 
                                   typeCode = TypeCode.Double;
                                break;
                            case RawCellValueType.Bool:
                                typeCode = TypeCode.Boolean;
                                break;
                        }
                       
                        // Picks the style to format with. Cells with XfIndex under 15 use the
                        // row's cached style when there is one, otherwise their column's style;
                        // all others use their own style. A value the formatter reports as not
                        // displayable is written as "###".
                        if(value == null)
                        {
                            if (keepCellStyle)
                            {
                                Style style;
                                if (cell.XfIndex < 15)
                                {
                                    if (useCachedStyle)
                                        style = cachedStyle;
                                    else
                                        style = stylePool.GetRefStyle(cells.ColumnStyleAccessor.GetColumnXF(cell.Column));
                                }
                                else
                                    style = stylePool.GetRefStyle(cell.XfIndex);

                                #region New formatting mechanism (FastFormattng)

                                FormattedInfo fi = fri.GetFormatter(style).Format(defFormatOption, typeCode, plainCell.Value);
                                if (fi.Displayable)
                                    value = fi.GetFormattedStringWithPlaceHolder(0);
                                else
                                    value = "###";
                                #endregion
                            }
                            else
                                value = plainCell.Value.ToString();
                        }
                        #endregion
                    }

                    // Escapes the value so it cannot break the table: "|" becomes "\|", carriage
                    // returns are removed, and line feeds become spaces. For example, "a|b\r\nc"
                    // is written as "a\|b c".
                    mStream.Write(value.Replace("|", "\\|").Replace("\r", "").Replace("\n", " "));

                    if (siL != null && siL.Count > 0)
                    {
                        for (int mi = 0; mi < siL.Count; mi++)
                        {
                            HTMLExpShapeInfo hshs = siL[mi];
                            WriteShape(mStream, hshs);
                        }
                    }
                   
                    mStream.Write(splitter);
                }
                // Pads the rest of the row up to endCol with blank cells, writing any shapes
                // anchored in those columns first, so every row has the same number of cells.
                if (co < endCol)
                {
                    // blank cells at the end of line
                    for (; co < endCol; co++)
                    {
                        List<Aspose.Cells.HTML.HTMLExpShapeInfo> siL = mhr.FillShapes(co, 1);
                        if (siL != null && siL.Count > 0)
                        {
                            for (int mi = 0; mi < siL.Count; mi++)
                            {
                                HTMLExpShapeInfo hshs = siL[mi];
                                WriteShape(mStream, hshs);
                            }
                        }
                        mStream.Write(splitterNull);
                    }
                }
                //Add line separator when exporting to Markdown
                mStream.Write(lineSpliter);
                // With FirstRow headers, the separator line follows the first row written, which
                // makes that row the table header.
                if (showFilter)
                {
                    showFilter = false;
                    mStream.Write(GetHeaderSepLine(splitter, endCol - startCol));
                }
            }

            // Rows after the last data row, up to endRow (for example rows added for shapes), are
            // written as shape lines or empty rows.
            while (ro < endRow)
            {
                MarkdownHelperRow mr2 = mhs.GetHelperRow( ro);
                if (!WriteShapesOfBlankRow(mStream, mr2, endCol))
                    mStream.Write(tableEmptyRow);
                ro++;
            }

            // A watermark text, when present, is appended after the table with each of its lines
            // prefixed by "# ".
            string wm = cells.Sheets.Workbook.AccessCache.GetWatermark(8, FileFormatType.Markdown);
            if (wm != null)
            {
                mStream.Write("# ");
                mStream.Write(wm.Replace("\n", "\n# "));
            }
        }

        //#5588
        private string GetColumnHeaderLine(string spliter, int colCount)
        {
            // Produces "|" followed by the column names run together without separators, then the
            // line separator. For example, 3 columns give "|ABC".
            StringBuilder sb = new StringBuilder();
            sb.Append(spliter);
            for (int i = 0; i < colCount; i++)
            {
                sb.Append(CellsHelper.ColumnIndexToName(i));
            }
            sb.Append(this._saveOptions.mLineSeparator);
            return sb.ToString();
        }

        /// <summary>
        /// Capacity is sized exactly for the bar plus colCount blank cells. The line separator is
        /// appended beyond that.
        /// </summary>
        private string GetEmptyLine(string spliter, string spliterNull, int colCount)
        {
            StringBuilder sb = new StringBuilder(spliterNull.Length * colCount + spliter.Length);
            sb.Append(spliter);
            for (int i = 0; i < colCount; i++)
            {
                sb.Append(spliterNull);
            }
            sb.Append(this._saveOptions.mLineSeparator);
            return sb.ToString();
        }

        /// <summary>
        /// For 2 columns this gives "|---|---|" plus the line separator, which is the separator
        /// Markdown needs under a header row.
        /// </summary>
        private string GetHeaderSepLine(string spliter, int colCount)
        {
            StringBuilder sb = new StringBuilder((spliter.Length + 1) * (colCount + 1));
            for (int i = 0; i < colCount; i++)
            {
                sb.Append(spliter);
                sb.Append("---");
            }
            sb.Append(spliter);
            sb.Append(this._saveOptions.mLineSeparator);
            return sb.ToString();
        }

        /// <summary>
        /// Writes a row made only of shapes. It pads blank cells up to each shape's LeftColumn,
        /// writes the shape, continues from its RightColumn, and pads to endCol. For example, i 0
        /// and LeftColumn 2 write two blanks. It returns false without writing anything when the
        /// row has no shapes, and the caller then writes an empty row.
        /// </summary>
        private bool WriteShapesOfBlankRow(StreamWriter mStream, MarkdownHelperRow mr2, int endCol)
        {
            int i = 0;
            if (mr2.ShapeList!=null && mr2.ShapeList.Count > 0)
            {
                for (int j = 0; j < mr2.ShapeList.Count; j++)
                {
                    HTMLExpShapeInfo hi = mr2.ShapeList[j];
                    while (i++ < hi.LeftColumn)
                        mStream.Write(splitterNull);
                    i = hi.RightColumn;
                    WriteShape(mStream, hi);

                }
                while (i++ < endCol)
                    mStream.Write(splitterNull);
                mStream.Write(this._saveOptions.mLineSeparator);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a shape as "![title]" directly followed by its file name.
        /// </summary>
        private void WriteShape(StreamWriter sw, HTMLExpShapeInfo si)
        {
            sw.Write("![");
            sw.Write(si.Title);
            sw.Write("]");
            sw.Write(si.FileName);
        }

        /// <summary>
        /// Returns the bare file name when no attachment directory is set. Otherwise it joins the
        /// name onto the directory and turns backslashes into "/". When _saveOptions is null and
        /// the directory starts with the main directory, that prefix is removed first. For example,
        /// main "C:\doc\" and directory "C:\doc\files" give "files/img.png".
        /// </summary>
        internal string GetDefaultAttachedFilePath(string fileName)
        {
            if (string.IsNullOrEmpty(this._attachFilesDirName))
            {
                return fileName;
            }
            else
            {
                if (_saveOptions == null)
                {
                    string baseDir = _mainFileDirPath.TrimEnd(Path.DirectorySeparatorChar);
                    int index = _attachFilesDirName.IndexOf(baseDir);
                    if (index == 0)
                    {
                        return Path.Combine(_attachFilesDirName.Remove(0, baseDir.Length).TrimStart('\\'), fileName).Replace('\\', '/');
                    }
                }
                return Path.Combine(this._attachFilesDirName, fileName).Replace('\\', '/');
            }
        }

        /// <summary>
        /// A custom path set by the stream provider takes precedence. Otherwise, when writing to a
        /// stream, relative default paths get _mainFileDirPath in front while absolute local paths
        /// are kept. When writing to a file, the default path is returned unchanged.
        /// </summary>
        internal string GetCustomPath(StreamProviderOptions options)
        {
            if (!string.IsNullOrEmpty(options.customPath))
            {
                return options.customPath;
            }
            else if (IsExpToStream)
            {
                if (Aspose.Cells.Internal.Rendering.UriUtil.IsAbsoluteLocalFilePath(options.defaultPath))
                {
                    return options.defaultPath;
                }
                else
                    return this._mainFileDirPath + options.defaultPath;
            }
            else
                return options.defaultPath;
        }
       
    }

    /// <summary>
    /// Public hook with workbook, worksheet and cells references that are null as constructed.
    /// Subclasses override ProcessElement to act on Markdown elements.
    /// </summary>
    public class MarkdownProcessor
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Workbook m_Workbook = null;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Worksheet m_Worksheet = null;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Cells m_Cells = null;
        public MarkdownProcessor()
        { }

        public Workbook Workbook
        {
            get { return this.m_Workbook; }
        }
        public Worksheet Worksheet
        {
            get { return this.m_Worksheet;}
        }

        /// <summary>
        /// 处理一个元素
        /// </summary>
        /// <param name="endOneLine">本行的tag已经结束</param>
        public virtual bool ProcessElement(Aspose.Cells.Converter.Markdown.MarkdownElement element, bool endOneLine)
        {
            return true;
        }
    }

    /// <summary>
    /// Holds a numeric value and a custom string side by side, with no logic of its own.
    /// </summary>
    internal class NumbersFormat
	{
		internal int Number;
		internal string Custom;

		public NumbersFormat()
		{
		}
	}
}
