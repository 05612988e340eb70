/*
 * Keeps TableCell items in ascending column-index order so that IndexOfKey can binary-search them.
 * The indexer returns the cell for a column; when none exists, it creates one with the list's
 * worksheet and scale and inserts it in order.
 */
using System.Collections;

internal sealed class SortedEntryList : CollectionBase {
    private double scale;
    private Worksheet2 worksheet;
    internal SortedEntryList(Worksheet2 sheet, double initialScale) {
        worksheet = sheet;
        scale = initialScale;
    }
    internal double GetScale() {
        return scale;
    }
    internal void SetScale(double value) {
        scale = value;
    }
    public TableCell GetByIndex(int index) {
        return (TableCell)InnerList[index];
    }
    internal TableCell FindByKey(int key) {
        int index = IndexOfKey(key);
        if (index == -1) {
            return null;
        }
        return (TableCell)List[index];
    }
    /// <summary>
    /// Unlike FindByKey, which returns null, a missing key here creates a cell and inserts it, so
    /// reading the indexer can grow the list.
    /// </summary>
    public TableCell this[int key] {
        get {
            int index = IndexOfKey(key);
            if (index == -1) {
                TableCell cell = new TableCell((short)key, worksheet, scale);
                cell.SetCellIndex(worksheet.CellTable().eyc.GetCellIndex());
                InsertSorted(cell);
                return cell;
            }
            return (TableCell)InnerList[index];
        }
    }
    /// <summary>
    /// Appends without sorting; binary search stays correct only if cells are added in ascending
    /// column order.
    /// </summary>
    internal void AddEntry(TableCell cell) {
        InnerList.Add(cell);
    }
    internal void InsertSorted(TableCell cell) {
        if (Count == 0) {
            InnerList.Add(cell);
            return;
        }
        // Example with columns 2, 5, 9 and a new 7: middle 1 (5 < 7) moves low to 2, middle 2 (9 >
        // 7) moves high to 1, the loop ends on 9, and 7 is inserted at index 2.
        int low = 0;
        int high = Count - 1;
        int middle = 0;
        TableCell current = null;
        while (low <= high) {
            middle = (low + high) / 2;
            current = (TableCell)InnerList[middle];
            if (current.GetColumnIndex() == cell.GetColumnIndex()) {
                // A cell with the same column replaces the old one, so column keys stay unique.
                RemoveAt(middle);
                InnerList.Insert(middle, cell);
                return;
            }
            if (current.GetColumnIndex() < cell.GetColumnIndex()) {
                low = middle + 1;
            } else {
                high = middle - 1;
            }
        }
        if (current.GetColumnIndex() < cell.GetColumnIndex()) {
            InnerList.Insert(middle + 1, cell);
            return;
        }
        InnerList.Insert(middle, cell);
    }
    internal int IndexOfKey(int key) {
        if (Count == 0) {
            return -1;
        }
        int low = 0;
        int high = Count - 1;
        int middle = 0;
        TableCell current = null;
        while (low <= high) {
            middle = (low + high) / 2;
            current = (TableCell)InnerList[middle];
            if (current.GetColumnIndex() == key) {
                return middle;
            }
            if (current.GetColumnIndex() < key) {
                low = middle + 1;
            } else {
                high = middle - 1;
            }
        }
        return -1;
    }
}
