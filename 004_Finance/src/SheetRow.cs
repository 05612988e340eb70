/// <summary>
/// One worksheet row: a list of Cell objects kept in ascending column order, an int of packed
/// flags, and a raw height that GetHeight divides by 20. Lookups binary-search that list and,
/// unless told only to find, insert a new Cell at its sorted place and increase the SegmentList's
/// LoadedCount. The sheet-level variant can also resolve the new cell's value and shift the sheet
/// cursor. The flags hold the format index, the collapsed, hidden and invisible bits, an outline
/// bit, and in the upper 16 bits an index into the style sheet's links used by GetStyle,
/// CreateEffectiveStyle and ApplyStyleToRange.
/// </summary>
internal sealed class SheetRow
{
    private System.Collections.ArrayList cells;

    internal int RowIndex;

    /// <summary>
    /// The value is 0xF0100: 15 in the upper half and a clear low byte, so the row starts visible,
    /// not hidden, not collapsed, with the outline bit off and format index 0.
    /// </summary>
    private int flags = 983296;

    private short height;

    internal SegmentList Sheet;

    internal SheetRow(int rowIndex, SegmentList sheet, double rowHeight, int capacity)
    {
        RowIndex = rowIndex;
        // The height is stored as given, truncated to short, in the raw units that GetHeightRaw
        // returns.
        height = (short)rowHeight;
        Sheet = sheet;
        capacity = ((capacity < 16) ? 16 : capacity);
        cells = new System.Collections.ArrayList(capacity);
    }

    internal SheetRow(int rowIndex, SegmentList sheet, double rowHeight, bool visible)
    {
        RowIndex = rowIndex;
        height = (short)rowHeight;
        Sheet = sheet;
        cells = new System.Collections.ArrayList(16);
        SetVisible(visible);
    }

    internal SheetRow(SegmentList sheet)
    {
        Sheet = sheet;
        cells = new System.Collections.ArrayList(1);
    }

    internal int GetCellCount()
    {
        return cells.Count;
    }

    internal System.Collections.ArrayList GetCells()
    {
        return cells;
    }

    internal bool HasCells()
    {
        return cells.Count > 0;
    }

    /// <summary>
    /// The index is the position in the list, not the column number.
    /// </summary>
    public Cell GetCell(int index)
    {
        return (Cell)cells[index];
    }

    internal Cell AddCell(int column)
    {
        // Appends without checking order, so callers must add columns in increasing order because
        // the lookups binary-search this list.
        Cell cell = new Cell(RowIndex, (short)column, Sheet.Owner);
        cells.Add(cell);
        return cell;
    }

    public Cell this[int column]
    {
        get
        {
            // The indexer resets the sheet cursor before a lookup that creates and counts the cell
            // when it is missing.
            Sheet.ResetCursor();
            return FindOrCreateCell(column, findOnly: false, countNew: true);
        }
    }

    public System.Collections.IEnumerator GetCellEnumerator()
    {
        return new CollectionEnumerator(this);
    }

    internal Cell FindOrCreateCell(int column, bool findOnly, bool countNew)
    {
        int middle = -1;
        Cell result;
        int high;
        Cell cell;
        int low = 0;
        high = cells.Count - 1;
        result = null;
        // Fast path: an empty row, or a column past the last cell, appends the new cell and keeps
        // the order without a search.
        if (cells.Count == 0 || column > ((Cell)cells[high]).GetColumnIndex())
        {
            if (findOnly)
            {
                return null;
            }
            result = new Cell(RowIndex, (short)column, Sheet.Owner);
            cells.Add(result);
            if (countNew)
            {
                Sheet.LoadedCount += 1;
            }
            return result;
        }
        cell = null;
        while (low <= high)
        {
            middle = (low + high) / 2;
            cell = (Cell)cells[middle];
            if (cell.GetColumnIndex() == column)
            {
                return cell;
            }
            if (cell.GetColumnIndex() > column)
            {
                high = middle - 1;
            }
            else
            {
                low = middle + 1;
            }
        }
        if (findOnly)
        {
            return null;
        }
        // On a miss, middle is the last slot probed. For example, with columns 2, 5, 9 and column
        // 7, the search probes 5 then 9 and ends with middle 2; since 7 < 9, the new cell goes in
        // at 2, giving 2, 5, 7, 9.
        if (column > ((Cell)cells[middle]).GetColumnIndex())
        {
            middle++;
        }
        result = new Cell(RowIndex, (short)column, Sheet.Owner);
        cells.Insert(middle, result);
        if (countNew)
        {
            Sheet.LoadedCount += 1;
        }
        return result;
    }

