/*
 * Prepares one worksheet for HTML export. The constructor settles the range of rows and columns to
 * write and groups the columns into runs. It also builds sorted queues of merged areas,
 * hyperlinks, hyperlink targets, shapes and sparklines, and auto filters. The steps run in a fixed
 * order: the print area is chosen first, the extent is computed from it, and shape and sparkline
 * images are written through the export helper only when an output directory or Base64 export is
 * set. After construction, GetHelperRow is called row by row; each call builds an HTMLHelperRow,
 * moves into it the queued entries that touch that row and drops the entries that end above it.
 * Style checks are cached per XF index, and Dispose only releases the collections.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.OpenXML;
using System.Drawing;
namespace Aspose.Cells.HTML
{
	/// <summary>
	/// Implements IDisposable only to release its collections. Dispose leaves the sheet and
	/// export-helper references in place.
	/// </summary>
	internal class HTMLHelperSheet : IDisposable
	{
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Worksheet _sheet = null;
        private int _SheetIndex = 0;
        /// <summary>
        /// Hyperlinks of this sheet and those created by formulas, deduplicated by area and sorted
        /// with HTMLHelperHyperLinkICompare. SetHrefToDataRow consumes them from the front, and the
        /// field becomes null once it is empty.
        /// </summary>
        private ArrayList _sortedHrefList = null;
        /// <summary>
        /// Areas of workbook hyperlinks whose address points into this sheet, sorted with
        /// HTMLHelperCellAreaICompare(0). SetHrefTargetToDataRow consumes them, and the field is
        /// null when none remain.
        /// </summary>
        private ArrayList _sortedHrefTargetList = null;
        /// <summary>
        /// HtmlMergedArea entries kept in the order of HTMLHelperCellAreaICompare(1) with equal
        /// entries dropped. The list shrinks as rows are built and becomes null when empty.
        /// </summary>
        internal ArrayList _sortedMergedAreaList;
        /// <summary>
        /// Shape and sparkline infos kept sorted by HTMLExpShapeInfo.CompareTo through AddShape.
        /// The field is null until the first one is added and again after the last one has been
        /// handed to a row.
        /// </summary>
        internal ArrayList _sortedShapeList = null;
        /// <summary>
        /// Auto filters still waiting for the row they start on; each one is removed once it has
        /// been attached to a row.
        /// </summary>
        internal System.Collections.Generic.List<AutoFilter> _filters;
        private int _lastRowIdx = 0;
        private int _maxRowIdx = 0;
        /// <summary>
        /// Holds -1 until the constructor sets the last column index to export.
        /// </summary>
        private int _maxColumnIdx = -1;
        internal int StartColIndex = 0;
        internal int StartRowIndex = 0;
		internal int EndColIndex = -1;
        /// <summary>
        /// Runs of adjacent columns that share settings, filled by InitColInfoList and exposed
        /// through ColInfoList.
        /// </summary>
        private System.Collections.ArrayList _colInfoList = new System.Collections.ArrayList();
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal HTMLExportHelper _expHelper = null;
		/// <summary>
		/// Maps a cell name to its HtmlComment. It is created empty even when the sheet has no
		/// comments, so it is never null before Dispose.
		/// </summary>
		internal System.Collections.Hashtable _commentsTable = null;
		/// <summary>
		/// Caches the XF indexes whose style IsWriteStyle found worth writing. Only positive
		/// results are stored, so a negative answer is recomputed on each call.
		/// </summary>
		private Hashtable WriteXfMap;
        private long _tableWidthPx;
         
        /// <summary>
        /// When true, printArea comes from the save options or from the sheet's single print range;
        /// otherwise the constructor fills printArea with the computed extent.
        /// </summary>
        private bool bExportPrintAreaOnly = false;
        private CellArea printArea;
        internal int HiddenTagIndex;
        internal Aspose.Cells.Collections.IntArrayList HiddenColSpans;
        internal Hashtable sheetRefNames;
        /// <summary>
        /// Cache of already saved shape images, used to reuse one file for shapes with the same
        /// settings. It is created only when the sheet has more than 4096 shapes.
        /// </summary>
        internal System.Collections.Generic.List<HTMLExpShapeInfo> _ExportedShapeInfos;
        internal System.Collections.Generic.List<string> ShrinkToFitTds;
		/// <summary>
		/// Order matters here. CanExportPrintAreaOnly sets printArea before the extent is decided.
		/// Pivot tables are styled and possibly removed before the extent is counted. The shape
		/// list, which filters on printArea, is built only after printArea is final.
		/// </summary>
		internal HTMLHelperSheet(HTMLExportHelper expHelper, Worksheet sheet, HtmlSaveOptions saveOption)
		{
			WriteXfMap = new Hashtable();
            HiddenColSpans = new Aspose.Cells.Collections.IntArrayList();
            this._sheet = sheet;
            _filters = new System.Collections.Generic.List<AutoFilter>();
            _SheetIndex = sheet.Index;
			_expHelper = expHelper;
			ShrinkToFitTds = new System.Collections.Generic.List<string>();
            // The hyperlink reference names for this sheet are taken out of the helper's shared
            // table, so a later lookup by the same sheet name there returns null.
            sheetRefNames = (Hashtable)expHelper.HyperLinkRefNames[Sheet.Name];
            if (sheetRefNames != null)
            {
                expHelper.HyperLinkRefNames.Remove(sheet.Name);
            }
            // Sets printArea as a side effect when it returns true.
            bExportPrintAreaOnly = CanExportPrintAreaOnly(saveOption);
            InitCommentsInfo();
            
            CalculatePivotStyles(_sheet);
            DeleteRowsAndColumnsViaPivot(saveOption);
            // A print or export area fixes both the start and the end of the exported range, so
            // none of the counting below runs.
            if (bExportPrintAreaOnly)
            {
                _maxColumnIdx = printArea.EndColumn;
                _maxRowIdx = printArea.EndRow;
                StartColIndex = printArea.StartColumn;
                StartRowIndex = printArea.StartRow;
            }
            else
            {
                // Without a fixed area, the extent is counted from data, styled cells, merges and
                // shapes. It is then stretched toward the display range by at most 1000 rows and
                // 20 columns.
                _maxRowIdx = CountMaxRow();
                Aspose.Cells.Range range = _sheet.Cells.MaxDisplayRange;
                ResetMaxRowIndex(range);
                _maxColumnIdx = CountMaxColumn();
                ResetMaxColumnIndex(range);
                Column defCol = _sheet.Cells.Columns.DefColInfo;
                // A hidden default column with an index above 1 cuts the export off just before
                // it; for example, a hidden default column at index 30 gives a last column of 29.
                if (defCol != null && defCol.IsHidden && defCol.Index > 1)
                {
                    _maxColumnIdx = defCol.Index - 1;
                }
                // When hidden columns are removed, an unbroken run of hidden columns that starts
                // at column 0 moves the start past them; count1 tracks the last index of that run.
                if (saveOption.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
                {
                    int count1 = -1;
                    for (int i = 0; i < _maxColumnIdx; i++)
                    {
                        // With columns 0 and 1 hidden and column 2 visible, count1 becomes 1 and
                        // StartColIndex becomes 2. A hidden column 3 after the visible column 2 is
                        // not part of the run, because the loop breaks at column 2.
                        if (_sheet.Cells.Columns[i].IsHidden && i - count1 == 1)
                        {
                            count1 = i;
                        }
                        else
                            break;
                    }
                    if (count1 > -1)
                    {
                        StartColIndex = count1 + 1;
                    }
                }
                // The computed extent is stored as printArea, so PrintArea describes the exported
                // range in either mode.
                printArea = CellArea.CreateCellArea(StartRowIndex, StartColIndex, _maxRowIdx, _maxColumnIdx);
            }

            // Shape and sparkline images are prepared only when they can be written to a directory
            // or embedded as Base64.
            if (expHelper._mainFileDirPath != null || expHelper.HtmlSaveOptions.ExportImagesAsBase64)
            {
                // The sheet index as text becomes part of every generated image name on this
                // sheet.
                string stringSheetIndex = OpenXML.OpenXMLUtil.CvtToString(_sheet.Index);
                InitShapeList(stringSheetIndex);
                InitSparkline(stringSheetIndex);
            }
            // Must follow the extent calculation, because it tests the final maximum row and
            // column indexes.
            MergeEmptyCellsForcely(saveOption);
            InitSortedMergedCellList();
            InitHrefList();
            InitHrefTargetList();
            InitColInfoList();
            InitAutoFilter();
		}

        /// <summary>
        /// Queues only the sheet-level auto filter; SetAutoFilterToDataRow later matches it to a
        /// row by its start row.
        /// </summary>
        private void InitAutoFilter()
        {
            if (_sheet.HasAutofilter)
            {
                _filters.Add(_sheet.AutoFilter);
            }
        }

        /// <summary>
        /// Starts a list holding the whole area and lets the head area's Split work on it.
        /// InitSortedMergedCellList treats the first resulting piece as the head and links the last
        /// piece to it.
        /// </summary>
        private ArrayList SplitArea(CellArea area)
        {
           
            CellArea sp = GetHeadSplitArea(area);
            ArrayList list = new ArrayList();
            list.Add(area);
             sp.Split(0, list);
            return list;
        }

        /// <summary>
        /// Builds the area covering the leading hidden rows. se starts one row above StartRow and
        /// grows by one for each row object, from the first one in the area, while the rows stay
        /// hidden and inside the area. For rows 5 to 10 with rows 5 and 6 hidden and row 7 visible,
        /// the result spans rows 5 to 6 over the same columns.
        /// </summary>
        private CellArea GetHeadSplitArea(CellArea area)
        {
            int ss = area.StartRow;
            int se = area.StartRow - 1;
            
            RowCollection rows =Sheet.Cells.Rows;
            int rowIndex = rows.FindFirstRow(area.StartRow, area.EndRow);
            int count = rows.Count;
            for (; rowIndex < count; rowIndex++)
            {
                Row row = rows.GetRowByIndex(rowIndex);
                // Stops at the first visible row or at the first row past the area's end.
                if (row.Index > area.EndRow || !row.IsHidden) break;
                if(row.IsHidden)
                 se++;
            }
            CellArea sp=CellArea.CreateCellArea(ss,area.StartColumn,se,area.EndColumn);
            return sp;
        }

        /// <summary>
        /// Looks only at the first row object inside the area. An area with no row objects counts
        /// as not hidden.
        /// </summary>
        private bool IsHiddenHeadRows(CellArea area)
        {
            
            RowCollection rows = Sheet.Cells.Rows;
            int rowIndex = rows.FindFirstRow(area.StartRow, area.EndRow);
            if (rowIndex == -1) return false;
            Row row = rows.GetRowByIndex(rowIndex);
            if (row.IsHidden)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Above 2000 columns or 100000 rows, the shared save options are switched to merge empty
        /// cells, which changes that options object for every later use of it.
        /// </summary>
        private void MergeEmptyCellsForcely(HtmlSaveOptions options)
        {
            if (this._maxColumnIdx > 2000 || this._maxRowIdx > 100000)
            {
                options.MergeEmptyTdForcely = true;
            }
        }
        /// <summary>
        /// Moves _maxColumnIdx up to the display range's last column, capped by the last column
        /// object, but only when that adds 20 columns or fewer. For a data maximum of 10 and a
        /// display end of 25 the result is 25; for a display end of 40 it stays 10. A null range
        /// gives 1, which never raises a larger maximum.
        /// </summary>
        private  void ResetMaxColumnIndex(Aspose.Cells.Range MaxDisplayRange)
        {
            int maxColIndex = MaxDisplayRange == null ? 1 : MaxDisplayRange.m_Area.EndColumn;
            ColumnCollection cols = _sheet.Cells.Columns;            
            if (cols.Count > 0)
            {
                int lastColIndex = cols.GetColumnByIndex(cols.Count - 1).Index;
                maxColIndex = Math.Min(maxColIndex, lastColIndex);
            }
            if (maxColIndex > _maxColumnIdx)
            {
                if (maxColIndex - _maxColumnIdx > 20) return;
                _maxColumnIdx = maxColIndex;
            }
          
        }

        /// <summary>
        /// Applies the same rule to rows with a limit of 1000: a data maximum of 50 and a display
        /// end of 900 give 900, while a display end of 1200 leaves 50.
        /// </summary>
        private  void ResetMaxRowIndex(Aspose.Cells.Range MaxDisplayRange)
        {
            int maxRowIndex = MaxDisplayRange == null ? 1 : MaxDisplayRange.m_Area.EndRow;
            if (maxRowIndex > _maxRowIdx)
            {
                if (maxRowIndex - _maxRowIdx > 1000) return;
                _maxRowIdx = maxRowIndex;
            }
        }

        internal bool ExportPrintAreaOnly
        {
            get { return bExportPrintAreaOnly; }
        }
        internal CellArea PrintArea
        {
            get { return printArea; }
        }
        
        /// <summary>
        /// An explicit export area in the options takes precedence. Otherwise ExportPrintAreaOnly
        /// applies only to sheets of type Worksheet, and only when the print setup yields exactly
        /// one range; null or several ranges fall back to the whole sheet.
        /// </summary>
        private bool CanExportPrintAreaOnly(HtmlSaveOptions options)
        {
            if (options.OnlyExportArea(_sheet))
            {
                printArea = options.ExportArea;
                return true;
            }
            if (options.ExportPrintAreaOnly && _sheet.Type == SheetType.Worksheet)
            {
                Range[] prints = _sheet.InnerPageSetup.GetPrintRanges(false);
                if (prints == null || prints.Length > 1) return false;
                printArea = prints[0].Area;
                return true;
            }
            return false;
        }

		/// <summary>
		/// Comments are keyed by the name of their cell and numbered from 1 in collection order.
		/// </summary>
		private void InitCommentsInfo()
		{
            this._commentsTable = new Hashtable();
			if (_sheet.m_Comments == null || _sheet.m_Comments.Count == 0)
			{
				return;
			}
			Cells cells = _sheet.Cells;
            int count = this._sheet.m_Comments.Count;
			for (int i = 0; i < count; i++)
			{
				Comment comm = this._sheet.m_Comments[i];
				_commentsTable.Add(CellsHelper.CellIndexToName(comm.Row, comm.Column), new HtmlComment(comm, this._SheetIndex, i + 1));
			}
		}



        /// <summary>
        /// True when every column within the pivot table's columns has a column object and it is
        /// hidden. Columns with no object count as visible. The break assumes columns are ordered
        /// by index.
        /// </summary>
        private bool IsNeedDeletePivotTableViaColumns(Aspose.Cells.Pivot.PivotTable pt)
        {
            CellArea area = pt.TableRange2;
            ColumnCollection cols = Sheet.Cells.Columns;
            int countC = cols.Count;
            int hiddenCount = 0;
            for (int i = 0; i < countC; i++)
            {
                Column col = cols.GetColumnByIndex(i);
                if (col.Index < area.StartColumn)
                    continue;
                else if(col.Index>area.EndColumn)
                {
                    break;
                }
                if (col.IsHidden == false)
                    return false;
                hiddenCount++;
            }
            // For a pivot range over columns 2 to 4 with column objects 2, 3 and 4 all hidden,
            // hiddenCount is 3 and equals 4 - 2 + 1. If column 3 had no object, the count would be
            // 2 and the table would stay.
            return hiddenCount == area.EndColumn - area.StartColumn + 1;
        }

        /// <summary>
        /// Only in the Remove mode for hidden columns, pivot tables whose columns are all hidden
        /// are removed from the sheet's own pivot collection, which changes the workbook being
        /// saved.
        /// </summary>
        private void DeleteRowsAndColumnsViaPivot(HtmlSaveOptions saveOption)
        {
            if (!_sheet.HasPivotTable || saveOption == null)
            {
                return;
            }
            if (saveOption.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
            {
                int count = _sheet.m_PivotTables.Count;
                // Walks backwards so that RemoveAt does not shift the tables not yet checked.
                for (int i = count - 1; i >= 0; i--)
                {
                    Aspose.Cells.Pivot.PivotTable pt = _sheet.m_PivotTables[i];
                    if (IsNeedDeletePivotTableViaColumns(pt))
                    {
                        _sheet.m_PivotTables.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Styles are computed only on visible sheets, and HasCalculateStyle prevents computing a
        /// table's style a second time.
        /// </summary>
        private void CalculatePivotStyles(Worksheet ws)
        {
            if (!ws.IsVisible || !ws.HasPivotTable)
            {
                return;
            }
            foreach (Aspose.Cells.Pivot.PivotTable pt in ws.m_PivotTables)
            {
                if (!pt.HasCalculateStyle)
                {
                    pt.CalculateStyle();
                }
            }
        }

        internal Worksheet Sheet
        {
            get { return this._sheet; }
        }
        internal int MaxColumnIdx
        {
            get { return this._maxColumnIdx; }
        }

        internal int MaxRowIdx
        {
            get { return this._maxRowIdx; }
        }
      
		/// <summary>
		/// Writes image-pool entry i and records its path in the helper's PicHashtable under i. The
		/// default path is stored first, so in Base64 mode the table receives a path without any
		/// file being written. An image type with no known extension is saved as .jpg with the Jpeg
		/// type.
		/// </summary>
		private void WritePictureData(PictureData data, int i, HtmlSaveOptions saveOption)
		{
            ImageType type = data.Type;
            String suffix = Aspose.Cells.Drawing.ImageHelper.ImageFormatToExtension(type);
			if (suffix == null)
			{
				suffix = ".jpg";
                type = ImageType.Jpeg;
			}
			string fileName = "image" + HTMLUtil.GetLpadString(i, 3) + suffix;
			string defaultPath = _expHelper.GetDefaultAttachedFilePath(fileName);
            _expHelper.PicHashtable.Add(i, defaultPath);
            if (_expHelper.HtmlSaveOptions.ExportImagesAsBase64) return;
            byte[] buffer = data.Data;
            // If the PNG visitor returns GIF data, that data replaces the buffer and the type
            // becomes Gif. Any exception while reading leaves the PNG bytes unchanged.
            if (type == Aspose.Cells.Drawing.ImageType.Png)
            {
                try
                {
                    Aspose.Cells.Internal.Rendering.PngChunkVisitorGetGif pngv = new Aspose.Cells.Internal.Rendering.PngChunkVisitorGetGif();
                    pngv.Visit(new MemoryStream(buffer));
                    byte[] gif = pngv.GetGifImageData();
                    if (gif != null)
                    {
                        buffer = gif;
                        type = ImageType.Gif;
                    }
                }
                catch { }
            }
            
            // The stream comes from the export provider, and the table entry is then replaced by
            // the custom path the provider settled on, so callers read the final location from
            // PicHashtable.
            StreamProviderOptions streamOptions = new StreamProviderOptions();
            streamOptions.IsImage = true;
            streamOptions.defaultPath = defaultPath;
			this._expHelper._expProvider.InitStream(streamOptions);
			
				Stream ms = streamOptions.stream;
				ms.Write(buffer, 0,buffer.Length);
                    _expHelper.PicHashtable[i]= _expHelper.GetCustomPath(streamOptions);
				_expHelper._expProvider.CloseStream(streamOptions);
		}

        /// <summary>
        /// Grouped and hidden shapes are never exported on their own. A shape counts as empty only
        /// when both its width and height are zero or less, so a flat line still passes.
        /// </summary>
        private bool IsVisibleShape(Shape shape)
        {
            if (shape.IsInGroup || shape.IsHidden)
            {
                return false;
            }
            if (shape.Width <= 0 && shape.Height <= 0)
            {
                return false;
            }
            RectangleF rect = shape.ActualRect;
            if (rect.Width <= 0f && rect.Height <= 0f)
            {
                return false;
            }
            // With IgnoreInvisibleShapes set, rectangles and text boxes with no text, no line and
            // no fill are dropped.
            if (_expHelper.HtmlSaveOptions.IgnoreInvisibleShapes)
            {
                switch (shape.MsoDrawingType)
                {
                    case MsoDrawingType.Rectangle:
                    case MsoDrawingType.TextBox:
                        if (string.IsNullOrEmpty(shape.Text) && !shape.HasLine && !shape.IsFilled)
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Keeps _sortedShapeList ordered by CompareTo. A shape that is not smaller than the last
        /// one is appended. Otherwise a binary search over the remaining entries finds the slot,
        /// and when it meets an equal element the new shape is inserted before it.
        /// </summary>
        private void AddShape(HTMLExpShapeInfo cur, int index)
        {

            if (_sortedShapeList == null)
            {
                _sortedShapeList = new ArrayList();
                _sortedShapeList.Add(cur);
            }
            else
            {
                int start = _sortedShapeList.Count - 1;
                if (start < 0)
                {
                    _sortedShapeList.Add(cur);
                }
                else
                {
                    HTMLExpShapeInfo last = (HTMLExpShapeInfo)_sortedShapeList[start];
                    int comp = cur.CompareTo(last);
                    if (comp >= 0)
                    {
                        _sortedShapeList.Add(cur);
                    }
                    else
                    {
                        // The last element is already known to be larger, so the search covers
                        // indexes 0 to Count - 2. For sorted keys 1, 3, 5, 7 and a new 4: start is
                        // 2; mid 1 (3 is less than 4) sets end to 2; mid 2 (5 is greater than 4)
                        // sets start to 1. The loop ends with mid 2, and 4 is inserted before 5.
                        start--;
                        int end = 0;
                        int mid = 0;
                        while (start >= end)
                        {
                            mid = (end + start) / 2;
                            last = (HTMLExpShapeInfo)_sortedShapeList[mid];
                            comp = cur.CompareTo(last);
                            if (comp == 0)
                            {
                                _sortedShapeList.Insert(mid, cur);
                                return;
                            }
                            else if (comp > 0)
                            {
                                end = mid + 1;
                            }
                            else
                            {
                                start = mid - 1;
                            }
                        }
                        // After the loop, mid is the last probe, and it moves one place right when
                        // that element is smaller. For a new 2 in 1, 3, 5, 7 the last probe is
                        // index 0 (value 1), so mid becomes 1 and 2 lands before 3.
                        last = (HTMLExpShapeInfo)_sortedShapeList[mid];
                        if (last.CompareTo(cur) < 0) mid++;
                        _sortedShapeList.Insert(mid, cur);
                    }

                }
            }
        }

        /// <summary>
        /// Decides, for each shape, the image file name or text it will be shown with, saves images
        /// as needed, and queues the result with AddShape. Comment shapes, shapes outside the print
        /// area in print-area mode, and shapes that IsVisibleShape rejects are skipped. An export
        /// listener, when set, supplies the name for every shape and nothing is saved here; a
        /// listener result that is not a string leaves the shape out.
        /// </summary>
        private void InitShapeList(string sIndex)
        {
            
            if(!this._sheet.HasShapes)
            {
                return;
            }

            HtmlSaveOptions options = _expHelper.HtmlSaveOptions;
            IExportObjectListener listener = _expHelper.HtmlSaveOptions.ExportObjectListener;
            
            int count = this._sheet.m_Shapes.Count;
            // Reuse of saved images is possible only on sheets with more than 4096 shapes, because
            // _ExportedShapeInfos stays null otherwise.
            if (count > 4096)
            {
                _ExportedShapeInfos = new System.Collections.Generic.List<HTMLExpShapeInfo>();
            }
            for (int i = 0; i < count; i++)
            {
                Shape shape = this._sheet.m_Shapes[i];
                if (shape.MsoDrawingType == MsoDrawingType.Comment) continue;
                if (ExportPrintAreaOnly && HTMLUtil.IsOutofPrintArea(shape, this.printArea)) continue;
                if (IsVisibleShape(shape) == false) continue;

                
                bool needSave = true;
                string fileName = null;
                string _title = null;
                if (listener != null)
                {
                    object ret = listener.ExportObject(new ExportObjectEvent(shape));
                    if (ret != null && ret is string)
                    {
                        fileName = (string)ret;
                    }
                }
                else
                {
                    
                    Picture pic = shape as Picture;
                    if (pic != null )
                    {
                        // A linked picture whose BlipId does not index the image pool (valid
                        // values run from 1 to its Count) is referenced by its source name.
                        if (pic.IsLink && (pic.BlipId<1||pic.BlipId>_sheet.Sheets.DggContainer.ImagePool.Count) && string.IsNullOrEmpty(pic.InternalSourceFullName) == false)
                        {
                            fileName = pic.InternalSourceFullName; 
                            
                        }
                        else if (_ExportedShapeInfos != null && _ExportedShapeInfos.Count < 64 && options.ExportImagesAsBase64==false)
                        {
                            for (int k = 0; k < _ExportedShapeInfos.Count; k++)
                            {
                                HTMLExpShapeInfo expInfo = _ExportedShapeInfos[k];
                                if (pic.IsSameSetting(expInfo.Shape))
                                {
                                    needSave = false;
                                    fileName = expInfo.FileName;
                                    break;
                                }
                            }
                        }
                        _title = pic.Title;
                    }
                    else if (count > 1024)
                    {
                        if (_ExportedShapeInfos != null && _ExportedShapeInfos.Count < 256 && options.ExportImagesAsBase64 == false)
                        {
                            for (int k = 0; k < _ExportedShapeInfos.Count; k++)
                            {
                                HTMLExpShapeInfo expInfo = _ExportedShapeInfos[k];
                                if (shape.IsSameSetting(expInfo.Shape))
                                {
                                    needSave = false;
                                    fileName = expInfo.FileName;
                                    break;
                                }
                            }
                        }
                    }
                 

                    if (fileName == null)
                    {
                        // A result of -1 from MustRedraw leads to rendering the shape into its own
                        // image, named from its drawing type, the sheet index and the shape's
                        // position. Any other value is used as an image-pool index.
                        int index = HTMLUtil.MustRedraw(shape, options.ImageOptions);
                        if (index == -1)
                        {
                            fileName = HTMLUtil.GetMsoDrawingType(shape.MsoDrawingType) + sIndex + "_" + Aspose.Cells.OpenXML.OpenXMLUtil.CvtToString(i) + ".";
                            fileName += HTMLUtil.GetImageSuffix(options.ImageOptions);
                            fileName = HTMLUtil.ReplaceSpecialChar(fileName);
                            try
                            {
                                fileName = SaveAutoShape(shape, fileName);
                            }
                            catch
                            {
                                fileName = null;
                                switch (shape.MsoDrawingType)
                                {
                                    case MsoDrawingType.Picture:
                                        index = ((Aspose.Cells.Drawing.Picture)shape).BlipId - 1; 
                                        break;
                                    case MsoDrawingType.OleObject:
                                        index = ((Aspose.Cells.Drawing.OleObject)shape).BlipId - 1; 
                                        break;
                                    default:
                                        break;
                                }
                               
                            }

                        }
                        // Each pool image is written at most once; the helper's PicHashtable maps
                        // the pool index to the path already produced.
                        if (index != -1)
                        {
                            object posObj = _expHelper.PicHashtable[index];
                            if (posObj == null)
                            {
                                WritePictureData(PictureData.GetPicture(_sheet.Sheets.DggContainer.ImagePool[index]), index, options);
                            }
                            posObj = _expHelper.PicHashtable[index];
                            fileName = (string)posObj;
                        }
                    }
                }
                

                // Only shapes that ended with a name are queued. Newly saved ones enter the reuse
                // cache while it has fewer than 65 entries and images go to files.
                if (fileName != null)
                {
                    HTMLExpShapeInfo info = new HTMLExpShapeInfo(shape, i, fileName);
                    info.Title = _title;
                    AddShape(info, i);
                    if (needSave)
                    {
                        if (options.ExportImagesAsBase64 == false)
                        {
                            if (_ExportedShapeInfos != null && _ExportedShapeInfos.Count < 65)
                            {
                                _ExportedShapeInfos.Add(info);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Renders and queues every sparkline of every group at its cell. The group index comes
        /// before the sparkline index in the key, so sparkline 1 of group 0 on sheet index 2 gives
        /// "Sparkline_2_0_1." followed by the image suffix. Each queued info carries only the
        /// sparkline index, so those numbers repeat across groups.
        /// </summary>
        private void InitSparkline(string sIndex)
        {
            
            if (this._sheet.m_SparklineGroups == null || this._sheet.m_SparklineGroups.Count==0)
            {
                return;
            }
           

            for (int i = 0; i < this._sheet.m_SparklineGroups.Count; i++)
            {
                SparklineGroup group = this._sheet.m_SparklineGroups[i]; 
                for(int j=0;j<group.Sparklines.Count;j++)
                {
                    Aspose.Cells.Charts.Sparkline shape = group.Sparklines[j];
                    string fileName = SaveAutoShape(shape, sIndex, i, j);
                    HTMLExpShapeInfo info = new HTMLExpShapeInfo(j, fileName);
                    info.SetSparklineLocation(shape.Row, shape.Column, Sheet.Cells);
                    AddShape(info, j);
                }

            }
        }
        /// <summary>
        /// Renders the shape into a provider stream and returns the provider's final path. The
        /// finally block closes the stream even when rendering throws, so the caller's catch can
        /// fall back to the pool image. In Base64 mode nothing is rendered here, and only the
        /// default path is returned.
        /// </summary>
        private string SaveAutoShape(Aspose.Cells.Drawing.Shape shape, string key)
        {
            HtmlSaveOptions options = _expHelper.HtmlSaveOptions;
            string defaultPath = _expHelper.GetDefaultAttachedFilePath(key);
            if (options.ExportImagesAsBase64 == false)
            {
                StreamProviderOptions streamOptions = new StreamProviderOptions();
                streamOptions.IsImage = true;
                streamOptions.defaultPath = defaultPath;
                this._expHelper._expProvider.InitStream(streamOptions);
                try
                {
                    shape.ToImage(streamOptions.ResultStream, options.ImageOptions);
                }
                finally
                {
                    _expHelper._expProvider.CloseStream(streamOptions);
                }
                return _expHelper.GetCustomPath(streamOptions);
            }
            return defaultPath;
        }
        /// <summary>
        /// For files, the image is written under a key built from the sheet, group and sparkline
        /// indexes. In Base64 mode the return value is the Base64 text of the rendered image
        /// itself, not a path.
        /// </summary>
        private string SaveAutoShape(Aspose.Cells.Charts.Sparkline shape, string sIndex,int j,int i)
        {
            HtmlSaveOptions options = _expHelper.HtmlSaveOptions;
            if (!options.ExportImagesAsBase64)
            {
                string key = "Sparkline_" + sIndex + "_" + Aspose.Cells.OpenXML.OpenXMLUtil.CvtToString(j) + "_" + Aspose.Cells.OpenXML.OpenXMLUtil.CvtToString(i) + ".";
                key += HTMLUtil.GetImageSuffix(options.ImageOptions);
                string defaultPath = _expHelper.GetDefaultAttachedFilePath(key);
                StreamProviderOptions streamOptions = new StreamProviderOptions();
                streamOptions.IsImage = true;
                streamOptions.defaultPath = defaultPath;
                _expHelper._expProvider.InitStream(streamOptions);
                shape.ToImage(streamOptions.ResultStream, options.ImageOptions);
                _expHelper._expProvider.CloseStream(streamOptions);
                string customPath = _expHelper.GetCustomPath(streamOptions);
                return customPath;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                shape.ToImage(ms, options.ImageOptions);
               // GetBuffer can be longer than the written data, so only ms.Length bytes are
               // encoded.
               return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
            }
        }
        /// <summary>
        /// Starts from MaxDataRow and raises it for a later row that holds non-blank content, or
        /// that writes a cell style within 32 rows. It then raises it again for the last merged
        /// area and for shape bottoms, and clamps the result to 1048575, the last row index of a
        /// 1,048,576-row sheet.
        /// </summary>
        private int CountMaxRow()
        {
            Aspose.Cells.Cells cells = this._sheet.Cells;
            int maxDataRow = cells.MaxDataRow;
            int maxDataColumn = (cells.Columns.Count > 0) ? (cells.Columns.GetColumnByIndex(cells.Columns.Count - 1).Index + 1) : 1;
            // colVisies has one slot per column up to the last column object and is true for
            // hidden columns; hiddenCount counts those columns.
            bool[] colVisies = new bool[maxDataColumn];
            int hiddenCount = 0;
            int count;
            foreach (Column col in cells.Columns)
            {
                if (col.IsHidden)
                {
                    colVisies[col.Index] = true;
                    hiddenCount++;
                }
            }
            count = cells.Rows.Count;
            // Scans row objects from the bottom and stops at the first row that qualifies or on
            // reaching MaxDataRow.
            for (int i = count - 1; i >= 0; i--)
            {
                Row row = cells.Rows.GetRowByIndex(i);
                if (row.Index <= maxDataRow)
                    break;
                if (!row.IsBlank)
                {
                    // Far down the sheet (row index above 4096) and in Remove mode, a row with
                    // fewer cells than there are hidden columns is skipped when every one of its
                    // cells sits in a hidden column.
                    if (row.Index > 4096 && _expHelper.HtmlSaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove && row.CellCount < hiddenCount)
                    {

                        bool rowVisible = true;
                        IEnumerator cellEnu = row.GetEnumerator();
                        while (cellEnu.MoveNext())
                        {
                            Cell cell = (Cell)cellEnu.Current;

                            int c = cell.Column;
                            if (c >= colVisies.Length || colVisies[c] == false)
                            {
                                rowVisible = false;
                                break;
                            }
                        }
                        if (rowVisible) continue;
                    }
                    maxDataRow = row.Index;
                    break;
                }
                else if (row.Index < maxDataRow + 32 && ContainsStylesInRowObj(row))
                {
                    maxDataRow = row.Index;
                    break;
                }
            }

            // Only the last merged area in the collection is checked, and only when it ends within
            // Cells.MaxRow.
            MergedCellsCollection merged = _sheet.Cells.mergeAreaList;
            if (merged != null && merged.Count > 0)
            {
                CellArea lastArea = merged[merged.Count - 1];
                if (maxDataRow < lastArea.EndRow && lastArea.EndRow <= _sheet.Cells.MaxRow)
                    maxDataRow = lastArea.EndRow;
            }
             // Ungrouped shapes extend the range to their lower-right row; comment shapes use
             // Embedded.Row instead.
             if( this._sheet.HasShapes)
             {
                 foreach(Shape shape in this._sheet.m_Shapes)
                 {
                     if( shape.IsInGroup )
                     {
                         continue;
                     }
                     int rTemp = 0;
                     switch( shape.MsoDrawingType )
                     {
                         case Aspose.Cells.Drawing.MsoDrawingType.Comment:
                             rTemp = ((Aspose.Cells.Drawing.CommentShape)shape).Embedded.Row;
                             break;
                         default:
                             rTemp = shape.LowerRightRow;
                             break;
                     }
                     
                     if( rTemp > maxDataRow ) {
                         maxDataRow = rTemp;
                     }
                 }
             }

            return maxDataRow > 1048575 ? 1048575 : maxDataRow;
        }
        /// <summary>
        /// True when any cell in the row has a custom style that IsWriteStyle accepts against the
        /// workbook default style.
        /// </summary>
        private bool ContainsStylesInRowObj(Row r)
        {
            IEnumerator cellEnu = r.GetEnumerator();
            while (cellEnu.MoveNext())
            {
                Cell cell = (Cell)cellEnu.Current;
                if (cell.HasCustomStyle && IsWriteStyle(cell.Column, cell.XFIndexRead, this._sheet.Sheets.DefaultStyle))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// For each row, the rightmost non-null cell sets the candidate column, widened when its
        /// unwrapped text spills past the column. A styled empty cell to its right counts only if
        /// its style would be written. Merged areas and shapes then raise the result, which is
        /// clamped to 16383, the last column index of a 16,384-column sheet.
        /// </summary>
        private int CountMaxColumn()
        {
            Aspose.Cells.Cells cells = this._sheet.Cells;
            int maxDataColumn = 0;
            for (int i = 0; i < cells.Rows.Count; i++)
            {
                Row r = cells.Rows.GetRowByIndex(i);
                int firstCol = -1;
                for (int cc_k = r.CellCount - 1; (cc_k >= 0); cc_k--)
                {
                    Cell objRowCell = r.GetCellByIndex(cc_k);
                    if (firstCol == -1)
                    {
                        firstCol = objRowCell.Column;
                    }
                    if (objRowCell.Type != Aspose.Cells.CellValueType.IsNull)
                    {
                        int rightCol = objRowCell.Column;
                        Style objRowCellStyle = objRowCell.GetRefStyle();
                        // Only unwrapped strings can overflow. The text width is the sum of the
                        // rich-text run widths, the widest line for multi-line text, or the width
                        // of the whole string.
                        if (!objRowCellStyle.IsTextWrapped && objRowCell.Type == Aspose.Cells.CellValueType.IsString)
                        {
                            string strText = objRowCell.StringValue;
                            int cWidthPix = 0;
                            if (objRowCell.IsRichText())
                            {
                                System.Collections.ArrayList formatList = objRowCell.GetFormatRuns();
                                for (int f = 0; f < formatList.Count; f++)
                                {
                                    DataFormatRun formatRun = (DataFormatRun)formatList[f];
                                    formatRun.WidthInPixel = _expHelper.FontMetrics.GetWidthPrintView(formatRun.Font, formatRun.Text);
                                    cWidthPix += formatRun.WidthInPixel;
                                }
                            }
                            else
                            {
                                if (strText.IndexOf('\n') != -1)
                                {
                                    string[] strArr = strText.Split('\n');
                                    for (int n = 0; n < strArr.Length; n++)
                                    {
                                        int strLen = _expHelper.FontMetrics.GetWidthPrintView(objRowCellStyle, strArr[n]);
                                        if (strLen > cWidthPix)
                                        {
                                            cWidthPix = strLen;
                                        }
                                    }
                                }
                                else
                                {
                                    cWidthPix = _expHelper.FontMetrics.GetWidthPrintView(objRowCellStyle, strText);
                                }
                            }
                            int cellWidth = GetColumnWidthPixel(rightCol);
                            // A column width of 0 skips the overflow check. The spill is limited
                            // to 128 columns past the cell and is not computed once the current
                            // maximum is already that far right.
                            if (cellWidth != 0 && cWidthPix > cellWidth)
                            {
                                const int maxcellWid = 128;
                                if (maxDataColumn < rightCol + maxcellWid)
                                {
                                    // Centered text spills to both sides, so only half of the
                                    // extra width is counted to the right. For text 300 px wide in
                                    // a 100 px column, 200 px spill, or 100 px when centered.
                                    int remainWidth = cWidthPix - cellWidth;
                                    if (objRowCellStyle.HorizontalAlignment ==TextAlignmentType.Center)
                                        remainWidth /= 2;
                                    int[] wids = {rightCol + 1, 0,remainWidth};
                                    // The accessor is given the next column index and the extra
                                    // width, and wids[0] is read back as the last column the text
                                    // reaches.
                                    objRowCell.InCells.ColumnWidthAccessor.GetColumnByPixelWidth(wids);
                                    int maxCol = wids[0];
                                    if (maxCol > rightCol)
                                    {
                                        if (maxCol > rightCol + maxcellWid)
                                        {
                                            rightCol = rightCol + maxcellWid;
                                        }
                                        else
                                        {
                                            // In Remove mode, each hidden column of nonzero width
                                            // between the cell and the reached column lowers the
                                            // result by one.
                                            if (_expHelper.HtmlSaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
                                            {
                                                int endi = Math.Min(maxCol, _sheet.Cells.Columns.Count-1);
                                                for (int i2 = rightCol+1; i2 <= endi ; i2++)
                                                {
                                                    if(_sheet.Cells.Columns[i2].IsHidden && _sheet.Cells.Columns[i2].Width>0)
                                                    maxCol--;
                                                }
                                            }
                                            rightCol = maxCol;
                                        }
                                    }
                                }
                            }

                        }
                        if (maxDataColumn < rightCol)
                            maxDataColumn = rightCol;
                        // The rightmost value decides the row, so the scan of this row stops here.
                        break;
                    }
                    if (maxDataColumn < objRowCell.Column)
                    {                        
                        if (this.IsWriteStyle(objRowCell.Column, objRowCell.XFIndex,_expHelper.DefaultStyleCopy))
                        {
                            maxDataColumn = objRowCell.Column;
                            break;
                        }
                    }
                }
            }
            MergedCellsCollection ma = _sheet.Cells.mergeAreaList;
            if (ma != null)
            {
                for (int i = 0; i < ma.Count; i++)
                {
                    CellArea ca = ma[i];
                    // A merged area raises the maximum only when its bottom-right cell has a style
                    // that would be written.
                    if (maxDataColumn < ca.EndColumn && maxDataColumn <= _sheet.Workbook.MaxColumnIndex && NeedWriteCellarea(ca))
                        maxDataColumn = ca.EndColumn;
                }
            }
            if( this._sheet.HasShapes)
            {
                int tmp;
                for(int i=0;i<this._sheet.m_Shapes.Count;i++)
                {
                    Shape shape=this._sheet.m_Shapes[i];
                    // Comment shapes, zero-size shapes and grouped shapes do not widen the table;
                    // other shapes reach their lower-right column.
                    if( (shape is Aspose.Cells.Drawing.CommentShape) 
                        || shape.ActualRect.Width == 0
                        || shape.ActualRect.Height == 0 )
                    {
                        continue;
                    }
                    if( shape.IsInGroup )
                    {
                        continue;
                    }
                    
                        tmp= shape.LowerRightColumn;
                     
                    if( tmp > maxDataColumn ) {
                        maxDataColumn = tmp>16383?16383:tmp;
                    }
                }
            }
            
            return maxDataColumn > 16383?16383 : maxDataColumn;
        }
        /// <summary>
        /// Judges a merged area by the style of its bottom-right cell.
        /// </summary>
        private bool NeedWriteCellarea(CellArea area)
        {
            int xfIndex = _sheet.Cells.GetCellXFIndex(area.EndRow, area.EndColumn);
            Style defaultStyle = _sheet.Sheets.DefaultStyle;
            return IsWriteStyle(area.EndColumn, xfIndex, defaultStyle);
        }
        /// <summary>
        /// Columns at index 5000 or beyond, and negative XF indexes, always return false, so styles
        /// alone never widen the table past column 4999.
        /// </summary>
        internal bool IsWriteStyle(int cellColumn, int xfIndex, Style defaultStyle)
        {
            if (cellColumn >= 5000 || xfIndex < 0)
            {
                return false;
            }
            if (WriteXfMap[xfIndex] != null)
            {
                return true;
            }

            Style style = _sheet.Sheets.StylePool.GetRefStyle(xfIndex);
            if (style == null)
            {
                return false;
            }
            bool result = HTMLUtil.IsWriteStyle(style, defaultStyle);
            if (result)
            {
                WriteXfMap[xfIndex] = Constants.True;
            }
            return result;
        }
        /// <summary>
        /// Hidden columns get a width of 0 and IsHidden set. A column with XF index 15 and the
        /// sheet's standard pixel width is marked as a default column.
        /// </summary>
        private HTMLHelperCol GetDataColInfoByColumn(Column col)
        {
            HTMLHelperCol colInfo = new HTMLHelperCol();
            colInfo.ColIdx = col.Index;
            colInfo.StyleIdx = col.XFIndex;
            colInfo.Style = col.GetRefStyle();
            colInfo.Width = GetColumnWidthPixel(col.Index);
            if (col.IsHidden)
            {
                colInfo.IsHidden = true;
                colInfo.Width = 0;
            }
            if (col.XFIndex == 15 && colInfo.Width == _sheet.Cells.StandardWidthPixels)
            {
                colInfo.IsDefaultCol = true;
            }
            return colInfo;
        }
        /// <summary>
        /// Used for columns that have no column object: XF 15, the workbook default style and the
        /// standard width.
        /// </summary>
        private HTMLHelperCol GetDataColInfoByIndex(int colIdx)
        {
            HTMLHelperCol colInfo = new HTMLHelperCol();
            colInfo.ColIdx = colIdx;
            colInfo.StyleIdx = 15;
            colInfo.Style = _sheet.InnerWorkbook.DefaultStyle;
            colInfo.Width = _sheet.Cells.StandardWidthPixels;
            colInfo.IsDefaultCol = true;
            return colInfo;
        }
        /// <summary>
        /// GetPosition returns a negative value when no column object exists for colIdx.
        /// </summary>
        private HTMLHelperCol GetDataCol(int colIdx)
        {
            int index = _sheet.Cells.Columns.GetPosition(colIdx);
            if (index < 0)
                return GetDataColInfoByIndex(colIdx);
            Column col = _sheet.Cells.Columns.GetColumnByIndex(index);
            return GetDataColInfoByColumn(col);
        }
        /// <summary>
        /// Groups the columns up to _maxColumnIdx into runs that IsSpanable accepts, each run
        /// stored once with its Span. Hidden columns in Remove mode are skipped without closing the
        /// current run, so columns on both sides of them can share one entry. Outside print-area
        /// mode the loop starts at column 0, not at StartColIndex.
        /// </summary>
        private void InitColInfoList()
        {
            HTMLHelperCol curDataCol = null;
            int curColIdx = 0;
            int curSpan = 0;
            
            if (ExportPrintAreaOnly)
            {
                curColIdx = PrintArea.StartColumn;
            }
            for (int i = curColIdx; i <= _maxColumnIdx; i++)
            {
                HTMLHelperCol dataCol = GetDataCol(i);
                if (dataCol.IsHidden && _expHelper.HtmlSaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
                {
                }
                else if (curDataCol != null && curDataCol.IsSpanable(dataCol))
                {
                    curDataCol.Span++;
                }
                else
                {
                    if (curDataCol != null)
                        _colInfoList.Add(curDataCol);
                    curDataCol = dataCol;
                }
            }
            if (curDataCol != null)
                _colInfoList.Add(curDataCol);
        }
     
        internal long TableWidthPx
        {
            get { return _tableWidthPx; }
            set { _tableWidthPx = value; }
        }
        internal System.Collections.ArrayList ColInfoList
        {
            get { return _colInfoList; }
        }


        /// <summary>
        /// Skips a hyperlink whose area equals one already in the list. Callers add links from the
        /// end of each collection, so for two links on the same area the later one in the
        /// collection is kept. Sheet links are added before formula links and take precedence over
        /// them.
        /// </summary>
        private static void AddHref(Hyperlink href, System.Collections.ArrayList hrefArr)
        {
            bool flag = false;
            for (int j = hrefArr.Count - 1; j >= 0; j--)
            {
                if (((Aspose.Cells.Hyperlink)hrefArr[j]).area.Equals(href.area))
                {
                    flag = true;
                    break;
                }

            }
            if (!flag)
            {
                hrefArr.Add(href);
            }
        }
        private void InitHrefList()
        {
            Aspose.Cells.HyperlinkCollection hrefs = _sheet.m_Hyperlinks;
            // Formula-created hyperlinks are looked up by this sheet's index in the helper's
            // per-sheet array, and the entry may be null.
            Aspose.Cells.HyperlinkCollection hrefsF = _expHelper.HyperlinkCollectionsFromFormula[_SheetIndex];
            int size = hrefs.Count;
            // When neither source has links, the list stays null and GetHelperRow skips all
            // hyperlink work.
            if (size + (hrefsF == null ? 0 : hrefsF.Count) == 0)
                _sortedHrefList = null;
            else
            {
                ArrayList _sortedList = new ArrayList();
                for (int i = size - 1; i >= 0; i--)
                {
                    Hyperlink href = hrefs[i];
                    AddHref(href, _sortedList);
                }
                if (hrefsF != null)
                {
                    for (int i = hrefsF.Count - 1; i >= 0; i--)
                    {
                        Hyperlink href = hrefsF[i];
                        AddHref(href, _sortedList);
                    }
                }
                // SetHrefToDataRow relies on this order when it stops at the first link that
                // starts below the current row.
                System.Collections.IComparer cp = new HTMLHelperHyperLinkICompare();
                _sortedList.Sort(cp);
                _sortedHrefList = new ArrayList(_sortedList.Count);
                for (int i = 0; i < _sortedList.Count; i++)
                    _sortedHrefList.Add(_sortedList[i]);
            }
        }
        /// <summary>
        /// Keeps only the workbook hyperlinks whose parsed address names this sheet, and sorts
        /// their target areas. If none match, the list stays null.
        /// </summary>
        private void InitHrefTargetList()
        {
            
            System.Collections.ArrayList href = _expHelper.GetWorkBookAllInnerHrefs();
            int allCount=href.Count;
            if (allCount == 0)
            {
                _sortedHrefTargetList = null;
            }
            else
            {
                CellArea[] areas = new CellArea[allCount];
                int count = 0;
                for (int i = 0; i < allCount; i++)
                {
                    Hyperlink h = (Hyperlink)href[i];
                    string name;
                    CellArea area;
                    if (HTMLUtil.ParseHrefAddress(_expHelper.Workbook.Worksheets,h, out name, out area) && (name == _sheet.Name))
                    {
                        areas[count] = area;
                        count++;
                    }
                }
                if (count == 0)
                {
                    return;
                }
                // The array is sized for every workbook link, so only its first count slots are
                // sorted and copied.
                System.Collections.IComparer icompare = new HTMLHelperCellAreaICompare(0);
                System.Array.Sort(areas, 0, count, icompare);
                _sortedHrefTargetList = new System.Collections.ArrayList(count);
                for (int i = 0; i < count; i++)
                {
                    _sortedHrefTargetList.Add(areas[i]);
                }
            }
        }
        /// <summary>
        /// A merged area whose first row object is hidden is split into pieces; when there is more
        /// than one piece, the last piece gets the first as its Header. Other areas are inserted
        /// whole.
        /// </summary>
        private void InitSortedMergedCellList()
        {
            MergedCellsCollection caCollection = _sheet.Cells.mergeAreaList;
            System.Collections.IComparer ico = new HTMLHelperCellAreaICompare(1);
            int size = caCollection.Count;
            if (size == 0)
            {
                _sortedMergedAreaList = null;
            }
            else
            {
                _sortedMergedAreaList = new System.Collections.ArrayList();
                for (int i = 0; i < size; i++)
                {
                    CellArea ca = caCollection[i];
                    if (IsHiddenHeadRows(ca))
                    {
                        ArrayList list = SplitArea(CellArea.CreateCellArea(ca)); 
                        int count = list.Count;
                        HtmlMergedArea head = null;
                        for (int j = 0; j < count; j++)
                        {
                            CellArea ecca = (CellArea)list[j];
                            HtmlMergedArea hma = new HtmlMergedArea(ecca);
                            InitMergedArea(hma, ico);
                            if (j == 0)
                            {
                                head = hma;
                            }
                            else if (j == count - 1 && count > 1)
                            {
                                hma.Header = head;
                                head = null;
                            }
                        }
                    }
                    else
                    {
                      InitMergedArea(new HtmlMergedArea(ca), ico);
                    }
                }
            }
        }
        /// <summary>
        /// Inserts in sorted order by binary search, and drops an area the comparer finds equal to
        /// an existing one. BinarySearch returns the bitwise complement of the insertion point when
        /// the item is absent, so -i - 1 recovers it: a result of -3 means insert at index 2.
        /// </summary>
        private void InitMergedArea(HtmlMergedArea ca, System.Collections.IComparer caComparer)
        {
            int i = _sortedMergedAreaList.BinarySearch(ca, caComparer);
            if (i > -1)
            {
                
                return;
            }
            i = -i - 1;
            if (i >= _sortedMergedAreaList.Count)
            {
                _sortedMergedAreaList.Add(ca);
            }
            else
            {
                _sortedMergedAreaList.Insert(i, ca);
            }
        }
        /// <summary>
        /// Collects the merged areas covering this row into dr.MergedAreaList, ordered by start
        /// column. dr.EndRow is set to the furthest end row among them, or to the row itself when
        /// none cover it. The scan stops at the first area that starts below the row. Areas ending
        /// above the row are removed, and single-row areas are removed once used, so later rows
        /// never see them.
        /// </summary>
        private void SetMergeInfoToDataRow(HTMLHelperRow dr)
        {
            int i;
            int rowIdx, lastEndRow, lastEndColumn;
            CellArea ca;
            HtmlMergedArea hma;
            rowIdx = dr.RowIndex;
            lastEndRow = rowIdx;
            lastEndColumn = -1;
            dr.MergedAreaList=new System.Collections.Generic.List<HtmlMergedArea> (_sortedMergedAreaList.Count);
            for (i = 0; i < _sortedMergedAreaList.Count; i++)
            {
                hma = (HtmlMergedArea)_sortedMergedAreaList[i];
                ca = hma.CellArea;
                if (rowIdx < ca.StartRow)
                {
                    break;
                }
                else if (rowIdx <= ca.EndRow)
                {
                    // An area starting left of the last appended area's end column is inserted
                    // before the first collected area that starts further right.
                    if (ca.StartColumn < lastEndColumn)
                    {
                        int j;
                        for (j = 0; j < dr.MergedAreaList.Count; j++)
                        {
                            CellArea ca2 = dr.MergedAreaList[j].CellArea;
                            if (ca2.StartColumn > ca.StartColumn)
                            {
                                dr.MergedAreaList.Insert(j, hma);
                                break;
                            }
                        }
                    }
                    else
                    {
                        dr.MergedAreaList.Add(hma);
                        lastEndColumn = ca.EndColumn;
                    }
                    if (ca.StartRow == ca.EndRow)
                    {
                        // RemoveAt(i--) keeps the loop on the element that moved into the removed
                        // slot.
                        _sortedMergedAreaList.RemoveAt(i--);
                    }
                    else if (ca.EndRow > lastEndRow)
                    {
                        lastEndRow = ca.EndRow;
                    }
                }
                else
                {
                    _sortedMergedAreaList.RemoveAt(i--);
                }
            }
            dr.EndRow = lastEndRow;
            // Null signals that no merged areas remain, so GetHelperRow stops calling this method.
            if (_sortedMergedAreaList.Count == 0)
                _sortedMergedAreaList = null;
        }
        /// <summary>
        /// Moves every target area that covers the row into dr.HrefTargetList and discards the
        /// areas that end above it. An area spanning several rows is attached only to the first
        /// requested row it covers.
        /// </summary>
        private void SetHrefTargetToDataRow(HTMLHelperRow dr)
        {
            int i;
            int rowIdx;
            rowIdx = dr.RowIndex;
            
            dr.HrefTargetList = new System.Collections.ArrayList(_sortedHrefTargetList.Count);
            for (i = 0; i < _sortedHrefTargetList.Count; i++)
            {
                CellArea ca = (CellArea)_sortedHrefTargetList[i];
                if (rowIdx < ca.StartRow)
                {
                    break;
                }
                else if (rowIdx <= ca.EndRow)
                {
                    dr.HrefTargetList.Add(ca);
                    _sortedHrefTargetList.RemoveAt(i--);
                }
                else
                {
                    _sortedHrefTargetList.RemoveAt(i--);
                }
            }
            if (_sortedHrefTargetList.Count == 0)
                _sortedHrefTargetList = null;
        }
        /// <summary>
        /// Attaches at most one filter per call, the first whose range starts on this row, and
        /// removes it from the queue.
        /// </summary>
        private void SetAutoFilterToDataRow(HTMLHelperRow dr)
        {
            for (int i = 0; i < this._filters.Count; i++)
            {
                AutoFilter af = _filters[i];
                if (af.rangeArea.StartRow == dr.RowIndex)
                {
                    if (dr._filters == null)
                    {
                        dr._filters = new System.Collections.Generic.List<AutoFilter>();
                    }
                    dr._filters.Add(af);
                    _filters.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// Hyperlinks with an empty address stay in the queue and are skipped. A covering link is
        /// moved to the row. When it has the same area as the last link added, that entry takes its
        /// address instead of gaining a duplicate. A link goes only to the first requested row it
        /// covers.
        /// </summary>
        private void SetHrefToDataRow(HTMLHelperRow dr)
        {
            int i;
            int rowIdx;
            rowIdx = dr.RowIndex;
            dr.HrefList = new System.Collections.ArrayList(_sortedHrefList.Count);
            for (i = 0; i < _sortedHrefList.Count; ++i )
            {
                
                Hyperlink h = (Hyperlink)_sortedHrefList[i];
                if (string.IsNullOrEmpty(h.address)) continue;
                CellArea ca= h.Area;
                if (rowIdx < ca.StartRow)
                {
                    break;
                }
                else if (rowIdx <= ca.EndRow)
                {
                    bool notRepeat = true;
                    if (dr.HrefList.Count > 0)
                    {
                        Hyperlink he = ((Hyperlink)dr.HrefList[dr.HrefList.Count - 1]);
                        if (he.area.Equals(h.area))
                        {
                            he.address = h.address;
                            notRepeat = false;
                        }
                    }
                    if (notRepeat)
                    {
                        dr.HrefList.Add(h);
                    }
                    _sortedHrefList.RemoveAt(i--);
                }
                else
                {
                    _sortedHrefList.RemoveAt(i--);
                }
            }
            if (_sortedHrefList.Count == 0)
                _sortedHrefList = null;
        }
        /// <summary>
        /// Moves to the row each shape whose top row equals it, and drops shapes whose top row lies
        /// above it. A shape that starts further down is taken early when dr.EndRow reaches its top
        /// row and a merged area of this row contains the shape's top-left cell. With BottomRow not
        /// above TopRow, the tests reduce to StartRow &lt;= TopRow &lt;= EndRow and StartColumn
        /// &lt;= LeftColumn &lt;= EndColumn. Without such a row span, the scan stops at that shape.
        /// </summary>
        private void SetShapeToDataRow(HTMLHelperRow dr)
        {
            int i;
            int rowIdx;
            rowIdx = dr.RowIndex;
            dr.ShapeList = new ArrayList();
            for (i = 0; i < _sortedShapeList.Count; i++)
            {
                HTMLExpShapeInfo shapeInfo = (HTMLExpShapeInfo)_sortedShapeList[i];
                if (rowIdx == shapeInfo.TopRow)
                {
                    _sortedShapeList.RemoveAt(i--);
                    dr.ShapeList.Add(shapeInfo);
                }
                else if (rowIdx < shapeInfo.TopRow)
                {
                    if (dr.EndRow >= shapeInfo.TopRow && dr.MergedAreaList!=null)
                    {
                        for (int j = 0; j < dr.MergedAreaList.Count; j++)
                        {
                            CellArea ca = dr.MergedAreaList[j].CellArea;
                            if (ca.StartRow <= shapeInfo.TopRow && (ca.EndRow >= shapeInfo.BottomRow || (ca.EndRow >= shapeInfo.TopRow && ca.EndRow < shapeInfo.BottomRow)) && ca.StartColumn <= shapeInfo.LeftColumn
                                && (ca.EndColumn >= shapeInfo.RightColumn || (ca.EndColumn < shapeInfo.RightColumn && ca.EndColumn >= shapeInfo.LeftColumn)))
                            {
                                _sortedShapeList.RemoveAt(i--);
                                dr.ShapeList.Add(shapeInfo);
                                break;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else if (rowIdx > shapeInfo.TopRow)
                {
                    _sortedShapeList.RemoveAt(i--);
                }
            }
            if (_sortedShapeList.Count == 0)
                _sortedShapeList = null;
        }
        /// <summary>
        /// Builds the row helper and hands it the queued items for its row. Merge info is assigned
        /// first because SetShapeToDataRow reads dr.EndRow and dr.MergedAreaList. Every queue drops
        /// the entries that end above the row, so callers must request rows in ascending order; a
        /// null queue means nothing is left to assign.
        /// </summary>
        internal HTMLHelperRow GetHelperRow(Row row, int rowIdx,int rowPos)
        {
            HTMLHelperRow dr = new HTMLHelperRow(_expHelper, this, row, rowIdx, _expHelper.HtmlSaveOptions,rowPos);
            if (_sortedMergedAreaList != null)
            {
                SetMergeInfoToDataRow(dr);
            }
            if (_sortedHrefList != null)
            {
                SetHrefToDataRow(dr);
            }
            if (_sortedHrefTargetList != null)
            {
                SetHrefTargetToDataRow(dr);
            }
            if (_sortedShapeList != null)
                SetShapeToDataRow(dr);
            if (_filters != null)
            {
                SetAutoFilterToDataRow(dr);
            }
            return dr;
        }

        /// <summary>
        /// Pixel height of the rows from RowIdx to endRow, as reported by the sheet's row height
        /// accessor.
        /// </summary>
        internal int CalculateHeightPixels(int RowIdx,int endRow)
        {
            return this.Sheet.Cells.Rows.RowHeightAccessor.GetRowHeightPixel(RowIdx,endRow);
        }

        /// <summary>
        /// Pixel width of the columns from startCol to endCol, taken from the column width
        /// accessor.
        /// </summary>
        internal int GetColumnsWidthPixel(int startCol, int endCol)
        {
            int result = this._sheet.Cells.ColumnWidthAccessor.GetColumnWidthPixel(startCol,endCol);
            return result;
        }

        /// <summary>
        /// Pixel width of a single column. A hidden column yields 0 here, which CountMaxColumn uses
        /// to skip the overflow check.
        /// </summary>
        internal int GetColumnWidthPixel(int colIdx)
        {
            return this._sheet.Cells.ColumnWidthAccessor.GetColumnWidthPixel(colIdx);
        }
       
        #region IDisposable 成员

        /// <summary>
        /// Releases the queues and caches so they can be collected; ColInfoList returns null
        /// afterwards. The sheet and export-helper references stay in place.
        /// </summary>
        public void Dispose()
        {
            this.WriteXfMap = null;
            HiddenColSpans = null;
            this._ExportedShapeInfos = null;
            this._sortedMergedAreaList = null;
            this._sortedHrefList = null;
            this._sortedHrefTargetList = null;
            this._sortedShapeList = null;
            this._filters = null;
            this._colInfoList = null;
            this._commentsTable = null;
            this.sheetRefNames = null;
            this.ShrinkToFitTds = null;
        }

        #endregion
    }

}
