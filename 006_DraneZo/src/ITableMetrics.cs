/// <summary>
/// Table layout contract: row and column counts, cell sizes by index, a header-row test and the
/// cells. The width and height setters return a bool.
/// </summary>
internal interface ITableMetrics
{
    int GetRowCount();
    int GetColumnCount();
    double GetCellWidth(int column);
    bool SetCellWidth(int column, double width);
    bool SetCellHeight(int row, double height);
    bool IsHeaderRow(int row);
    IStreamObject[] GetCells();
}