    internal Cell EnsureCell(int column)
    {
        return FindOrCreateCell(column, findOnly: false, countNew: true);
    }

    /// <summary>
    /// Same sorted lookup as FindOrCreateCell, but every created cell is counted in segments, may
    /// be resolved through segments.ResolveValue, and may move the segments cursor, with position
    /// compared against CursorPosition.
    /// </summary>
    internal Cell FindOrCreateCellInSheet(SegmentList segments, int column, bool findOnly, bool resolve, bool adjustCursor, int position)
    {
        int middle;
        Cell cell;
        int high;
        Cell result;
        if (cells.Count == 0)
        {
            if (findOnly)
            {
                return null;
            }
            result = new Cell(RowIndex, (short)column, segments.Owner);
            cells.Add(result);
            segments.LoadedCount++;
            if (resolve)
            {
                segments.ResolveValue(result, this);
            }
            // A new cell at a position before the cursor's position moves the cursor index forward
            // one step.
            if (adjustCursor && position < segments.CursorPosition)
            {
                segments.CursorIndex++;
            }
            return result;
        }
        high = cells.Count - 1;
        cell = (Cell)cells[high];
        if (column == cell.GetColumnIndex())
        {
            return cell;
        }
        Cell appended;
        if (column > cell.GetColumnIndex())
        {
            if (findOnly)
            {
                return null;
            }
            appended = new Cell(RowIndex, (short)column, Sheet.Owner);
            cells.Add(appended);
            segments.LoadedCount++;
            if (resolve)
            {
                segments.ResolveValue(appended, this);
            }
            if (adjustCursor && position < segments.CursorPosition)
            {
                segments.CursorIndex++;
            }
            return appended;
        }
        int low = 0;
        middle = -1;
        while (low <= high)
        {
            middle = (low + high) / 2;
            cell = (Cell)cells[middle];
            if (cell.GetColumnIndex() == column)
            {
                return cell;
            }
            if (cell.GetColumnIndex() > column)
            {
                high = middle - 1;
            }
            else
            {
                low = middle + 1;
            }
        }
        if (findOnly)
        {
            return null;
        }
        if (column > ((Cell)cells[middle]).GetColumnIndex())
        {
            middle++;
        }
        Cell inserted = new Cell(RowIndex, (short)column, Sheet.Owner);
        cells.Insert(middle, inserted);
        segments.LoadedCount++;
        if (resolve)
        {
            segments.ResolveValue(inserted, this);
        }
        // At the cursor's own position, an insertion at or before CursorOffset pushes the cell at
        // that offset one slot right, so CursorOffset and CursorIndex both advance.
        if (adjustCursor)
        {
            if (position < segments.CursorPosition)
            {
                segments.CursorIndex++;
            }
            else if (position == segments.CursorPosition && middle <= segments.CursorOffset)
            {
                segments.CursorIndex++;
                segments.CursorOffset++;
            }
        }
        return inserted;
    }

    public Cell FindCell(int column)
    {
        return FindOrCreateCell(column, findOnly: true, countNew: false);
    }

    internal int GetFlags()
    {
        return flags;
    }

    internal void SetFlags(int value)
    {
        flags = value;
    }

    internal int GetOutlineLevel()
    {
        if (!IsOutlineSet())
        {
            return 15;
        }
        // Without the outline bit the level reads as 15. Otherwise the upper 16 bits are masked as
        // a long, which gives 0 to 65535 whatever the sign bit.
        return (int)(((long)flags & 4294901760L) >> 16);
    }

