/*
 * Exposes a DataView to Aspose.Cells as a forward-only row cursor. Column names are read once from
 * the underlying table. Next steps a shared enumerator and stores the current row, the indexers
 * read from that row, and BeforeFirst restarts the walk.
 */
using Aspose.Cells;
using System.Collections;
using System.Data;

internal sealed class DataViewReader : ICellsDataTable
{
    internal string[] columnNames;
    internal DataView view;
    private DataRowView currentRow;
    private IEnumerator enumerator;
    internal DataViewReader(DataView dataView)
    {
        view = dataView;
        columnNames = new string[dataView.Table.Columns.Count];
        for (int j = 0; j < dataView.Table.Columns.Count; j++)
        {
            columnNames[j] = dataView.Table.Columns[j].ColumnName;
        }
        enumerator = view.GetEnumerator();
    }
    public string[] Columns
    {
        get
        {
            return columnNames;
        }
    }
    public int Count
    {
        get
        {
            return view.Count;
        }
    }
    public void BeforeFirst()
    {
        // A fresh enumerator sits before the first row, so the next Next call yields row one.
        enumerator = view.GetEnumerator();
        currentRow = null;
    }
    public object this[int index]
    {
        get
        {
            // Next must have returned true first; until then currentRow is null.
            return currentRow[index];
        }
    }
    public object this[string name]
    {
        get
        {
            return currentRow[name];
        }
    }
    public bool Next()
    {
        if (enumerator == null)
        {
            return false;
        }
        if (enumerator.MoveNext())
        {
            currentRow = (DataRowView)enumerator.Current;
            return true;
        }
        return false;
    }
}
