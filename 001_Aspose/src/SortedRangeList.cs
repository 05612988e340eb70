/// <summary>
/// Keeps cell areas in a list ordered by row and start column, and refuses to store an area that
/// overlaps one already present. Lookups return the index of an exact match or a negative value.
/// Inserts return the new index, or -i-1 to name the first conflicting entry.
/// </summary>
internal class SortedRangeList : RangeListBase {
    internal SortedRangeList(int capacity) : base(capacity) {
    }
    internal SortedRangeList(SortedRangeList source, bool deep) : base(source, deep) {
    }
    public override int FindIndex(int startRow, int startColumn, int endRow, int endColumn) {
        if (count < 1) {
            return -1;
        }
        int index = FindStart(startRow, startColumn);
        if (index < 0) {
            return index;
        }
        // FindStart locates the entry by its start position. The entry only counts as a match if
        // its end row and end column also agree; otherwise -index-1 is returned.
        if (endRows[index] == endRow && CellAreaList.EndColumnOf(packedColumns[index]) == endColumn) {
            return index;
        }
        return -index - 1;
    }
    public override int FindAreaIndex(Aspose.Cells.CellArea area) {
        if (count < 1) {
            return -1;
        }
        int index = FindIndex(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
        if (index < 0) {
            return index;
        }
        // A successful lookup also makes that entry the current one.
        SetCurrent(index);
        return index;
    }
    protected override int InsertOrFind(int startRow, int endRow, int columns) {
        if (count < 1) {
            this.SetFirst(startRow, endRow, columns);
            count = 1;
            return 0;
        }
        int i, insertAt, existingStartColumn;
        int newStartColumn = CellAreaList.StartColumnOf(columns);
        int existingStartRow;
        int newEndColumn = CellAreaList.EndColumnOf(columns);
        insertAt = -1;
        // Entries that lie wholly above the new rows move the insert point past them. The first
        // entry that lies wholly below ends the scan, and the new area is placed before it.
        for (i = 0; i < count; i++) {
            if (endRows[i] < startRow) {
                insertAt = i;
            } else {
                existingStartRow = startRows[i];
                if (existingStartRow > endRow) {
                    insertAt++;
                    InsertAt(insertAt, startRow, endRow, columns);
                    return insertAt;
                }
                existingStartColumn = packedColumns[i];
                int existingEndColumn = CellAreaList.EndColumnOf(existingStartColumn);
                existingStartColumn = CellAreaList.StartColumnOf(existingStartColumn);
                // With the same start row, the new area goes after entries that end to its left
                // and before entries that start to its right. Any column overlap is a conflict.
                if (existingStartRow == startRow) {
                    if (existingStartColumn == newStartColumn) {
                        return -i - 1;
                    }
                    if (existingStartColumn < newStartColumn) {
                        if (existingEndColumn >= newStartColumn) {
                            return -i - 1;
                        }
                        insertAt = i;
                    } else if (existingStartColumn <= newEndColumn) {
                        return -i - 1;
                    }
                } else {
                    // When rows overlap but start rows differ, a column overlap is a conflict. For
                    // example, new rows 3-4, columns 4-6 against an existing rows 0-5, columns 0-2
                    // is not a conflict, and the new area goes in at index 1.
                    if (existingStartColumn <= newEndColumn && existingEndColumn >= newStartColumn) {
                        return -i - 1;
                    }
                    if (existingStartRow < startRow) {
                        insertAt = i;
                    }
                }
            }
        }
        insertAt++;
        InsertAt(insertAt, startRow, endRow, columns);
        return insertAt;
    }
    public override bool IsFixedSize() {
        return false;
    }
    protected override bool IsReadOnlyCollection() {
        return false;
    }
}
