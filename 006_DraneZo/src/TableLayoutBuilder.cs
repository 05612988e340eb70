/*
 * Turns a run of table paragraphs in a DocumentSession into a tree of BreakElement tables,
 * ParagraphCollection rows and MergeNodeBuilder cells. LayoutTable computes column widths once and
 * calls LayoutRow for each row; LayoutRow calls LayoutCell for each cell. LayoutCell hands plain
 * paragraphs to the FieldRunWriter or recurses into LayoutTable one depth deeper. Each method
 * takes a character position and returns the position past what it consumed. Top-level rows end at
 * character 7 with the row-end flag, and nested depths use '\r' with the inner flags. SetDocument
 * and SetParagraphProps must be called before layout.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class TableLayoutBuilder
{
    private FieldRunWriter _runWriter;
    private DocumentSession _document;

    public DocumentSession GetDocument()
    {
        return _document;
    }

    public void SetDocument(DocumentSession document)
    {
        _document = document;
    }

    public FieldRunWriter GetParagraphProps()
    {
        return _runWriter;
    }

    public void SetParagraphProps(FieldRunWriter runWriter)
    {
        _runWriter = runWriter;
    }

    /// <summary>
    /// Keeps every table-kind sprm. A sprm packing to 25707 instead holds a 4-byte offset; when
    /// that offset lies inside the package stream, the shared reader is moved there and more
    /// entries are read into the same list. Offsets at or past the stream length are skipped.
    /// </summary>
    internal EntryList2 ReadRowCells(ItemListRecord2 record)
    {
        EntryList2 entries = new EntryList2();
        foreach (SprmEntry entry in record.GetItems())
        {
            if (entry.GetSprm().GetKind() == SprmOperation2.SprmKind.Table)
            {
                entries.GetItems().Add(entry);
                continue;
            }
            if (entry.GetSprm().Pack() == 25707)
            {
                uint offset = BitConverter.ToUInt32(entry.ToBytes(), 0);
                Stream stream = _document.GetPackage().GetReader().BaseStream;
                if (offset >= stream.Length)
                {
                    continue;
                }
                stream.Position = offset;
                entries.ReadFrom(_document.GetPackage().GetReader());
            }
        }
        return entries;
    }

    /// <summary>
    /// Column widths and the binding come from the first row and are shared by every row. A nested
    /// table keeps laying out rows while the itap depth is at least its own depth. A top-level
    /// table stops when a paragraph leaves the table or when the position reaches the table
    /// writer's end position.
    /// </summary>
    internal int LayoutTable(BreakElement table, int start, uint depth)
    {
        int position = start;
        RowProperties row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
        short[] widths = ComputeColumnWidths(position, depth);
        int rowEnd = FindNextRowEnd(position, depth);
        EntryList2 entries = ReadRowCells(_document.GetBodyWriter().GetProperties(rowEnd));
        table.SetFooter(new FooterRenderer(widths));
        table.SetBinding(new BindingInfo());
        table.GetBinding().Bind(_document, entries.GetItems());
        if (depth > 1u)
        {
            while (row.ItapDepth >= depth)
            {
                position = LayoutRow(table, position, widths, depth);
                row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
            }
            return position;
        }
        while (row.IsInTable)
        {
            position = LayoutRow(table, position, widths, depth);
            if (position == _document.GetTableWriter().GetEndPosition())
            {
                break;
            }
            row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
        }
        return position;
    }

    /// <summary>
    /// Only the first sprm packing to 54792 is used. Returns 0 when there is none, and LayoutRow
    /// treats 0 as no limit on cells.
    /// </summary>
    internal int CountRowCells(EntryList2 entries)
    {
        foreach (SprmEntry entry in entries.GetItems())
        {
            if (entry.GetSprm().Pack() != 54792)
            {
                continue;
            }
            RowCounter counter = new RowCounter();
            BinaryReader reader = new BinaryReader(new MemoryStream(entry.ToBytes()));
            counter.ReadFrom(reader);
            return counter.GetRows().Count;
        }
        return 0;
    }

    /// <summary>
    /// Row sprms are read at the row-end position from FindNextRowEnd and apply to every cell of
    /// the row. After the loop, the position steps once more, past the row-end mark.
    /// </summary>
    protected int LayoutRow(BreakElement table, int start, short[] widths, uint depth)
    {
        int position = start;
        int cellIndex;
        RowProperties row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
        ParagraphCollection rowItems = new ParagraphCollection();
        EntryList2 entries;
        int rowEnd = FindNextRowEnd(position, depth);
        int cellCount;
        ItemListRecord2 record = _document.GetBodyWriter().GetProperties(rowEnd);
        entries = ReadRowCells(record);
        cellCount = 0;
        SizedItemList[] items = _document.GetTableWriter().GetRange(rowEnd, rowEnd + 1);
        if (entries != null)
        {
            rowItems.SetRowProperties(new TableRowProperties());
            rowItems.GetRowProperties().ReadRowSprms(_document, entries, items);
            cellCount = CountRowCells(entries);
        }
        int column = 0;
        cellIndex = 0;
        if (depth > 1u)
        {
            // Inner rows end at a paragraph mark flagged as inner row end; once a nonzero cellCount
            // of cells is laid out the row is closed early, and the step below skips the mark.
            while (!(_document.GetStringTable().GetChar(position) == '\r' && row.IsInnerRowEnd) && row.IsInTable)
            {
                if (cellCount != 0 && cellCount == cellIndex)
                {
                    break;
                }
                position = LayoutCell(rowItems, position, entries, widths, ref column, cellIndex, depth);
                cellIndex++;
                row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
            }
        }
        else
        {
            // A character 7 without the row-end flag does not stop this loop, so each such mark
            // only ends a cell.
            while ((_document.GetStringTable().GetChar(position) != 7 || !row.IsRowEnd) && row.IsInTable)
            {
                position = LayoutCell(rowItems, position, entries, widths, ref column, cellIndex, depth);
                cellIndex++;
                row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
            }
        }
        table.GetItems().Add(rowItems);
        position++;
        return position;
    }

    /// <summary>
    /// column holds the grid column where this cell starts and is advanced by the cell's span; with
    /// spans 2 and 1, the second cell receives column 2. The loop runs up to the cell end from
    /// SkipToRowEnd and relies on each nested layout or ScanSeparators call moving position
    /// forward.
    /// </summary>
    protected int LayoutCell(ParagraphCollection rowItems, int start, EntryList2 entries, short[] widths, ref int column, int cellIndex, uint depth)
    {
        int position = start;
        MergeNodeBuilder cell = new MergeNodeBuilder();
        int cellEnd = SkipToRowEnd(start, depth);
        if (entries != null)
        {
            cell.SetMergeInfo(new TableCellProperties());
            cell.GetMergeInfo().ReadTableProperties(_document, entries, cellIndex, column, widths);
            column = column + cell.GetMergeInfo().GetColumnSpan().GetValue();
        }
        while (position < cellEnd)
        {
            // A paragraph with deeper itap depth starts a nested table. LayoutTable returns the
            // position after that table, so its rows are not scanned again here.
            if (new RowProperties(_document.GetBodyWriter().GetProperties(position)).ItapDepth > depth)
            {
                BreakElement nested = new BreakElement();
                cell.GetChildren().Add(nested);
                position = LayoutTable(nested, position, depth + 1u);
            }
            else
            {
                ParagraphWriter paragraph = new ParagraphWriter();
                cell.GetChildren().Add(paragraph);
                position = _runWriter.ScanSeparators(paragraph, position, true, int.MaxValue);
            }
        }
        rowItems.GetCells().Add(cell);
        return position;
    }

    /// <summary>
    /// Collects the distinct cell boundaries of every row from sprm 54792 and returns the gaps
    /// between consecutive sorted boundaries. Boundaries 0, 1440 and 2880 give widths 1440 and
    /// 1440; fewer than two boundaries give an empty array.
    /// </summary>
    protected short[] ComputeColumnWidths(int start, uint depth)
    {
        List<short> boundaries = new List<short>();
        List<short> widths = new List<short>();
        int next = start;
        ItemListRecord2 record = _document.GetBodyWriter().GetProperties(next);
        RowProperties row = new RowProperties(record);
        int rowEnd = FindRowEnd(next, out next, depth);
        while (row.IsInTable)
        {
            foreach (SprmEntry entry in record.GetItems())
            {
                if (entry.GetSprm().Pack() == 54792)
                {
                    byte[] data = entry.ToBytes();
                    if (data.Length < 3)
                    {
                        continue;
                    }
                    // data[2] gives the cell count. It is capped so that reading boundary index+1
                    // at offset 3 + 2*(index+1) stays inside the array: an 11-byte entry allows at
                    // most 3 cells even when data[2] says 5.
                    int count = Math.Min((int)data[2], Math.Max(0, (data.Length - 5) / 2));
                    for (int index = 0; index < count; index++)
                    {
                        short left = BitConverter.ToInt16(entry.ToBytes(), 3 + index * 2);
                        if (!boundaries.Contains(left))
                        {
                            boundaries.Add(left);
                        }
                        short right = BitConverter.ToInt16(entry.ToBytes(), 3 + (index + 1) * 2);
                        if (!boundaries.Contains(right))
                        {
                            boundaries.Add(right);
                        }
                    }
                }
            }
            record = _document.GetBodyWriter().GetProperties(rowEnd);
            row = new RowProperties(record);
            int previous = rowEnd;
            rowEnd = FindRowEnd(next, out next, depth);
            // Stops when FindRowEnd makes no progress, as at the end of the text, so a table
            // reaching the last character ends the loop.
            if (previous == rowEnd)
            {
                break;
            }
        }
        boundaries.Sort();
        for (int index = 0; index < boundaries.Count - 1; index++)
        {
            widths.Add((short)(boundaries[index + 1] - boundaries[index]));
        }
        return widths.ToArray();
    }

    /// <summary>
    /// Returns the position of the mark that ends the row and sets next to the position after it.
    /// At the top level the method jumps between character 7 marks until one has the row-end flag.
    /// Nested levels jump between '\r' marks and also continue while the itap depth is deeper,
    /// which passes over rows of tables nested inside. At the last character it stops without
    /// stepping, so next can equal end.
    /// </summary>
    internal int FindRowEnd(int start, out int next, uint depth)
    {
        int position = start;
        int end = position;
        RowProperties row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
        if (depth > 1u)
        {
            while (!row.IsInnerRowEnd && row.IsInTable || row.ItapDepth > depth)
            {
                while (_document.GetStringTable().GetChar(position) != '\r')
                {
                    if (_document.GetStringTable().GetLength() - 1 == position)
                    {
                        break;
                    }
                    position++;
                }
                end = position;
                row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
                if (_document.GetStringTable().GetLength() - 1 == position)
                {
                    break;
                }
                position++;
            }
        }
        else
        {
            while (!row.IsRowEnd && row.IsInTable)
            {
                while (_document.GetStringTable().GetChar(position) != 7)
                {
                    if (_document.GetStringTable().GetLength() - 1 <= position)
                    {
                        break;
                    }
                    position++;
                }
                end = position;
                row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
                if (_document.GetStringTable().GetLength() - 1 <= position)
                {
                    break;
                }
                position++;
            }
        }
        next = position;
        return end;
    }

    protected int FindNextRowEnd(int start, uint depth)
    {
        int next;
        return FindRowEnd(start, out next, depth);
    }

    /// <summary>
    /// Finds the end of the current cell. Nested levels advance until an inner cell end is flagged,
    /// and the top level until character 7. Both stop at the last character and return one past it;
    /// with character 7 at 12, a start of 10 returns 13.
    /// </summary>
    protected int SkipToRowEnd(int start, uint depth)
    {
        int position = start;
        if (depth > 1u)
        {
            RowProperties row = new RowProperties(_document.GetBodyWriter().GetProperties(start));
            while (!row.IsInnerCellEnd && position < _document.GetStringTable().GetLength() - 1)
            {
                position++;
                row = new RowProperties(_document.GetBodyWriter().GetProperties(position));
            }
            position++;
            return position;
        }
        while (_document.GetStringTable().GetChar(position) != 7 && position < _document.GetStringTable().GetLength() - 1)
        {
            position++;
        }
        position++;
        return position;
    }

    /// <summary>
    /// Each boolean is true only when the sprm's first byte is 1, and a later sprm of the same kind
    /// overwrites an earlier one. A nonzero itap depth alone also marks the paragraph as in a
    /// table. The itap sprm needs at least four bytes.
    /// </summary>
    internal sealed class RowProperties
    {
        public bool IsInTable;
        public bool IsRowEnd;
        public bool IsInnerRowEnd;
        public bool IsInnerCellEnd;
        public uint ItapDepth;

        public RowProperties(ItemListRecord2 record)
        {
            foreach (SprmEntry entry in record.GetItems())
            {
                switch ((SprmOperation)entry.GetSprm().Pack())
                {
                    case SprmOperation.sprmPFInTable:
                        IsInTable = entry.ToBytes()[0] == 1;
                        break;
                    case SprmOperation.sprmPFTtp:
                        IsRowEnd = entry.ToBytes()[0] == 1;
                        break;
                    case SprmOperation.sprmPFInnerTableCell:
                        IsInnerCellEnd = entry.ToBytes()[0] == 1;
                        break;
                    case SprmOperation.sprmPFInnerTtp:
                        IsInnerRowEnd = entry.ToBytes()[0] == 1;
                        break;
                    case SprmOperation.sprmPItap:
                        ItapDepth = BitConverter.ToUInt32(entry.ToBytes(), 0);
                        if (ItapDepth > 0u)
                        {
                            IsInTable = true;
                        }
                        break;
                }
            }
        }
    }
}
