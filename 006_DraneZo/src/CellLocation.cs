/// <summary>
/// Type1 font-file record that also carries the row, column and page indexes given at construction,
/// exposed through read-only accessors.
/// </summary>
internal sealed class CellLocation : FontFile2 {
    private int rowIndex;
    private int columnIndex;
    private int pageIndex;
    public CellLocation(StreamSource2 source, int rowIndex, int columnIndex, int pageIndex) : base(FontFormat.Type1, source) {
        this.rowIndex = rowIndex;
        this.columnIndex = columnIndex;
        this.pageIndex = pageIndex;
    }
    public int RowIndex() {
        return rowIndex;
    }
    public int ColumnIndex() {
        return columnIndex;
    }
    public int PageIndex() {
        return pageIndex;
    }
}
