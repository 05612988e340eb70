/// <summary>
/// Table contract with cell access by index, a row, schema and cursor, a boolean flag, formatting
/// of a value with a format object, and SetCell taking value, row, column and format.
/// </summary>
internal interface IDataTable : ICounterState
{
    object GetCell(int index);

    object GetRow();

    ITextRangeProvider GetSchema();

    IObjectHandler GetCursor();

    void SetFlag(bool flag);

    object GetCellValue(int index);

    string FormatCell(object value, object format);

    void SetCell(object value, int row, int column, object format);
}
