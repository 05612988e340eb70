/*
 * Keeps a list of column groups, each identified by an index, for one Cells collection. Releasing
 * a group first splits merged areas across it when the sheet has any. It then marks every row the
 * group spans and finally removes the group from the list.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class RangeTracker
{
    private ArrayList ranges;

    [FieldFlag]
    private Cells cells;
    
    private Hashtable markedRows;
    
    internal Hashtable areas;

    public RangeTracker(Cells cells) {
        this.ranges = new ArrayList();
        this.cells = cells;
        this.markedRows = new Hashtable();
    }
    
    internal Hashtable GetMarkedRows() {
        return this.markedRows;
    }
    
    internal void ReleaseRowRange(int index) {
        ColumnGroup group = this.FindRange(index);
        if (group == null) {
            return;
        }
        if (this.cells.MergedAreas.Count > 0) {
            group.SplitAreas(this.cells, this.areas);
        }
        this.MarkRows(group);
        this.RemoveRange(group);
    }
    
    private void MarkRows(ColumnGroup group) {
        // Start and end rows are both inclusive.
        for (int i = group.GetStartRow(); i <= group.GetEndRow(); ++i) {
            this.markedRows[i] = true;
        }
    }
    
    internal void RemoveRange(ColumnGroup group) {
        // Scanning from the end removes only the most recently added group with that index, so
        // earlier duplicates stay.
        for (int i = this.RangeCount() - 1; i >= 0; --i) {
            if (this.GetRange(i).GetIndex() == group.GetIndex()) {
                this.ranges.RemoveAt(i);
                return;
            }
        }
    }
    
    internal ColumnGroup GetRange(int index) {
        return (ColumnGroup)this.ranges[index];
    }
    
    internal int RangeCount() {
        return this.ranges.Count;
    }
    
    internal ColumnGroup FindRange(int index) {
        // Like RemoveRange, this returns the last-added match, or null when no group has the
        // index.
        for (int i = this.RangeCount() - 1; i >= 0; --i) {
            ColumnGroup range = this.GetRange(i);
            if (range.GetIndex() == index) {
                return range;
            }
        }
        return null;
    }
    
    internal void AddRange(int index) {
        // The new group receives a reference back to this tracker.
        ColumnGroup group = new ColumnGroup(index, this);
        this.ranges.Add(group);
    }
    
    internal void AppendRange(ColumnGroup group) {
        this.ranges.Add(group);
    }
}
