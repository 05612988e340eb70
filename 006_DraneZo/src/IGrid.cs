/// <summary>
/// Generic grid cursor over items of type T, offering row and cell lookup by index, text between
/// two items, a read-only switch and filling a range with one value.
/// </summary>
internal interface IGrid<T> : ICursor
{
    T GetRow(int index);
    T GetFirst();
    ITableModel GetModel();
    INodeEditor GetBounds();
    void SetReadOnly(bool readOnly);
    T GetCell(int index);
    string GetTextBetween(T start, T end);
    void Fill(T start, int offset, int count, T value);
}
