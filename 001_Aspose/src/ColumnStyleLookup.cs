/// <summary>
/// Maps a column index to a style value: a negative ccwf lookup falls back to ccvz, a column
/// without a custom style gives -1, and otherwise the result is its ccvm.
/// </summary>
internal sealed class ColumnStyleLookup : IScaler
{
    private Aspose.Cells.ColumnCollection columns;

    internal ColumnStyleLookup(Aspose.Cells.Cells cells)
    {
        this.columns = cells.Columns;
    }

    public int Scale(int column)
    {
        int num = this.columns.ccwf(column);
        if (num <= -1)
        {
            return columns.ccvz(column);
        }
        Aspose.Cells.Column columnByIndex = this.columns.GetColumnByIndex(num);
        if (!columnByIndex.HasCustomStyle)
        {
            return -1;
        }
        return columnByIndex.ccvm();
    }
}
