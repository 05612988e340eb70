/*
 * Pre-computes column and row layout data for one worksheet and then hands out per-row renderers.
 * The constructor finds the last used row and column and sorts the sheet's cell ranges and
 * hyperlinks. It also collects the session's linked ranges that resolve to this sheet, and groups
 * consecutive columns with equal layout into blocks. CreateSegment and CreateSegmentFrom build a
 * FormulaRenderer for a row and pass it the ranges and links that cover that row. Ranges that end
 * above the row are dropped for good, so rows must be requested in ascending order. Column pixel
 * widths are read once and then cached.
 */
using System;
using System.Collections;

internal sealed class PageBreakPlanner
{
    /// <summary>
    /// CreateDefaultEntry assigns this cell index. CreateEntry needs it, together with the default
    /// width, before it marks an entry as default.
    /// </summary>
    private const int DefaultCellIndex = 15;

    private Worksheet2 worksheet;
    private ArrayList ranges;
    private ArrayList links;
    private ArrayList namedRanges;
    private int scanStart;
    private int lastRow;
    private ArchiveSession session;
    /// <summary>
    /// Maps a column index to its pixel width as a boxed int. GetEntrySize fills it lazily, and it
    /// is never cleared.
    /// </summary>
    private Hashtable sizeCache;
    private int lastColumn = -1;
    private ArrayList blocks = new ArrayList();

    internal PageBreakPlanner(ArchiveSession session, Worksheet2 worksheet)
    {
        // The cache is created first because FindLastColumn, called below, already measures
        // columns through GetEntrySize. lastColumn must also be set before BuildBlocks, which
        // walks columns 0 to lastColumn.
        this.sizeCache = new Hashtable(worksheet.CellTable().GetLineFormats().Count);
        this.worksheet = worksheet;
        this.session = session;
        lastRow = FindLastRow();
        lastColumn = FindLastColumn();
        SortRanges();
        SortLinks();
        CollectNamedRanges();
        BuildBlocks();
    }

    internal Worksheet2 GetWorksheet()
    {
        return worksheet;
    }

    /// <summary>
    /// Returns index of the most right used column.
    /// </summary>
    internal int GetMaxIndex()
    {
        return lastColumn;
    }

    /// <summary>
    /// Returns index of the last used row.
    /// </summary>
    internal int GetLastIndex()
    {
        return lastRow;
    }

    private int FindLastRow()
    {
        Worksheet table = worksheet.CellTable();
        // Takes the largest of the value from GetRowIndexOf(0), the index of the final stored row
        // and the LastRow of the final range. Only the last element of each collection is read.
        int last = table.GetRowIndexOf(0);
        int rowIndex;
        if (table.GetCells().Count > 0)
        {
            rowIndex = table.GetCells().GetAt(table.GetCells().Count - 1).RowIndex;
            if (rowIndex > last)
            {
                last = rowIndex;
            }
        }
        CellRangeCollection rangeList = worksheet.CellTable().GetContext();
        if (rangeList != null && rangeList.Count > 0)
        {
            CellRange2 range = rangeList[rangeList.Count - 1];
            if (last < range.LastRow)
            {
                last = range.LastRow;
            }
        }
        return last;
    }

