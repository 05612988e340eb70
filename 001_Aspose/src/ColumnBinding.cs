/// <summary>
/// Ties a table list column to a header name and an integer position; the constructor only stores
/// the three values.
/// </summary>
internal sealed class ColumnBinding {
    internal Aspose.Cells.Tables.ListColumn column;
    internal string headerName;
    internal int index;
    internal ColumnBinding(Aspose.Cells.Tables.ListColumn listColumn, string name, int position) {
        column = listColumn;
        headerName = name;
        index = position;
    }
}
