/// <summary>
/// Table with row and column counts that gets, sets, inserts and removes TableRow rows by index.
/// The changing calls report success as a bool, and cells are also available.
/// </summary>
internal interface IRowTable
{
    int GetRowCount();

    int GetColumnCount();

    TableRow GetRow(int index);

    bool SetRow(int index, TableRow row);

    bool InsertRow(int index, TableRow row);

    bool RemoveRow(int index);

    IStyleContext2[] GetCells();
}