    private int FindLastColumn()
    {
        Worksheet table = worksheet.CellTable();
        // Each row is scanned from its rightmost cell leftward. The scan stops at the first
        // non-blank cell, or at a blank cell with a date format, and that cell decides the row's
        // extent.
        int last = table.GetFixedOrDefault((short)0);
        for (int rowPosition = 0; rowPosition < table.GetCells().Count; rowPosition++)
        {
            SheetRow row = table.GetCells().GetAt(rowPosition);
            for (int cellPosition = row.GetCellCount() - 1; cellPosition >= 0; cellPosition--)
            {
                Cell cell = row.GetCell(cellPosition);
                Cell2 format = cell.GetFormula();
                if (cell.GetDisplayKind() != CellType.Blank)
                {
                    int columnIndex = cell.GetColumnIndex();
                    // Text that may overflow into neighbouring columns is measured unless the cell
                    // shrinks to fit. For shared cells, each segment is measured separately and
                    // its width is stored back into the segment's Index.
                    if (!format.IsShrinkToFit() && cell.GetDisplayKind() == CellType.Text)
                    {
                        string text = cell.GetText();
                        int textWidth = 0;
                        if (cell.IsShared())
                        {
                            ArrayList parts = cell.GetExportParts();
                            for (int partIndex = 0; partIndex < parts.Count; partIndex++)
                            {
                                TextSegment segment = (TextSegment)parts[partIndex];
                                segment.Index = session.GetAccumulator().MeasureText(segment.Style, segment.Text);
                                textWidth += segment.Index;
                            }
                        }
                        else
                        {
                            textWidth = session.GetAccumulator().MeasureText(cell.GetFormula(), text);
                        }
                        // Walks right from the cell's column, adding column widths until the total
                        // exceeds the text width plus 5 pixels. For example, 100-pixel text in
                        // column 3 with 64-pixel columns gives 64, then 128 > 105, so column 4
                        // counts as used. If the total never passes that by column 255, the cell's
                        // own column is kept.
                        int total = 0;
                        for (int column = columnIndex; column <= 255; column++)
                        {
                            total += GetEntrySize(column);
                            if (total > textWidth + 5)
                            {
                                columnIndex = column;
                                break;
                            }
                        }
                    }
                    if (last < columnIndex)
                    {
                        last = columnIndex;
                    }
                    break;
                }
                if (format != null && DateConverter.IsDateFormat(format, session.GetMetadata()))
                {
                    if (last < cell.GetColumnIndex())
                    {
                        last = cell.GetColumnIndex();
                    }
                    break;
                }
            }
        }
        // Every range's LastColumn can widen the result, not just that of the last range.
        CellRangeCollection rangeList = worksheet.CellTable().GetContext();
        if (rangeList != null)
        {
            for (int i = 0; i < rangeList.Count; i++)
            {
                CellRange2 range = rangeList[i];
                if (last < range.LastColumn)
                {
                    last = range.LastColumn;
                }
            }
        }
        return last;
    }

    private EntryInfo CreateEntry(TableCell format)
    {
        EntryInfo entry = new EntryInfo();
        entry.ColumnIndex = format.GetColumnIndex();
        entry.CellIndex = format.GetCellIndex();
        entry.Cell = format.GetCell();
        entry.Width = GetEntrySize(format.GetColumnIndex());
        // Blank or hidden columns are flagged Hidden and counted as zero pixels wide.
        if (format.IsBlank() || format.IsHidden())
        {
            entry.Hidden = true;
            entry.Width = 0;
        }
        // An entry counts as default only when it uses DefaultCellIndex and its width equals the
        // sheet's default pixel width.
        if (format.GetCellIndex() == DefaultCellIndex && entry.Width == worksheet.CellTable().GetWidthInPixels())
        {
            entry.IsDefault = true;
        }
        return entry;
    }

    private EntryInfo CreateDefaultEntry(int column)
    {
        EntryInfo entry = new EntryInfo();
        entry.ColumnIndex = column;
        entry.CellIndex = DefaultCellIndex;
        entry.Cell = worksheet.CellCollection().GetDefaultCell();
        entry.Width = worksheet.CellTable().GetWidthInPixels();
        entry.IsDefault = true;
        return entry;
    }

    private EntryInfo GetEntry(int column)
    {
        int position = worksheet.CellTable().GetLineFormats().FindIndex(column);
        // A column with no stored format gets a default entry.
        if (position == -1)
        {
            return CreateDefaultEntry(column);
        }
        TableCell format = worksheet.CellTable().GetLineFormats().GetAt(position);
        return CreateEntry(format);
    }

    /// <summary>
    /// Merges each run of adjacent columns that IsSameAs reports as equal into one entry, raising
    /// its Count once per extra column. For example, columns 0–2 equal and column 3 different give
    /// two blocks, and the first is incremented twice. When lastColumn is -1, no block is added.
    /// </summary>
    private void BuildBlocks()
    {
        EntryInfo current = null;
        for (int column = 0; column <= lastColumn; column++)
        {
            EntryInfo entry = GetEntry(column);
            if (current != null && current.IsSameAs(entry))
            {
                current.Count++;
            }
            else
            {
                if (current != null)
                {
                    blocks.Add(current);
                }
                current = entry;
            }
        }
        if (current != null)
        {
            blocks.Add(current);
        }
    }

    internal ArrayList GetBlocks()
    {
        return blocks;
    }

