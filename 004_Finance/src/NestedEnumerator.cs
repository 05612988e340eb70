/*
 * Walks a worksheet's rows and their cells in two levels. NextGroup advances to the next row and
 * switches the cell enumerator to that row's cells; NextCell returns cells until the row is
 * exhausted. Both return null at the end, and NextCell returns null before the first NextGroup
 * call.
 */
using System.Collections;

internal sealed class NestedEnumerator : CellSource {
    private IEnumerator rowEnumerator;
    private IEnumerator cellEnumerator;
    internal NestedEnumerator(Worksheet2 fileContextCollection) : base() {
        this.rowEnumerator = fileContextCollection.CellTable().nob().GetEnumerator();
    }
    public SheetRow NextGroup() {
        if (this.rowEnumerator == null || !this.rowEnumerator.MoveNext()) {
            return null;
        }
        SheetRow row = (SheetRow)this.rowEnumerator.Current;
        this.cellEnumerator = row.GetCellEnumerator();
        return row;
    }
    public Cell NextCell() {
        if (this.cellEnumerator == null || !this.cellEnumerator.MoveNext()) {
            return null;
        }
        return (Cell)this.cellEnumerator.Current;
    }
}
