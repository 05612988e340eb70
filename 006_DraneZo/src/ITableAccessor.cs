/// <summary>
/// A table of cells addressed by one flat index, with row and column counts. Insert, replace and
/// remove return a bool.
/// </summary>
internal interface ITableAccessor
{
    int GetRowCount();
    int GetColumnCount();
    TableCell GetCell(int index);
    bool InsertCell(int index, TableCell cell);
    bool ReplaceCell(int index, TableCell cell);
    bool RemoveCell(int index);
    IPdfObject[] GetObjects();
}