    internal void SetOutlineLevel(int level)
    {
        // Clears the old level but keeps the low 16 flag bits, and stores -1 as 15. For example,
        // level 3 puts 3 in the upper half and, if the outline bit was clear, sets it.
        flags &= 65535;
        int value = level;
        if (value == -1)
        {
            value = 15;
        }
        flags |= value << 16;
        if (!IsOutlineSet())
        {
            SetOutlineSet(!(value == 15));
        }
    }

    internal ushort GetHeightRaw()
    {
        // Casting through ushort lets raw values above 32767 round-trip through the short field.
        return (ushort)height;
    }

    internal void SetHeightRaw(ushort value)
    {
        // A raw height of 0 hides the row and leaves the stored height unchanged; any other value
        // unhides the row and stores it.
        if (value > 0)
        {
            SetHidden(hidden: false);
            height = (short)value;
        }
        else
        {
            SetHidden(hidden: true);
        }
    }

    public double GetHeight()
    {
        if (IsHidden())
        {
            return 0.0;
        }
        // Hidden rows report 0; otherwise the result is raw / 20, so 300 gives 15.
        return (float)height / 20f;
    }

    public void SetHeight(double value)
    {
        if (value <= 0.0)
        {
            SetHidden(hidden: true);
        }
        // Rounds to the nearest twentieth, so 15.0 gives 300. A value of 0 or less hides the row
        // but still stores the rounded result, and afterwards SetVisible(false) sets the 0x40 bit.
        height = (short)(value * 20.0 + 0.5);
        SetVisible(visible: false);
    }

    public bool IsHidden()
    {
        return (flags & 0x20) != 0;
    }

    public void SetHidden(bool hidden)
    {
        if (hidden)
        {
            flags |= 32;
            return;
        }
        flags &= -33;
        // When a row with no height is unhidden, the owner's GetWidth value becomes the raw
        // height.
        if (height == 0)
        {
            height = (short)Sheet.Owner.GetWidth();
        }
    }

    internal bool IsCollapsed()
    {
        return (flags & 0x10) != 0;
    }

    internal void SetCollapsed(bool collapsed)
    {
        if (collapsed)
        {
            flags |= 16;
        }
        else
        {
            flags &= -17;
        }
    }

    internal double GetHeightPoints()
    {
        return (double)(int)GetHeightRaw() / 20.0;
    }

    internal bool IsOutlineSet()
    {
        return (flags & 0x80) != 0;
    }

    internal void SetOutlineSet(bool value)
    {
        if (value)
        {
            flags |= 128;
        }
        else
        {
            flags &= -129;
        }
    }

    public int GetRowIndex()
    {
        return RowIndex;
    }

    internal void SetRowIndex(int index)
    {
        RowIndex = index;
    }

    internal byte GetFormatIndex()
    {
        return (byte)(flags & 0xF);
    }

    internal void SetFormatIndex(byte index)
    {
        // index must be 0 to 15, because higher bits would be ORed into the collapsed and hidden
        // flags.
        flags &= -16;
        flags |= index;
    }

    public byte ReadFormatIndex()
    {
        return GetFormatIndex();
    }

    public bool IsVisible()
    {
        // A set 0x40 bit means not visible, so a clear bit reads as visible.
        return (flags & 0x40) == 0;
    }

    public void SetVisible(bool visible)
    {
        if (visible)
        {
            flags &= -65;
        }
        else
        {
            flags |= 64;
        }
    }

    public Cell2 CreateEffectiveStyle()
    {
        Cell2 style = new Cell2(GetStyleSheet().Sheets());
        // Without the outline bit, or with a level at or beyond the link count, the new style
        // copies the summary style; otherwise it is linked to the entry at that level.
        if (!IsOutlineSet())
        {
            style.CopyFrom(GetStyleSheet().Sheets().GetSummary());
            return style;
        }
        int index = GetOutlineLevel();
        if (index < GetStyleSheet().Sheets().GetLinks().Count)
        {
            style.LinkToWorksheet(GetStyleSheet().Sheets(), index);
        }
        else
        {
            style.CopyFrom(GetStyleSheet().Sheets().GetSummary());
        }
        return style;
    }