    /// <summary>
    /// Sums the widths of columns 0 through lastColumn inclusive into a long.
    /// </summary>
    internal long GetTotalSize()
    {
        long result = 0L;
        for (int column = 0; column <= lastColumn; column++)
        {
            result += GetEntrySize(column);
        }
        return result;
    }

    /// <summary>
    /// Copies the hyperlinks into an array, sorts it with SpanComparer and stores the result. links
    /// stays null when there are none, and AssignLinks checks for that first.
    /// </summary>
    private void SortLinks()
    {
        SpanCollection cache = worksheet.CellTable().GetCache();
        int count = cache.Count;
        if (count == 0)
        {
            links = null;
            return;
        }
        CellHyperlink[] items = new CellHyperlink[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = cache[i];
        }
        IComparer comparer = new SpanComparer();
        Array.Sort(items, comparer);
        links = new ArrayList(count);
        for (int i = 0; i < count; i++)
        {
            links.Add(items[i]);
        }
    }

    /// <summary>
    /// Resolves each linked item to a sheet name and a range and keeps only the ranges on this
    /// worksheet. If none match, namedRanges keeps its default null.
    /// </summary>
    private void CollectNamedRanges()
    {
        ArrayList linkedItems = session.GetLinkedItems();
        int total = linkedItems.Count;
        if (total == 0)
        {
            namedRanges = null;
            return;
        }
        CellRange2[] items = new CellRange2[total];
        int count = 0;
        for (int i = 0; i < total; i++)
        {
            string sheetName = null;
            CellHyperlink link = (CellHyperlink)linkedItems[i];
            CellRange2 range;
            bool found = TextEscaper.TryReadAddress(session.archive.GetWorkbook(), link, out sheetName, out range);
            if (found && sheetName == worksheet.Name())
            {
                items[count] = range;
                count++;
            }
        }
        if (count == 0)
        {
            return;
        }
        IComparer comparer = new SortKeyComparer();
        // Only the first count slots are sorted, because the array was sized for every linked item
        // and unused slots remain at its end.
        Array.Sort(items, 0, count, comparer);
        namedRanges = new ArrayList(count);
        for (int i = 0; i < count; i++)
        {
            namedRanges.Add(items[i]);
        }
    }

    private void SortRanges()
    {
        CellRangeCollection rangeList = worksheet.CellTable().GetContext();
        int count = rangeList.Count;
        if (count == 0)
        {
            ranges = null;
            return;
        }
        CellRange2[] items = new CellRange2[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = rangeList[i];
        }
        IComparer comparer = new SortKeyComparer();
        Array.Sort(items, comparer);
        ranges = new ArrayList(count);
        for (int i = 0; i < count; i++)
        {
            ranges.Add(items[i]);
        }
    }

    /// <summary>
    /// Gives the renderer every range that contains its start row, and stops at the first range
    /// that begins below that row. Ranges ending above the row are removed from the planner for
    /// good, so a later call with a smaller start row will not see them. For example, with ranges
    /// over rows 1–3 and 5–8 and a start of 6, the first is removed and the second is attached.
    /// Once the list is empty it becomes null, and later calls return at once.
    /// </summary>
    private void AssignRanges(FormulaRenderer renderer)
    {
        if (ranges == null)
        {
            return;
        }
        int start = renderer.GetStartIndex();
        int count = ranges.Count;
        renderer.ranges = new ArrayList(count);
        ArrayList passed = new ArrayList(count);
        for (int i = 0; i < count; i++)
        {
            CellRange2 range = (CellRange2)ranges[i];
            if (start >= range.FirstRow && start <= range.LastRow)
            {
                renderer.ranges.Add(range);
            }
            else
            {
                if (start < range.FirstRow)
                {
                    break;
                }
                if (start > range.LastRow)
                {
                    passed.Add(range);
                }
            }
        }
        for (int i = 0; i < passed.Count; i++)
        {
            ranges.Remove(passed[i]);
        }
        if (ranges.Count == 0)
        {
            ranges = null;
        }
    }

