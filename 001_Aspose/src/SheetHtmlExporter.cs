/*
 * Prepares one worksheet for HTML output: the constructor fixes the row and column range, then
 * gathers position-sorted lists of shape and sparkline images, merged areas, hyperlinks, internal
 * link targets, column groups and the autofilter, since shape filtering and column grouping read
 * that range. CreateRowContext is then called per row; its Assign methods move items touching the
 * row onto the row writer and drop items above it, so the lists shrink to null and rows must come
 * in ascending order. Styles added to the workbook pool during preparation are copied into the
 * shared context's pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Pivot;

/// <summary>
/// One instance is built per worksheet from the shared ExportContext6 and the save options; since
/// handing items to a row removes them from the lists, an instance serves only one pass over the
/// rows.
/// </summary>
internal sealed class SheetHtmlExporter : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Worksheet worksheet;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int sheetIndex;

    /// <summary>
    /// Merged areas wrapped in CellAreaHolder, kept sorted by CellAreaComparer(1) with no two equal
    /// entries; null when the sheet has no merges and again once every span has been handed out.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList CellSpans;

    /// <summary>
    /// Hyperlinks from the sheet and from the context's extra links, one per area, sorted by
    /// HyperlinkAreaComparer; AssignHyperlinks removes entries as rows pass and sets this to null
    /// when nothing is left.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList hyperlinks;

    /// <summary>
    /// Holds the sheet's autofilter until the row where its range starts takes it in
    /// AssignAutoFilter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<AutoFilter> AutoFilters;

    /// <summary>
    /// Areas of this sheet that the workbook's internal hyperlinks point to, sorted by
    /// CellAreaComparer(0); each is handed to one row and then removed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList linkTargets;

    /// <summary>
    /// Shape and sparkline anchors kept in ShapeAnchor.CompareTo order by InsertShapeItem; created
    /// on the first insert, so it stays null when no shape or sparkline was collected.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList ShapeItems;

    /// <summary>
    /// Inclusive index of the last row to export; without an export area it comes from FindLastRow
    /// and may be widened by ExtendLastRow.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int lastRow;

    /// <summary>
    /// Inclusive last column; starts at -1 and is set in the constructor from the export area or
    /// from FindLastColumn plus the adjustments there.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int lastColumn = -1;

    /// <summary>
    /// Stays 0 unless an export area supplies it or leading hidden columns are skipped in Remove
    /// mode.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int FirstColumn;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int FirstRow;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int LinkedRow = -1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal ExportContext6 Context;

    /// <summary>
    /// Style indexes already known to have a visible fill, filled by HasMatchingStyle; only
    /// positive results are stored, so a style without fill is checked again on every call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Hashtable matchedStyles;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long streamLength;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int Offset;

    /// <summary>
    /// Created only when the sheet has more than 4096 shapes; holds up to 65 written anchors so
    /// later shapes with the same settings can reuse an image target instead of being rendered
    /// again.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<ShapeAnchor> RecentImages;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IndexList Writer;

    /// <summary>
    /// Comments of the sheet keyed by the cell name from CellsHelper.CellIndexToName, each wrapped
    /// with the sheet index and a one-based comment number.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable CommentItems;

    /// <summary>
    /// State stored in the context under this sheet's name, or null; the constructor removes it
    /// from the context, so it is taken only once.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable SavedSheetState;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<string> StyleNames;

    /// <summary>
    /// Column indexes flagged by BuildColumnGroups, each mapped to true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable OverflowColumns;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<HtmlCell> PendingItems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ImageCounter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int[] Offsets;

    /// <summary>
    /// Runs of adjacent columns with equal CellStyleKey, built by BuildColumnGroups in column
    /// order; a key's version is raised once for each further column it absorbs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList columnGroups = new ArrayList();

    /// <summary>
    /// Starts from the save options' MergeEmptyTdType and is forced to MergeForcely by
    /// UpdateEmptyCellMerge on very wide or very tall sheets.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal MergeEmptyTdType EmptyCellMerge;

    /// <summary>
    /// True only when ResolveExportArea found an explicit or print area; exportArea is filled from
    /// computed bounds even when this is false, so IsExportAreaSet is what tells the two cases
    /// apart.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasExportArea;

    /// <summary>
    /// The cell range to export: the explicit area when hasExportArea is true, otherwise the bounds
    /// computed in the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CellArea exportArea;

    /// <summary>
    /// Every preparation step runs here in an order later steps depend on: the export range is
    /// fixed first, because CollectShapes filters shapes against exportArea and BuildColumnGroups
    /// walks columns up to lastColumn, and the pivot steps run before the range is measured.
    /// </summary>
    internal SheetHtmlExporter(ExportContext6 context, Worksheet sheet, HtmlSaveOptions options)
    {
        matchedStyles = new Hashtable();
        Writer = new IndexList();
        worksheet = sheet;
        AutoFilters = new List<AutoFilter>();
        sheetIndex = sheet.Index;
        Context = context;
        StyleNames = new List<string>();
        OverflowColumns = new Hashtable();
        PendingItems = new List<HtmlCell>();
        // The saved state is looked up by sheet name and then removed from the context, so a
        // second exporter for the same sheet gets null.
        SavedSheetState = (Hashtable)context.GetSheetStates()[GetWorksheet().Name];
        EmptyCellMerge = options.MergeEmptyTdType;
        if (SavedSheetState != null)
        {
            context.GetSheetStates().Remove(sheet.Name);
        }
        int columnIndex;
        Column lastColumnEntry;
        int lastHiddenColumn;
        int styleIndex;
        Range displayRange;
        string sheetKey;
        // Pool size before preparation; styles appended during the steps below get indexes at or
        // above this count and are copied into Context.StylePool at the end.
        int styleCount = sheet.Workbook.Worksheets.GetStylePool().GetCount();
        hasExportArea = ResolveExportArea(options);
        LoadComments();
        // Pivot data is calculated and, in Remove mode, pivot tables whose columns are all hidden
        // are deleted from the worksheet's own list, both before the range is measured below.
        RefreshPivotTables(worksheet);
        RemoveHiddenPivotTables(options);
        // An explicit or print area gives all four bounds directly, with no widening and no
        // hidden-column trimming.
        if (hasExportArea)
        {
            lastColumn = exportArea.EndColumn;
            lastRow = exportArea.EndRow;
            FirstColumn = exportArea.StartColumn;
            FirstRow = exportArea.StartRow;
        }
        else
        {
            // Without an export area the last row and column come from content and are then
            // widened toward the sheet's MaxDisplayRange only by small steps, as ExtendLastRow and
            // ExtendLastColumn allow.
            lastRow = FindLastRow();
            displayRange = worksheet.Cells.MaxDisplayRange;
            ExtendLastRow(displayRange);
            lastColumn = FindLastColumn();
            ExtendLastColumn(displayRange);
            // If the last stored column entry is hidden and its index is above 1, lastColumn is
            // set to the column before it, whether that is lower or higher than the measured
            // value; a hidden entry at index 10 gives lastColumn 9.
            lastColumnEntry = worksheet.Cells.Columns.GetLastColumn();
            if (lastColumnEntry != null && lastColumnEntry.IsHidden && lastColumnEntry.Index > 1)
            {
                lastColumn = lastColumnEntry.Index - 1;
            }
            // In Remove mode hidden columns at the left edge are skipped: the loop walks from
            // column 0 while each column is hidden, so with columns 0, 1 and 2 hidden and 3
            // visible lastHiddenColumn ends at 2 and FirstColumn becomes 3.
            if (options.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
            {
                lastHiddenColumn = -1;
                for (columnIndex = 0; columnIndex < lastColumn; columnIndex++)
                {
                    if (!worksheet.Cells.Columns[columnIndex].IsHidden || columnIndex - lastHiddenColumn != 1)
                    {
                        break;
                    }
                    lastHiddenColumn = columnIndex;
                }
                if (lastHiddenColumn > -1)
                {
                    FirstColumn = lastHiddenColumn + 1;
                }
            }
            // The computed bounds are stored as exportArea too, so later code can read a single
            // area, while hasExportArea stays false.
            exportArea = Aspose.Cells.CellArea.CreateCellArea(FirstRow, FirstColumn, lastRow, lastColumn);
        }
        // Shape and sparkline images are produced only when they have somewhere to go: an output
        // directory or inline Base64 data.
        if (Context.OutputDirectory != null || Context.SaveOptions.ExportImagesAsBase64)
        {
            // The invariant-culture sheet index becomes part of each generated image file name.
            sheetKey = EnumStringConverter.ToInvariantString(worksheet.Index);
            CollectShapes(sheetKey);
            CollectSparklines(sheetKey);
        }
        // Runs after the bounds are final, since it tests lastColumn and lastRow.
        UpdateEmptyCellMerge(options);
        // These collectors fill the lists that CreateRowContext later reads, so they finish before
        // any row is requested.
        CollectMergedAreas();
        CollectHyperlinks();
        CollectLinkTargets();
        BuildColumnGroups();
        CollectAutoFilter();
        // Copies only the styles appended since styleCount was taken; a pool growing from 40 to 43
        // entries copies indexes 40, 41 and 42.
        styleIndex = styleCount;
        for (; styleIndex < sheet.Workbook.Worksheets.GetStylePool().GetCount(); styleIndex++)
        {
            Context.StylePool.AddStyle(sheet.Workbook.Worksheets.GetStylePool().GetStyle(styleIndex));
        }
    }

    /// <summary>
    /// Only a sheet that reports an autofilter adds it; otherwise AutoFilters stays empty.
    /// </summary>
    private void CollectAutoFilter()
    {
        if (worksheet.HasAutofilter)
        {
            AutoFilters.Add(worksheet.AutoFilter);
        }
    }

    /// <summary>
    /// Turns a merged area whose first rows are hidden into pieces: the list starts with the whole
    /// area, and SplitInto on the hidden leading block, with argument 0, updates that list;
    /// CollectMergedAreas stores whatever pieces result.
    /// </summary>
    private ArrayList SplitHiddenRows(CellArea area)
    {
        CellArea hiddenArea = GetHiddenLeadingRows(area);
        ArrayList parts = new ArrayList();
        parts.Add(area);
        hiddenArea.SplitInto(0, parts);
        return parts;
    }

    /// <summary>
    /// Returns the block of hidden rows at the top of the area. endRow starts one above StartRow
    /// and grows by one for each stored hidden row met before the first visible stored row or the
    /// area's end; with rows 5 and 6 hidden and 7 visible in an area spanning 5 to 10 the result
    /// covers rows 5 to 6. Its only caller runs it after StartsWithHiddenRow returned true, so
    /// FindFirstIndex finds a row.
    /// </summary>
    private CellArea GetHiddenLeadingRows(CellArea area)
    {
        int index;
        int endRow = area.StartRow - 1;
        RowCollection rows = GetWorksheet().Cells.Rows;
        for (index = rows.FindFirstIndex(area.StartRow, area.EndRow); index < rows.Count; index++)
        {
            Row row = rows.GetRowByIndex(index);
            if (row.Index > area.EndRow || !row.IsHidden)
            {
                break;
            }
            if (row.IsHidden)
            {
                endRow++;
            }
        }
        return Aspose.Cells.CellArea.CreateCellArea(area.StartRow, area.StartColumn, endRow, area.EndColumn);
    }

    /// <summary>
    /// Looks only at the first stored row whose index falls in the area's row range, which may lie
    /// below StartRow; false when no stored row falls in that range.
    /// </summary>
    private bool StartsWithHiddenRow(CellArea area)
    {
        RowCollection rows = GetWorksheet().Cells.Rows;
        int index = rows.FindFirstIndex(area.StartRow, area.EndRow);
        if (index == -1)
        {
            return false;
        }
        if (rows.GetRowByIndex(index).IsHidden)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sheets reaching past column 2000 or row 100000 always merge empty cells, whatever the option
    /// asked for.
    /// </summary>
    private void UpdateEmptyCellMerge(HtmlSaveOptions options)
    {
        if (lastColumn > 2000 || lastRow > 100000)
        {
            EmptyCellMerge = MergeEmptyTdType.MergeForcely;
        }
    }

    /// <summary>
    /// Moves lastColumn toward the display range's end column, capped by the index of the last
    /// stored column entry, but only when the step is at most 20 columns. With lastColumn 5,
    /// display end 30 and last entry 18, endColumn is 18, the step is 13 and lastColumn becomes 18;
    /// with display end 40 and no column entries the step is 35 and nothing changes. A null range
    /// uses 1.
    /// </summary>
    private void ExtendLastColumn(Range range)
    {
        int endColumn = ((range == null) ? 1 : range.InternalArea.EndColumn);
        ColumnCollection columns = worksheet.Cells.Columns;
        if (columns.Count > 0)
        {
            int index = columns.GetColumnByIndex(columns.Count - 1).Index;
            endColumn = Math.Min(endColumn, index);
        }
        if (endColumn > lastColumn && endColumn - lastColumn <= 20)
        {
            lastColumn = endColumn;
        }
    }

    /// <summary>
    /// Same rule for rows with a limit of 1000: lastRow 200 and display end 900 give 900, while a
    /// display end of 1500 leaves 200. A null range uses 1.
    /// </summary>
    private void ExtendLastRow(Range range)
    {
        int endRow = ((range == null) ? 1 : range.InternalArea.EndRow);
        if (endRow > lastRow && endRow - lastRow <= 1000)
        {
            lastRow = endRow;
        }
    }

    internal bool IsExportAreaSet()
    {
        return hasExportArea;
    }

    internal CellArea GetExportArea()
    {
        return exportArea;
    }

    /// <summary>
    /// An explicit export area for this sheet wins. Otherwise, when only the print area is to be
    /// exported and the sheet is a regular worksheet, a single print range is used; no print range
    /// or several ranges fall back to measuring content.
    /// </summary>
    private bool ResolveExportArea(HtmlSaveOptions options)
    {
        if (options.HasExportAreaFor(worksheet))
        {
            exportArea = options.ExportArea;
            return true;
        }
        if (!options.ExportPrintAreaOnly || worksheet.Type != SheetType.Worksheet)
        {
            return false;
        }
        Range[] ranges = worksheet.GetPrintSettings().GetPrintAreaRanges(false);
        if (ranges == null || ranges.Length > 1)
        {
            return false;
        }
        exportArea = ranges[0].ToCellArea();
        return true;
    }

    /// <summary>
    /// Creates CommentItems even when there are no comments, so it is not null after construction.
    /// Hashtable.Add throws on a repeated key, so at most one comment per cell is expected.
    /// </summary>
    private void LoadComments()
    {
        CommentItems = new Hashtable();
        if (worksheet.CommentList == null || worksheet.CommentList.Count == 0)
        {
            return;
        }
        int count = worksheet.CommentList.Count;
        for (int i = 0; i < count; i++)
        {
            Comment comment = worksheet.CommentList[i];
            // The stored number is i + 1, the comment's one-based position in the sheet's comment
            // list.
            CommentItems.Add(CellsHelper.CellIndexToName(comment.Row, comment.Column), new CellComment(comment, sheetIndex, i + 1));
        }
    }

    /// <summary>
    /// True when every column inside the table's range has a stored entry and it is hidden.
    /// Columns with no entry count as visible.
    /// </summary>
    private bool IsPivotTableHidden(Aspose.Cells.Pivot.PivotTable pivotTable)
    {
        ColumnCollection columns = GetWorksheet().Cells.Columns;
        int count = columns.Count;
        CellArea tableRange = pivotTable.TableRange2;
        int hiddenCount = 0;
        for (int i = 0; i < count; i++)
        {
            Column columnByIndex = columns.GetColumnByIndex(i);
            if (columnByIndex.Index < tableRange.StartColumn)
            {
                continue;
            }
            // This break relies on column entries coming in ascending index order.
            if (columnByIndex.Index > tableRange.EndColumn)
            {
                break;
            }
            if (!columnByIndex.IsHidden)
            {
                return false;
            }
            hiddenCount++;
        }
        // Table columns 2 to 4 with hidden entries at 2, 3 and 4 count 3 of 3 and return true;
        // with no entry at column 3 the count is 2 and the result is false.
        return hiddenCount == tableRange.EndColumn - tableRange.StartColumn + 1;
    }

    /// <summary>
    /// Acts only in Remove mode and deletes from the worksheet's own PivotTableList; the loop runs
    /// backward so RemoveAt does not shift entries still to be visited.
    /// </summary>
    private void RemoveHiddenPivotTables(HtmlSaveOptions options)
    {
        if (worksheet.HasPivotTables() && options != null)
        {
            Aspose.Cells.Pivot.PivotTable pivotTable = null;
            if (options.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove && worksheet.HasPivotTables())
            {
                for (int index = worksheet.PivotTableList.Count - 1; index >= 0; index--)
                {
                    pivotTable = worksheet.PivotTableList[index];
                    if (IsPivotTableHidden(pivotTable))
                    {
                        worksheet.PivotTableList.RemoveAt(index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hidden sheets are skipped; on a visible sheet each pivot table not yet calculated has its
    /// data calculated, and calculated ones are left as they are.
    /// </summary>
    private void RefreshPivotTables(Worksheet sheet)
    {
        if (!sheet.IsVisible || !sheet.HasPivotTables())
        {
            return;
        }
        foreach (Aspose.Cells.Pivot.PivotTable item in sheet.PivotTableList)
        {
            if (!item.IsDataCalculated)
            {
                item.CalculateData();
            }
        }
    }

    internal Worksheet GetWorksheet()
    {
        return worksheet;
    }

    internal int GetLastColumn()
    {
        return lastColumn;
    }

    internal int GetLastRow()
    {
        return lastRow;
    }

    /// <summary>
    /// Writes one embedded image and records its path in the context's image table under
    /// imageIndex. The name joins a fixed prefix, imageIndex padded by CssValueFormatter.PadNumber
    /// to width 3, and the extension for the image type; an unknown type gets a fixed extension and
    /// is treated as JPEG. In Base64 mode only the path is recorded and nothing is written.
    /// </summary>
    private void SaveImage(ImageEntry2 image, int imageIndex, HtmlSaveOptions saveOptions)
    {
        Aspose.Cells.Drawing.ImageType imageType = image.GetImageType();
        string extension = ImageLoader.GetImageTypeName(imageType);
        if (extension == null)
        {
            extension = StringTable.GetString(-301357798);
            imageType = Aspose.Cells.Drawing.ImageType.Jpeg;
        }
        string fileName = StringTable.GetString(-301426464) + CssValueFormatter.PadNumber(imageIndex, 3) + extension;
        string imagePath = Context.ResolveImagePath(fileName);
        // Registered before any writing, so a later shape with the same image index finds the
        // entry and does not save it again.
        Context.GetImageTable().Add(imageIndex, imagePath);
        if (Context.SaveOptions.ExportImagesAsBase64)
        {
            return;
        }
        byte[] data = image.GetData();
        // PNG data is passed through BlobRecordReader; when it yields a payload those bytes are
        // written instead, and any exception there is swallowed so the original bytes are kept.
        if (imageType == Aspose.Cells.Drawing.ImageType.Png)
        {
            try
            {
                BlobRecordReader reader = new BlobRecordReader();
                reader.Load(new MemoryStream(data));
                byte[] payload = reader.GetPayload();
                if (payload != null)
                {
                    data = payload;
                    imageType = Aspose.Cells.Drawing.ImageType.Gif;
                }
            }
            catch
            {
            }
        }
        StreamProviderOptions options = new StreamProviderOptions();
        options.IsImageStream = true;
        options.CustomPath = imagePath;
        Context.StreamProvider.InitStream(options);
        options.StreamInternal.Write(data, 0, data.Length);
        // The stream provider may change the path, so the table keeps the path it reports rather
        // than the requested imagePath.
        Context.GetImageTable()[imageIndex] = Context.ResolveImagePath(options);
        Context.StreamProvider.CloseStream(options);
    }

    /// <summary>
    /// Rejects shapes inside a group, hidden shapes and, in print layout, non-printable shapes.
    /// Size checks reject a shape only when both width and height are zero or below, first for the
    /// stored size and then for the render bounds, so a 0 by 10 shape passes. With
    /// IgnoreInvisibleShapes, rectangles and text boxes with no text, no line and no fill are
    /// rejected too.
    /// </summary>
    private bool IsShapeExportable(Aspose.Cells.Drawing.Shape shape)
    {
        if (shape.IsInGroup || shape.IsHidden || (Context.SaveOptions.IsPrintLayout() && !shape.IsPrintable))
        {
            return false;
        }
        if (shape.Width <= 0 && shape.Height <= 0)
        {
            return false;
        }
        RectangleF bounds = shape.GetRenderBounds();
        if (bounds.Width <= 0f && bounds.Height <= 0f)
        {
            return false;
        }
        if (Context.SaveOptions.IgnoreInvisibleShapes)
        {
            Aspose.Cells.Drawing.MsoDrawingType msoDrawingType = shape.MsoDrawingType;
            if ((msoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Rectangle || msoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.TextBox) && string.IsNullOrEmpty(shape.Text) && !shape.HasLine && !shape.IsFilled)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Keeps ShapeItems sorted by ShapeAnchor.CompareTo. An item not less than the last entry is
    /// appended, keeping equal items in arrival order; otherwise a binary search runs over the
    /// earlier entries and inserts before an equal entry it meets. With keys 1, 3, 5 and new key 4:
    /// 4 is below 5, the search over 1 and 3 ends with middle on 3, which is less than 4, so middle
    /// becomes 2 and the list reads 1, 3, 4, 5.
    /// </summary>
    private void InsertShapeItem(ShapeAnchor item, int index)
    {
        if (ShapeItems == null)
        {
            ShapeItems = new ArrayList();
            ShapeItems.Add(item);
            return;
        }
        int high = ShapeItems.Count - 1;
        if (high < 0)
        {
            ShapeItems.Add(item);
            return;
        }
        ShapeAnchor other = (ShapeAnchor)ShapeItems[high];
        int comparison = item.CompareTo(other);
        if (comparison >= 0)
        {
            ShapeItems.Add(item);
            return;
        }
        high--;
        int low = 0;
        int middle = 0;
        while (low <= high)
        {
            middle = (low + high) / 2;
            other = (ShapeAnchor)ShapeItems[middle];
            comparison = item.CompareTo(other);
            if (comparison == 0)
            {
                ShapeItems.Insert(middle, item);
                return;
            }
            if (comparison > 0)
            {
                low = middle + 1;
            }
            else
            {
                high = middle - 1;
            }
        }
        // After the loop middle is the last probed slot; it moves one right when that entry is
        // still less than the item.
        other = (ShapeAnchor)ShapeItems[middle];
        if (other.CompareTo(item) < 0)
        {
            middle++;
        }
        ShapeItems.Insert(middle, item);
    }

    /// <summary>
    /// Builds an anchor with an image target for each exportable shape; comment shapes, shapes
    /// outside an explicit export area and shapes failing IsShapeExportable are skipped. With an
    /// ExportObjectListener its string result becomes the target and nothing is rendered here; any
    /// other result drops the shape. Without one, pictures reuse a matching earlier image or their
    /// link path, and other shapes are rendered or fall back to their embedded image; a shape left
    /// with no target is not added.
    /// </summary>
    private void CollectShapes(string sheetKey)
    {
        if (!worksheet.HasShapes())
        {
            return;
        }
        Aspose.Cells.HtmlSaveOptions saveOptions = Context.SaveOptions;
        var shapes = worksheet.ShapeList;
        IExportObjectListener exportObjectListener = Context.SaveOptions.ExportObjectListener;
        int shapeCount = shapes.Count;
        // Image reuse is switched on only for sheets with more than 4096 shapes, by creating
        // RecentImages.
        if (shapeCount > 4096)
        {
            RecentImages = new List<ShapeAnchor>();
        }
        for (int i = 0; i < shapeCount; i++)
        {
            Aspose.Cells.Drawing.Shape shape = shapes[i];
            if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Comment || (IsExportAreaSet() && CssValueFormatter.IsShapeOutsideArea(shape, exportArea)) || !IsShapeExportable(shape))
            {
                continue;
            }
            bool remember = true;
            string target = null;
            string title = null;
            if (exportObjectListener != null)
            {
                object result = exportObjectListener.ExportObject(new ExportObjectEvent(shape));
                if (result != null && result is string)
                {
                    target = (string)result;
                }
            }
            else
            {
                if (shape is Aspose.Cells.Drawing.Picture)
                {
                    Aspose.Cells.Drawing.Picture picture = (Aspose.Cells.Drawing.Picture)shape;
                    // A picture uses its embedded image unless it is a link with a non-empty link
                    // path and no stored image index in the range 1 to the workbook's image count;
                    // such a picture points at its link path instead.
                    if (!picture.IsLink || (picture.GetImageIndex() >= 1 && picture.GetImageIndex() <= worksheet.InternalWorkbook.GetDrawingData().GetImages().Count) || string.IsNullOrEmpty(picture.GetLinkPath()))
                    {
                        // Reuse looks for an earlier remembered shape with the same settings, only
                        // while fewer than 64 are remembered and images are written as files; a
                        // match takes its target and is not remembered again.
                        if (RecentImages != null && RecentImages.Count < 64 && !saveOptions.ExportImagesAsBase64)
                        {
                            int index = 0;
                            while (index < RecentImages.Count)
                            {
                                ShapeAnchor recent = RecentImages[index];
                                if (!picture.IsSameSetting(recent.GetShape()))
                                {
                                    index++;
                                    continue;
                                }
                                remember = false;
                                target = recent.GetTarget();
                                break;
                            }
                        }
                    }
                    else
                    {
                        target = picture.GetLinkPath();
                    }
                    title = picture.Title;
                }
                else if (shapeCount > 1024 && RecentImages != null && RecentImages.Count < 256 && !saveOptions.ExportImagesAsBase64)
                {
                    int index = 0;
                    while (index < RecentImages.Count)
                    {
                        ShapeAnchor recent = RecentImages[index];
                        if (!shape.IsSameSetting(recent.GetShape()))
                        {
                            index++;
                            continue;
                        }
                        remember = false;
                        target = recent.GetTarget();
                        break;
                    }
                }
                if (target == null)
                {
                    // -1 leads to rendering the shape itself; any other value is used directly as
                    // an index into the workbook's image list.
                    int imageIndex = CssValueFormatter.GetImageIndexForShape(shape, saveOptions.ImageOptions);
                    if (imageIndex == -1)
                    {
                        // The rendered file name joins the drawing type's name, the sheet key and
                        // the shape's position in ShapeList between fixed pieces, then the
                        // image-type extension, and is URL-encoded.
                        target = CssValueFormatter.GetDrawingTypeName(shape.MsoDrawingType) + sheetKey + StringTable.GetString(-301353922) + EnumStringConverter.ToInvariantString(i) + StringTable.GetString(-301356944);
                        target += CssValueFormatter.GetImageTypeExtension(saveOptions.ImageOptions);
                        target = CssValueFormatter.EncodeUrlPart(target);
                        try
                        {
                            target = SaveShapeImage(shape, target);
                        }
                        catch
                        {
                            // If rendering throws, pictures and OLE objects fall back to their
                            // stored image, converted from a one-based to a zero-based index; any
                            // other shape keeps -1 and, with no target, is dropped.
                            target = null;
                            imageIndex = shape.MsoDrawingType switch
                            {
                                Aspose.Cells.Drawing.MsoDrawingType.Picture => ((Aspose.Cells.Drawing.Picture)shape).GetImageIndex() - 1,
                                Aspose.Cells.Drawing.MsoDrawingType.OleObject => ((Aspose.Cells.Drawing.OleObject)shape).GetImageIndex() - 1,
                                _ => imageIndex,
                            };
                        }
                    }
                    // Each embedded image is saved at most once: the table entry set by SaveImage
                    // is reused by every later shape with the same index.
                    if (imageIndex != -1)
                    {
                        if (Context.GetImageTable()[imageIndex] == null)
                        {
                            SaveImage(ImageEntry2.FromImage(worksheet.InternalWorkbook.GetDrawingData().GetImages()[imageIndex]), imageIndex, saveOptions);
                        }
                        target = (string)Context.GetImageTable()[imageIndex];
                    }
                }
            }
            // Reused targets are added to ShapeItems but not to RecentImages; new targets are
            // remembered while fewer than 65 are held and images are files.
            if (target != null)
            {
                ShapeAnchor item = new ShapeAnchor(shape, i, target);
                item.text = title;
                InsertShapeItem(item, i);
                if (remember && !saveOptions.ExportImagesAsBase64 && RecentImages != null && RecentImages.Count < 65)
                {
                    RecentImages.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Renders every sparkline of every group to an image and anchors it at the sparkline's cell
    /// through ApplySparkline; these anchors share ShapeItems with shapes, so they reach rows the
    /// same way.
    /// </summary>
    private void CollectSparklines(string sheetKey)
    {
        if (worksheet.SparklineGroupList == null || worksheet.SparklineGroupList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < worksheet.SparklineGroupList.Count; i++)
        {
            Aspose.Cells.Charts.SparklineGroup sparklineGroup = worksheet.SparklineGroupList[i];
            for (int j = 0; j < sparklineGroup.Sparklines.Count; j++)
            {
                Aspose.Cells.Charts.Sparkline sparkline = sparklineGroup.Sparklines[j];
                string target = SaveSparklineImage(sparkline, sheetKey, i, j);
                ShapeAnchor item = new ShapeAnchor(j, target);
                item.ApplySparkline(sparkline.Row, sparkline.Column, GetWorksheet().Cells, sparkline);
                InsertShapeItem(item, j);
            }
        }
    }

    /// <summary>
    /// Renders the shape into a stream from the stream provider at the resolved path and returns
    /// the path the provider reports. The stream is closed in finally, so a failing ToImage still
    /// releases it before the exception reaches CollectShapes. In Base64 mode nothing is rendered
    /// here and only the resolved path is returned.
    /// </summary>
    private string SaveShapeImage(Aspose.Cells.Drawing.Shape shape, string fileName)
    {
        Aspose.Cells.HtmlSaveOptions saveOptions = Context.SaveOptions;
        string imagePath = Context.ResolveImagePath(fileName);
        if (!saveOptions.ExportImagesAsBase64)
        {
            StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
            streamProviderOptions.IsImageStream = true;
            streamProviderOptions.CustomPath = imagePath;
            Context.StreamProvider.InitStream(streamProviderOptions);
            try
            {
                shape.ToImage(streamProviderOptions.GetStream(), saveOptions.ImageOptions);
            }
            finally
            {
                Context.StreamProvider.CloseStream(streamProviderOptions);
            }
            return Context.ResolveImagePath(streamProviderOptions);
        }
        return imagePath;
    }

    /// <summary>
    /// In file mode writes the image under a name built from a fixed prefix, the sheet key, the
    /// group index and the sparkline index, and returns the provider's path; in Base64 mode returns
    /// the image bytes as a Base64 string instead of a path.
    /// </summary>
    private string SaveSparklineImage(Aspose.Cells.Charts.Sparkline sparkline, string sheetKey, int groupIndex, int index)
    {
        Aspose.Cells.HtmlSaveOptions saveOptions = Context.SaveOptions;
        if (!saveOptions.ExportImagesAsBase64)
        {
            string fileName = StringTable.GetString(-301254588) + sheetKey + StringTable.GetString(-301353922) + EnumStringConverter.ToInvariantString(groupIndex) + StringTable.GetString(-301353922) + EnumStringConverter.ToInvariantString(index) + StringTable.GetString(-301356944);
            fileName += CssValueFormatter.GetImageTypeExtension(saveOptions.ImageOptions);
            string imagePath = Context.ResolveImagePath(fileName);
            StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
            streamProviderOptions.IsImageStream = true;
            streamProviderOptions.CustomPath = imagePath;
            Context.StreamProvider.InitStream(streamProviderOptions);
            sparkline.ToImage(streamProviderOptions.GetStream(), saveOptions.ImageOptions);
            Context.StreamProvider.CloseStream(streamProviderOptions);
            return Context.ResolveImagePath(streamProviderOptions);
        }
        MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        try
        {
            sparkline.ToImage(memoryStream, saveOptions.ImageOptions);
            // GetBuffer can be longer than the data written, so only the first Length bytes are
            // encoded.
            return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }
        finally
        {
            ((IDisposable)memoryStream)?.Dispose();
        }
    }

    /// <summary>
    /// Starts from MaxDataRow and scans stored rows from the bottom up to that row: the first
    /// non-blank row sets the result, as does a blank row less than 32 rows below it that has a
    /// cell with a visible fill. With MaxDataRow 10, a filled blank row 50 is skipped but a filled
    /// blank row 20 gives 20. The last merged area's end row and the lower-right rows of ungrouped
    /// shapes can raise the result, which is capped at 1048575.
    /// </summary>
    private int FindLastRow()
    {
        Cells cells = worksheet.Cells;
        int maxRow = cells.MaxDataRow;
        // Flags for hidden columns, indexed by column number and sized to the last stored column
        // entry plus one; columns beyond the array count as visible.
        int[] hiddenColumns = new int[((cells.Columns.Count > 0) ? (cells.Columns.GetColumnByIndex(cells.Columns.Count - 1).Index + 1) : 1)];
        int hiddenCount = 0;
        foreach (Column column in cells.Columns)
        {
            if (column.IsHidden)
            {
                hiddenColumns[column.Index] = 1;
                hiddenCount++;
            }
        }
        for (int index = cells.Rows.Count - 1; index >= 0; index--)
        {
            Row rowByIndex = cells.Rows.GetRowByIndex(index);
            if (rowByIndex.Index <= maxRow)
            {
                break;
            }
            if (!rowByIndex.IsBlank)
            {
                // Past row 4096 in Remove mode, a row with fewer cells than there are hidden
                // columns is passed over when every one of its cells sits in a hidden column,
                // since those columns are not written.
                if (rowByIndex.Index > 4096 && Context.SaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove && rowByIndex.GetCellCount() < hiddenCount)
                {
                    bool allHidden = true;
                    IEnumerator enumerator = rowByIndex.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        int cellColumn = ((Cell)enumerator.Current).Column;
                        if (cellColumn >= hiddenColumns.Length || hiddenColumns[cellColumn] == 0)
                        {
                            allHidden = false;
                            break;
                        }
                    }
                    if (allHidden)
                    {
                        continue;
                    }
                }
                maxRow = rowByIndex.Index;
                break;
            }
            if (rowByIndex.Index < maxRow + 32 && HasStyledCell(rowByIndex))
            {
                maxRow = rowByIndex.Index;
                break;
            }
        }
        CellAreaCollection mergedAreas = worksheet.Cells.MergedAreas;
        if (mergedAreas != null && mergedAreas.Count > 0)
        {
            Aspose.Cells.CellArea cellArea = mergedAreas[mergedAreas.Count - 1];
            // Only the last area in the merged collection is checked, and only when its end row
            // does not exceed the sheet's MaxRow.
            if (maxRow < cellArea.EndRow && cellArea.EndRow <= worksheet.Cells.MaxRow)
            {
                maxRow = cellArea.EndRow;
            }
        }
        if (worksheet.HasShapes())
        {
            foreach (Aspose.Cells.Drawing.Shape item in worksheet.ShapeList)
            {
                if (!item.IsInGroup)
                {
                    int shapeRow = 0;
                    // Comment shapes count by the row of their comment, other shapes by their
                    // lower-right row.
                    shapeRow = ((item.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Comment) ? item.LowerRightRow : ((Aspose.Cells.Drawing.CommentShape)(object)item).GetComment().Row);
                    if (shapeRow > maxRow)
                    {
                        maxRow = shapeRow;
                    }
                }
            }
        }
        // 1048575 is the highest zero-based row index of a worksheet, so the result never goes
        // past it.
        if (maxRow <= 1048575)
        {
            return maxRow;
        }
        return 1048575;
    }

    /// <summary>
    /// True when some cell of the row has a custom style with a visible fill against the workbook's
    /// default style, as HasMatchingStyle decides.
    /// </summary>
    private bool HasStyledCell(Row row)
    {
        IEnumerator enumerator = row.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Cell cell = (Cell)enumerator.Current;
            if (cell.HasCustomStyle && HasMatchingStyle(cell.Column, cell.GetStyleIndex(), worksheet.InternalWorkbook.GetDefaultStyle()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans each stored row from its rightmost cell leftward: the first non-empty cell sets a
    /// candidate and ends the row, and an empty cell further right than the current result ends the
    /// row when its style has a visible fill. Unwrapped string text wider than its column can push
    /// the candidate to the column where the text stops. Merged areas with a filled end cell and
    /// ungrouped shapes with nonzero size raise the result, which is capped at 16383.
    /// </summary>
    private int FindLastColumn()
    {
        Cells cells = worksheet.Cells;
        int maxColumn = 0;
        for (int i = 0; i < cells.Rows.Count; i++)
        {
            Row rowByIndex = cells.Rows.GetRowByIndex(i);
            for (int cellIndex = rowByIndex.GetCellCount() - 1; cellIndex >= 0; cellIndex--)
            {
                Cell cellByIndex = rowByIndex.GetCellByIndex(cellIndex);
                if (cellByIndex.Type != CellValueType.IsNull)
                {
                    // When cell overflow is disabled, a non-empty cell counts only for its own
                    // column.
                    if (Context.SaveOptions.IsCellOverflowDisabled())
                    {
                        if (maxColumn < cellByIndex.Column)
                        {
                            maxColumn = cellByIndex.Column;
                        }
                        break;
                    }
                    int column = cellByIndex.Column;
                    Style style = cellByIndex.GetStyleInternal();
                    // Only unwrapped strings can spill into neighbouring columns. Their width is
                    // the sum of rich text run widths, the widest line for multi-line text, or the
                    // measured width of the whole string.
                    if (!style.IsTextWrapped && cellByIndex.Type == CellValueType.IsString)
                    {
                        string stringValue = cellByIndex.StringValue;
                        int textWidth = 0;
                        if (cellByIndex.IsRichText())
                        {
                            ArrayList runs = cellByIndex.GetRichTextRuns();
                            for (int j = 0; j < runs.Count; j++)
                            {
                                RichTextRun run = (RichTextRun)runs[j];
                                // Each run's measured width is also stored back on the run.
                                run.Width = Context.GetTextMeasurer().MeasureRun(run.Font, run.Text);
                                textWidth += run.Width;
                            }
                        }
                        else if (stringValue.IndexOf('\n') != -1)
                        {
                            string[] lines = stringValue.Split(new char[1] { '\n' });
                            for (int k = 0; k < lines.Length; k++)
                            {
                                int lineWidth = Context.GetTextMeasurer().MeasureText(style, lines[k]);
                                if (lineWidth > textWidth)
                                {
                                    textWidth = lineWidth;
                                }
                            }
                        }
                        else
                        {
                            textWidth = Context.GetTextMeasurer().MeasureText(style, stringValue);
                        }
                        int columnWidth = GetColumnWidth(column);
                        // Overflow is worked out only when the column has a width, the text is
                        // wider than it and the row is visible.
                        if (columnWidth != 0 && textWidth > columnWidth && !rowByIndex.IsHidden)
                        {
                            int maxSpan = 128;
                            // A cell 128 or more columns left of the current result cannot raise
                            // it, so measuring is skipped.
                            if (maxColumn < column + maxSpan)
                            {
                                int overflow = textWidth - columnWidth;
                                // Centered text spills to both sides, so only half the excess
                                // counts toward the right; an excess of 236 pixels becomes 118.
                                if (style.HorizontalAlignment == TextAlignmentType.Center)
                                {
                                    overflow = overflow / 2;
                                }
                                // The search array holds the first column to the right, a zero and
                                // the pixels still to cover; FindOverflowColumn leaves the column
                                // reached in its first slot. Spilling is capped at 128 columns
                                // past the cell.
                                int[] search = new int[3] { column + 1, 0, overflow };
                                cellByIndex.OwnerCells.ColumnWidths.FindOverflowColumn(search);
                                int endColumn = search[0];
                                if (endColumn > column)
                                {
                                    if (endColumn > column + maxSpan)
                                    {
                                        column += maxSpan;
                                    }
                                    else
                                    {
                                        // In Remove mode each hidden column of nonzero width
                                        // inside the spill range lowers the end column by one,
                                        // since it is not written; the scan is bounded by
                                        // Columns.Count - 1.
                                        if (Context.SaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
                                        {
                                            int limit = Math.Min(endColumn, worksheet.Cells.Columns.Count - 1);
                                            for (int l = column + 1; l <= limit; l++)
                                            {
                                                if (worksheet.Cells.Columns[l].IsHidden && worksheet.Cells.Columns[l].Width > 0d)
                                                {
                                                    endColumn--;
                                                }
                                            }
                                        }
                                        column = endColumn;
                                    }
                                }
                            }
                        }
                    }
                    // The candidate replaces the result only if larger; either way the row is
                    // done, because its rightmost non-empty cell decides.
                    if (maxColumn >= column)
                    {
                        break;
                    }
                    maxColumn = column;
                    break;
                }
                // An empty cell further right than the current result still counts when its raw
                // style has a visible fill, and then ends the row.
                if (maxColumn < cellByIndex.Column && HasMatchingStyle(cellByIndex.Column, cellByIndex.GetRawStyleIndex(), Context.GetDefaultStyle()))
                {
                    maxColumn = cellByIndex.Column;
                    break;
                }
            }
        }
        CellAreaCollection mergedAreas = worksheet.Cells.MergedAreas;
        if (mergedAreas != null)
        {
            for (int m = 0; m < mergedAreas.Count; m++)
            {
                Aspose.Cells.CellArea cellArea = mergedAreas[m];
                // A merged area raises the result to its end column when its end cell has a
                // visible fill and the result is not past the workbook's maximum column index.
                if (maxColumn < cellArea.EndColumn && maxColumn <= worksheet.Workbook.GetMaxColumnIndex() && HasVisibleMergeEnd(cellArea))
                {
                    maxColumn = cellArea.EndColumn;
                }
            }
        }
        if (worksheet.HasShapes())
        {
            for (int n = 0; n < worksheet.ShapeList.Count; n++)
            {
                Aspose.Cells.Drawing.Shape shape = worksheet.ShapeList[n];
                // Comment shapes, grouped shapes and shapes whose render width or height is zero
                // are left out.
                if (!(shape is Aspose.Cells.Drawing.CommentShape) && shape.GetRenderBounds().Width != 0f && shape.GetRenderBounds().Height != 0f && !shape.IsInGroup)
                {
                    int lowerRightColumn = shape.LowerRightColumn;
                    if (lowerRightColumn > maxColumn)
                    {
                        maxColumn = ((lowerRightColumn <= 16383) ? lowerRightColumn : 16383);
                    }
                }
            }
        }
        // 16383 is the highest zero-based column index of a worksheet.
        if (maxColumn <= 16383)
        {
            return maxColumn;
        }
        return 16383;
    }

    /// <summary>
    /// Tests the style at the merged area's bottom-right cell against the workbook default.
    /// </summary>
    private bool HasVisibleMergeEnd(Aspose.Cells.CellArea area)
    {
        int styleIndex = worksheet.Cells.GetStyleIndexAt(area.EndRow, area.EndColumn);
        Style defaultStyle = worksheet.InternalWorkbook.GetDefaultStyle();
        return HasMatchingStyle(area.EndColumn, styleIndex, defaultStyle);
    }

    /// <summary>
    /// False for columns from 5000 on, for negative style indexes and for indexes the context's
    /// style pool cannot resolve; otherwise CssValueFormatter.HasVisibleFill decides against
    /// defaultStyle. The cache is keyed by style index alone, so a true result found with one
    /// defaultStyle also answers calls passing another.
    /// </summary>
    internal bool HasMatchingStyle(int column, int styleIndex, Style defaultStyle)
    {
        if (column >= 5000 || styleIndex < 0)
        {
            return false;
        }
        if (matchedStyles[styleIndex] != null)
        {
            return true;
        }
        Style style = Context.StylePool.GetStyle(styleIndex);
        if (style == null)
        {
            return false;
        }
        bool hasFill = CssValueFormatter.HasVisibleFill(style, defaultStyle);
        if (hasFill)
        {
            matchedStyles[styleIndex] = WorkbookConstants.BoxedTrue;
        }
        return hasFill;
    }

    /// <summary>
    /// Describes a stored column for grouping by index, width value, style and pixel width. A
    /// hidden column gets pixel width 0 and wrapText set, which BuildColumnGroups reads as the
    /// hidden marker. A width value of 15 with the sheet's standard pixel width marks the key as
    /// default.
    /// </summary>
    private CellStyleKey CreateColumnKey(Column column)
    {
        CellStyleKey key = new CellStyleKey();
        key.index = column.Index;
        key.width = column.GetWidthValue();
        key.style = column.GetStyleInternal();
        key.pixelWidth = GetColumnWidth(column.Index);
        if (column.IsHidden)
        {
            key.wrapText = true;
            key.pixelWidth = 0;
        }
        if (key.width == 15 && key.pixelWidth == worksheet.Cells.StandardWidthPixels)
        {
            key.isDefault = true;
        }
        return key;
    }

    /// <summary>
    /// Key for a column with no stored entry: width value 15, the workbook's default style and the
    /// standard pixel width, marked default.
    /// </summary>
    private CellStyleKey CreateDefaultColumnKey(int column)
    {
        CellStyleKey key = new CellStyleKey();
        key.index = column;
        key.width = 15;
        key.style = worksheet.GetOwnerWorkbook().DefaultStyle;
        key.pixelWidth = worksheet.Cells.StandardWidthPixels;
        key.isDefault = true;
        return key;
    }

    /// <summary>
    /// A default key stands in when no column entry exists for this index.
    /// </summary>
    private CellStyleKey GetColumnKey(int column)
    {
        int index = worksheet.Cells.Columns.IndexOfColumn(column);
        if (index < 0)
        {
            return CreateDefaultColumnKey(column);
        }
        Column columnByIndex = worksheet.Cells.Columns.GetColumnByIndex(index);
        return CreateColumnKey(columnByIndex);
    }

    /// <summary>
    /// Groups adjacent columns with equal keys, from the export area's start column (or 0) through
    /// lastColumn. In Remove mode hidden columns are left out, so visible columns on both sides of
    /// a hidden run may join one group. A matching column raises the current key's version, a
    /// different one closes the group and starts a new one, and the final group is added after the
    /// loop.
    /// </summary>
    private void BuildColumnGroups()
    {
        CellStyleKey current = null;
        int startColumn = 0;
        if (IsExportAreaSet())
        {
            startColumn = GetExportArea().StartColumn;
        }
        CellStyleKey lastWide = null;
        for (int i = startColumn; i <= lastColumn; i++)
        {
            CellStyleKey key = GetColumnKey(i);
            if (key.wrapText && Context.SaveOptions.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
            {
                continue;
            }
            if (current != null && current.IsSameKey(key))
            {
                current.version++;
            }
            else
            {
                if (current != null)
                {
                    columnGroups.Add(current);
                }
                current = key;
            }
            // A column is flagged in OverflowColumns when the latest group with version above 1 is
            // not hidden and its index plus version is below this column key's index plus version.
            if (lastWide != null && !lastWide.wrapText && lastWide.index + lastWide.version < key.index + key.version)
            {
                OverflowColumns[key.index] = true;
            }
            // lastWide refers to the group object itself, so it follows that group's version as
            // the group keeps growing.
            if (current.version > 1)
            {
                lastWide = current;
            }
        }
        if (current != null)
        {
            columnGroups.Add(current);
        }
    }

    /// <summary>
    /// Byte length stored through SetStreamLength; nothing else in this class changes it.
    /// </summary>
    internal long GetStreamLength()
    {
        return streamLength;
    }

    internal void SetStreamLength(long length)
    {
        streamLength = length;
    }

    internal ArrayList GetColumnGroups()
    {
        return columnGroups;
    }

    /// <summary>
    /// Adds the hyperlink unless one with the same area is already present, so the first link added
    /// for an area wins.
    /// </summary>
    internal static void AddUniqueHyperlink(Aspose.Cells.Hyperlink hyperlink, ArrayList list)
    {
        bool found = false;
        for (int index = list.Count - 1; index >= 0; index--)
        {
            if (((Aspose.Cells.Hyperlink)list[index]).InternalArea.IsSameArea(hyperlink.InternalArea))
            {
                found = true;
                break;
            }
        }
        if (!found)
        {
            list.Add(hyperlink);
        }
    }

    /// <summary>
    /// Merges the sheet's hyperlinks with the context's extra hyperlinks for this sheet index, one
    /// link per area. Both sources are walked from last to first, so for a repeated area the later
    /// link in the sheet's collection is kept and sheet links win over extra links. The result is
    /// sorted by HyperlinkAreaComparer for the row-by-row hand-out; with no links at all hyperlinks
    /// is null.
    /// </summary>
    private void CollectHyperlinks()
    {
        HyperlinkCollection sheetLinks = worksheet.HyperlinkList;
        HyperlinkCollection extraLinks = Context.ExtraHyperlinks[sheetIndex];
        int count = sheetLinks.Count;
        if (count + ((extraLinks == null) ? 0 : extraLinks.Count) == 0)
        {
            hyperlinks = null;
            return;
        }
        ArrayList arrayList = new ArrayList();
        for (int index = count - 1; index >= 0; index--)
        {
            AddUniqueHyperlink(sheetLinks[index], arrayList);
        }
        if (extraLinks != null)
        {
            for (int index = extraLinks.Count - 1; index >= 0; index--)
            {
                AddUniqueHyperlink(extraLinks[index], arrayList);
            }
        }
        IComparer comparer = new HyperlinkAreaComparer();
        arrayList.Sort(comparer);
        hyperlinks = new ArrayList(arrayList.Count);
        for (int index = 0; index < arrayList.Count; index++)
        {
            hyperlinks.Add(arrayList[index]);
        }
    }

    /// <summary>
    /// Keeps the areas of this sheet that the workbook's internal hyperlinks resolve to, sorted by
    /// CellAreaComparer(0). Links that point at other sheets or cannot be resolved are ignored;
    /// when none remain, linkTargets stays null.
    /// </summary>
    private void CollectLinkTargets()
    {
        ArrayList internalLinks = Context.GetInternalLinks();
        int count = internalLinks.Count;
        if (count == 0)
        {
            linkTargets = null;
            return;
        }
        // Sized for every internal link; only the first found slots are filled and sorted.
        CellArea[] areas = new CellArea[count];
        int found = 0;
        for (int i = 0; i < count; i++)
        {
            Aspose.Cells.Hyperlink hyperlink = (Aspose.Cells.Hyperlink)internalLinks[i];
            if (CssValueFormatter.TryResolveHyperlink(Context.Workbook.Worksheets, hyperlink, out var sheetName, out var cellArea) && sheetName == worksheet.Name)
            {
                areas[found] = cellArea;
                found++;
            }
        }
        if (found == 0)
        {
            return;
        }
        IComparer comparer = new CellAreaComparer(0);
        Array.Sort(areas, 0, found, comparer);
        linkTargets = new ArrayList(found);
        for (int j = 0; j < found; j++)
        {
            linkTargets.Add(areas[j]);
        }
    }

    /// <summary>
    /// An area whose first stored row is hidden is split by SplitHiddenRows and each piece is
    /// inserted, the last of several pieces keeping a FirstPart reference to the first. Other areas
    /// are inserted whole, and an area equal under CellAreaComparer(1) to one already present is
    /// not added again.
    /// </summary>
    private void CollectMergedAreas()
    {
        CellAreaCollection mergedAreas = worksheet.Cells.MergedAreas;
        int count = mergedAreas.Count;
        if (count == 0)
        {
            CellSpans = null;
            return;
        }
        CellSpans = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            CellArea cellArea = mergedAreas[i];
            if (StartsWithHiddenRow(cellArea))
            {
                // The split works on a copy rather than on the area stored in the sheet's merged
                // collection.
                ArrayList parts = SplitHiddenRows(Aspose.Cells.CellArea.Copy(cellArea));
                int partCount = parts.Count;
                CellAreaHolder first = null;
                for (int j = 0; j < partCount; j++)
                {
                    CellAreaHolder holder = new CellAreaHolder((Aspose.Cells.CellArea)parts[j]);
                    InsertCellSpan(holder, new CellAreaComparer(1));
                    if (j == 0)
                    {
                        first = holder;
                    }
                    else if (j == partCount - 1 && partCount > 1)
                    {
                        holder.FirstPart = first;
                    }
                }
            }
            else
            {
                InsertCellSpan(new CellAreaHolder(cellArea), new CellAreaComparer(1));
            }
        }
    }

    /// <summary>
    /// ArrayList.BinarySearch returns the complement of the insertion point when no equal entry
    /// exists, so -3 gives index 2; a non-negative result means an equal entry is present and the
    /// holder is dropped.
    /// </summary>
    private void InsertCellSpan(CellAreaHolder holder, IComparer comparer)
    {
        int index = CellSpans.BinarySearch(holder, comparer);
        if (index <= -1)
        {
            index = -index - 1;
            CellSpans.Insert(index, holder);
        }
    }

    /// <summary>
    /// Gives the row writer each span covering its row, ordered by start column, and trims
    /// CellSpans: single-row spans go once used, spans ending above the row go, and the scan stops
    /// at the first span starting below the row, which relies on CellSpans being ordered by start
    /// row. LastSpanRow becomes the furthest end row among covering multi-row spans, or the row
    /// itself. CellSpans becomes null when empty.
    /// </summary>
    private void AssignCellSpans(CellWriterBase writer)
    {
        Aspose.Cells.CellArea cellArea;
        int rowIndex = writer.RowIndex;
        int lastSpanRow = rowIndex;
        CellAreaHolder holder = null;
        int lastEndColumn = -1;
        writer.CellSpans = new List<CellAreaHolder>(CellSpans.Count);
        for (int i = 0; i < CellSpans.Count; i++)
        {
            holder = (CellAreaHolder)CellSpans[i];
            cellArea = holder.Area;
            if (rowIndex >= cellArea.StartRow && rowIndex <= cellArea.EndRow)
            {
                // A span starting left of the last appended span's end is placed before the first
                // collected span with a greater start column, keeping the writer's list in column
                // order.
                if (cellArea.StartColumn < lastEndColumn)
                {
                    for (int j = 0; j < writer.CellSpans.Count; j++)
                    {
                        if (writer.CellSpans[j].Area.StartColumn > cellArea.StartColumn)
                        {
                            writer.CellSpans.Insert(j, holder);
                            break;
                        }
                    }
                }
                else
                {
                    writer.CellSpans.Add(holder);
                    lastEndColumn = cellArea.EndColumn;
                }
                if (cellArea.StartRow == cellArea.EndRow)
                {
                    // i-- keeps the loop on the entry that moved into the removed slot; the other
                    // RemoveAt(i--) calls here work the same way.
                    CellSpans.RemoveAt(i--);
                }
                else if (cellArea.EndRow > lastSpanRow)
                {
                    lastSpanRow = cellArea.EndRow;
                }
                continue;
            }
            if (rowIndex < cellArea.StartRow)
            {
                break;
            }
            if (rowIndex > cellArea.EndRow)
            {
                CellSpans.RemoveAt(i--);
            }
        }
        writer.LastSpanRow = lastSpanRow;
        if (CellSpans.Count == 0)
        {
            CellSpans = null;
        }
    }

    /// <summary>
    /// Hands each link target to the first requested row within it and removes it, so a multi-row
    /// target reaches only that row. Targets above the row are dropped, the scan stops at the first
    /// target starting below it, and linkTargets becomes null when empty.
    /// </summary>
    private void AssignLinkTargets(CellWriterBase writer)
    {
        int rowIndex = writer.RowIndex;
        writer.LinkTargets = new ArrayList(linkTargets.Count);
        for (int i = 0; i < linkTargets.Count; i++)
        {
            Aspose.Cells.CellArea cellArea = (Aspose.Cells.CellArea)linkTargets[i];
            if (rowIndex >= cellArea.StartRow && rowIndex <= cellArea.EndRow)
            {
                writer.LinkTargets.Add(cellArea);
                linkTargets.RemoveAt(i--);
                continue;
            }
            if (rowIndex < cellArea.StartRow)
            {
                break;
            }
            if (rowIndex > cellArea.EndRow)
            {
                linkTargets.RemoveAt(i--);
            }
        }
        if (linkTargets.Count == 0)
        {
            linkTargets = null;
        }
    }

    /// <summary>
    /// Gives the row at most one autofilter per call: the first whose range starts on this row,
    /// which is then removed from AutoFilters.
    /// </summary>
    private void AssignAutoFilter(CellWriterBase writer)
    {
        for (int i = 0; i < AutoFilters.Count; i++)
        {
            AutoFilter autoFilter = AutoFilters[i];
            if (autoFilter.RangeArea.StartRow == writer.RowIndex)
            {
                if (writer.AutoFilters == null)
                {
                    writer.AutoFilters = new List<AutoFilter>();
                }
                writer.AutoFilters.Add(autoFilter);
                AutoFilters.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Hands the row each link whose area covers it, then removes the link, so a multi-row link
    /// reaches only the first requested row within its area. Links with an empty target are skipped
    /// but stay in the list. When a covering link has the same area as the link just added, it is
    /// not added; its target overwrites the previous link's target. Passed links are dropped, the
    /// scan stops at the first link starting below the row, and hyperlinks becomes null when empty.
    /// </summary>
    private void AssignHyperlinks(CellWriterBase writer)
    {
        int rowIndex = writer.RowIndex;
        writer.Hyperlinks = new ArrayList(hyperlinks.Count);
        for (int i = 0; i < hyperlinks.Count; i++)
        {
            Aspose.Cells.Hyperlink hyperlink = (Aspose.Cells.Hyperlink)hyperlinks[i];
            if (string.IsNullOrEmpty(hyperlink.LinkTarget))
            {
                continue;
            }
            Aspose.Cells.CellArea area = hyperlink.Area;
            if (rowIndex >= area.StartRow && rowIndex <= area.EndRow)
            {
                bool add = true;
                if (writer.Hyperlinks.Count > 0)
                {
                    Aspose.Cells.Hyperlink previous = (Aspose.Cells.Hyperlink)writer.Hyperlinks[writer.Hyperlinks.Count - 1];
                    if (previous.InternalArea.IsSameArea(hyperlink.InternalArea))
                    {
                        previous.LinkTarget = hyperlink.LinkTarget;
                        add = false;
                    }
                }
                if (add)
                {
                    writer.Hyperlinks.Add(hyperlink);
                }
                hyperlinks.RemoveAt(i--);
                continue;
            }
            if (rowIndex < area.StartRow)
            {
                break;
            }
            if (rowIndex > area.EndRow)
            {
                hyperlinks.RemoveAt(i--);
            }
        }
        if (hyperlinks.Count == 0)
        {
            hyperlinks = null;
        }
    }

    /// <summary>
    /// Moves anchors starting on this row to the writer and drops anchors whose row has passed. An
    /// anchor starting on a later row is taken now when its top-left cell lies in one of this row's
    /// merged spans, so it is emitted with this row. The scan stops at the first later anchor when
    /// the writer has no span list or LastSpanRow is above that anchor's row. ShapeItems becomes
    /// null when empty.
    /// </summary>
    private void AssignShapes(CellWriterBase writer)
    {
        int rowIndex = writer.RowIndex;
        writer.Shapes = new ArrayList();
        for (int i = 0; i < ShapeItems.Count; i++)
        {
            ShapeAnchor item = (ShapeAnchor)ShapeItems[i];
            if (rowIndex == item.GetRow())
            {
                ShapeItems.RemoveAt(i--);
                writer.Shapes.Add(item);
            }
            else if (rowIndex < item.GetRow())
            {
                if (writer.LastSpanRow < item.GetRow() || writer.CellSpans == null)
                {
                    break;
                }
                for (int j = 0; j < writer.CellSpans.Count; j++)
                {
                    Aspose.Cells.CellArea cellArea = writer.CellSpans[j].Area;
                    if (cellArea.StartRow <= item.GetRow() && (cellArea.EndRow >= item.GetEndRow() || (cellArea.EndRow >= item.GetRow() && cellArea.EndRow < item.GetEndRow())) && cellArea.StartColumn <= item.GetColumn() && (cellArea.EndColumn >= item.GetEndColumn() || (cellArea.EndColumn < item.GetEndColumn() && cellArea.EndColumn >= item.GetColumn())))
                    {
                        ShapeItems.RemoveAt(i--);
                        writer.Shapes.Add(item);
                    }
                }
            }
            else if (rowIndex > item.GetRow())
            {
                ShapeItems.RemoveAt(i--);
            }
        }
        if (ShapeItems.Count == 0)
        {
            ShapeItems = null;
        }
    }

    /// <summary>
    /// Creates the writer for one row, CellHtmlWriter in print layout and CellWriterBase otherwise,
    /// and attaches that row's spans, hyperlinks, link targets, shapes and autofilter. Spans are
    /// assigned first because AssignShapes reads the writer's CellSpans and LastSpanRow. Items are
    /// removed as they are handed out, so each row is requested once.
    /// </summary>
    internal CellWriterBase CreateRowContext(Row row, int index, int offset)
    {
        CellWriterBase writer = ((!Context.SaveOptions.IsPrintLayout()) ? new CellWriterBase(Context, this, row, index, Context.SaveOptions, offset) : new CellHtmlWriter(Context, this, row, index, Context.SaveOptions, offset));
        if (CellSpans != null)
        {
            AssignCellSpans(writer);
        }
        if (hyperlinks != null)
        {
            AssignHyperlinks(writer);
        }
        if (linkTargets != null)
        {
            AssignLinkTargets(writer);
        }
        if (ShapeItems != null)
        {
            AssignShapes(writer);
        }
        if (AutoFilters != null)
        {
            AssignAutoFilter(writer);
        }
        return writer;
    }

    /// <summary>
    /// Pixel height of the rows from startRow to endRow, taken from the sheet's row height cache.
    /// </summary>
    internal int GetRowPixelHeight(int startRow, int endRow)
    {
        return GetWorksheet().Cells.Rows.HeightCache.GetPixelHeight(startRow, endRow);
    }

    /// <summary>
    /// Pixel width of a column range, taken from the sheet's column width cache.
    /// </summary>
    internal int GetColumnRangeWidth(int startColumn, int endColumn)
    {
        return worksheet.Cells.ColumnWidths.GetRangeWidth(startColumn, endColumn);
    }

    /// <summary>
    /// Pixel width of one column from the same cache; FindLastColumn compares measured text against
    /// this value.
    /// </summary>
    internal int GetColumnWidth(int column)
    {
        return worksheet.Cells.ColumnWidths.GetWidth(column);
    }

    /// <summary>
    /// Counts empty rows for positions startRow up to endRow - 1, looked up with GetRowByIndex; a
    /// missing row counts as empty. Counting stops at the first non-blank row or at a row where a
    /// pending anchor starts, so that row is written normally. shapeStart carries the scan position
    /// forward between rows because ShapeItems is sorted.
    /// </summary>
    internal int CountEmptyRows(int startRow, int endRow)
    {
        int count = 0;
        int shapeStart = 0;
        for (int i = startRow; i < endRow; i++)
        {
            Row rowByIndex = worksheet.Cells.Rows.GetRowByIndex(i);
            if (rowByIndex != null && !rowByIndex.IsBlank)
            {
                break;
            }
            if (ShapeItems != null && rowByIndex != null)
            {
                for (int j = shapeStart; j < ShapeItems.Count; j++)
                {
                    ShapeAnchor item = (ShapeAnchor)ShapeItems[j];
                    if (item.GetRow() > rowByIndex.Index)
                    {
                        break;
                    }
                    shapeStart = j;
                    if (item.GetRow() == rowByIndex.Index)
                    {
                        return count;
                    }
                }
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// Clears references to the collected lists and caches; the worksheet and Context stay
    /// referenced and nothing is closed here.
    /// </summary>
    public void Dispose()
    {
        matchedStyles = null;
        Writer = null;
        RecentImages = null;
        CellSpans = null;
        hyperlinks = null;
        linkTargets = null;
        ShapeItems = null;
        AutoFilters = null;
        columnGroups = null;
        CommentItems = null;
        SavedSheetState = null;
        StyleNames = null;
        OverflowColumns = null;
        PendingItems = null;
    }
}