    internal void ApplyStyle(Cell2 style)
    {
        SetOutlineSet(value: true);
        // The outline bit is set first so that SetOutlineLevel does not decide it from the level.
        // The level becomes the style's link index, with -1 stored as 15.
        SetOutlineLevel(GetStyleSheet().Sheets().IndexOfLink(style));
    }

    internal Cell2 GetStyle()
    {
        // Returns the shared summary or link object itself, not the copy that CreateEffectiveStyle
        // makes.
        if (!IsOutlineSet())
        {
            return GetStyleSheet().Sheets().GetSummary();
        }
        int index = GetOutlineLevel();
        if (index < GetStyleSheet().Sheets().GetLinks().Count)
        {
            return GetStyleSheet().Sheets().GetLinks()[index];
        }
        return GetStyleSheet().Sheets().GetSummary();
    }

    internal bool HasCustomStyle()
    {
        if (IsOutlineSet())
        {
            // Level 15 means no custom style even when the outline bit is set.
            return GetOutlineLevel() != 15;
        }
        return false;
    }

    internal Worksheet2 GetStyleSheet()
    {
        return Sheet.Owner.GetEnvironment();
    }

    internal int GetFirstColumn()
    {
        if (GetCellCount() == 0)
        {
            // An empty row reports 0, the same as a row whose first cell is in column 0.
            return 0;
        }
        return ((Cell)cells[0]).GetColumnIndex();
    }

    internal int GetLastColumn()
    {
        if (GetCellCount() == 0)
        {
            return 0;
        }
        return ((Cell)cells[GetCellCount() - 1]).GetColumnIndex();
    }

    public void ApplyStyleToRange(Cell2 style, FlagSet2 options)
    {
        Worksheet owner = Sheet.Owner;
        SortedEntryList columns = owner.GetLineFormats();
        // With option 01, the whole row takes the given style and every cell is pointed at the
        // row's new level.
        if (options.GetOption01())
        {
            ApplyStyle(style);
            int styleIndex = GetOutlineLevel();
            for (int i = 0; i < cells.Count; i++)
            {
                Cell cell = (Cell)cells[i];
                cell.SetChainIndex(styleIndex);
            }
            return;
        }
        // Maps each original sheet index to its index after restyling, so cells sharing a format
        // are converted once and the rest reuse the result.
        System.Collections.Hashtable converted = new System.Collections.Hashtable();
        int key = 0;
        Cell2 cellStyle = null;
        for (int j = 0; j < cells.Count; j++)
        {
            Cell rowCell = (Cell)cells[j];
            key = rowCell.ResolveSheetIndex();
            if (converted[key] != null)
            {
                rowCell.SetChainIndex((int)converted[key]);
                continue;
            }
            cellStyle = rowCell.CreateFormula();
            NumericText.CopyFormatting(style, cellStyle, options);
            rowCell.AttachFormula(cellStyle);
            converted.Add(key, rowCell.ResolveSheetIndex());
        }
        for (int k = 0; k < columns.Count; k++)
        {
            TableCell column = columns.GetByIndex(k);
            if (!column.HasCell())
            {
                continue;
            }
            // Columns whose format has a cell also get the style in this row; GetCellIncluding is
            // used only when GetOrCreateCell returns null.
            Cell columnCell = owner.GetOrCreateCell(RowIndex, column.GetColumnIndex());
            if (columnCell == null)
            {
                columnCell = owner.GetCellIncluding(RowIndex, column.GetColumnIndex(), false);
                key = columnCell.ResolveSheetIndex();
                if (converted[key] != null)
                {
                    columnCell.SetChainIndex((int)converted[key]);
                    continue;
                }
                cellStyle = columnCell.CreateFormula();
                NumericText.CopyFormatting(style, cellStyle, options);
                columnCell.AttachFormula(cellStyle);
                converted[key] = columnCell.ResolveSheetIndex();
            }
        }
        // Finally, the row's own style is rebuilt from its effective style with the requested
        // formatting merged in.
        cellStyle = CreateEffectiveStyle();
        NumericText.CopyFormatting(style, cellStyle, options);
        ApplyStyle(cellStyle);
    }
}