    /// <summary>
    /// Applies the same selection and pruning as AssignRanges to the ranges collected from linked
    /// items.
    /// </summary>
    private void AssignNamedRanges(FormulaRenderer renderer)
    {
        if (namedRanges == null)
        {
            return;
        }
        int start = renderer.GetStartIndex();
        int count = namedRanges.Count;
        renderer.namedRanges = new ArrayList(count);
        ArrayList passed = new ArrayList(count);
        for (int i = 0; i < count; i++)
        {
            CellRange2 range = (CellRange2)namedRanges[i];
            if (start >= range.FirstRow && start <= range.LastRow)
            {
                renderer.namedRanges.Add(range);
            }
            else
            {
                if (start < range.FirstRow)
                {
                    break;
                }
                if (start > range.LastRow)
                {
                    passed.Add(range);
                }
            }
        }
        for (int i = 0; i < passed.Count; i++)
        {
            namedRanges.Remove(passed[i]);
        }
        if (namedRanges.Count == 0)
        {
            namedRanges = null;
        }
    }

    /// <summary>
    /// Applies the same selection and pruning again, using each hyperlink's Position range.
    /// </summary>
    private void AssignLinks(FormulaRenderer renderer)
    {
        if (links == null)
        {
            return;
        }
        int start = renderer.GetStartIndex();
        int count = links.Count;
        renderer.links = new ArrayList(count);
        ArrayList passed = new ArrayList(count);
        for (int i = 0; i < count; i++)
        {
            CellHyperlink link = (CellHyperlink)links[i];
            CellRange2 position = link.Position();
            if (start >= position.FirstRow && start <= position.LastRow)
            {
                renderer.links.Add(link);
            }
            else
            {
                if (start < position.FirstRow)
                {
                    break;
                }
                if (start > position.LastRow)
                {
                    passed.Add(link);
                }
            }
        }
        for (int i = 0; i < passed.Count; i++)
        {
            links.Remove(passed[i]);
        }
        if (links.Count == 0)
        {
            links = null;
        }
    }

    /// <summary>
    /// Scanning resumes from scanStart, so lookups must come in ascending row order. Positions
    /// that have no stored row are skipped.
    /// </summary>
    internal SheetRow FindEntry(int rowIndex)
    {
        // i walks row indices from scanStart, and scanStart advances only past stored rows that
        // did not match. For example, with rows stored at 2 and 5 and scanStart at 0, FindEntry(5)
        // records 2 and returns row 5, so the next call resumes at 2. If nothing matches through
        // lastRow, the method returns null.
        for (int i = scanStart; i <= lastRow; i++)
        {
            int position = worksheet.CellTable().GetCells().FindIndex(i);
            if (position != -1)
            {
                SheetRow row = worksheet.CellTable().GetCells().GetAt(position);
                if (row.RowIndex == rowIndex)
                {
                    return row;
                }
            }
            else
            {
                continue;
            }
            scanStart = i;
        }
        return null;
    }

    /// <summary>
    /// The row may be null when FindEntry finds none; the renderer still receives the ranges and
    /// links that touch rowIndex.
    /// </summary>
    internal FormulaRenderer CreateSegment(int rowIndex)
    {
        SheetRow row = FindEntry(rowIndex);
        FormulaRenderer renderer = new FormulaRenderer(session, this, row, rowIndex, session.GetSettings());
        AssignRanges(renderer);
        AssignLinks(renderer);
        AssignNamedRanges(renderer);
        return renderer;
    }

    /// <summary>
    /// Uses a row the caller already has, so FindEntry is not called and scanStart stays unchanged.
    /// </summary>
    internal FormulaRenderer CreateSegmentFrom(SheetRow row, int rowIndex)
    {
        FormulaRenderer renderer = new FormulaRenderer(session, this, row, rowIndex, session.GetSettings());
        AssignRanges(renderer);
        AssignLinks(renderer);
        AssignNamedRanges(renderer);
        return renderer;
    }

    /// <summary>
    /// The range is half-open: from 2 to 5 sums columns 2, 3 and 4, and a from at or above to gives
    /// 0.
    /// </summary>
    internal int SumSizes(int from, int to)
    {
        int result = 0;
        for (int column = from; column < to; column++)
        {
            result += GetEntrySize(column);
        }
        return result;
    }

    internal int GetEntrySize(int column)
    {
        // A missing key makes the Hashtable return null, so each width is read from the table once
        // and then cached; later width changes on the sheet will not be seen.
        object cached = sizeCache[column];
        if (cached != null)
        {
            return (int)cached;
        }
        int size = worksheet.CellTable().GetColumnPixels(column);
        sizeCache[column] = size;
        return size;
    }
}
