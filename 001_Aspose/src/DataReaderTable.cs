/*
 * Presents an IDataReader as a forward-only row source whose column names come from the reader's
 * schema table and whose row reads stop at an optional limit; Next advances the reader, and the
 * indexers read fields of the current row.
 */
using System.Data;

internal sealed class DataReaderTable : Aspose.Cells.ICellsDataTable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int maxRows;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string[] columnNames;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private IDataReader reader;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int currentIndex = -1;

	/// <summary>
	/// Takes one schema-table row per field, in field order, to build the column names.
	/// </summary>
	internal DataReaderTable(IDataReader dataReader, int rowLimit)
	{
		reader = dataReader;
		maxRows = rowLimit;
		DataTable schemaTable = dataReader.GetSchemaTable();
		columnNames = new string[dataReader.FieldCount];
		for (int i = 0; i < columnNames.Length; i++)
		{
			DataRow dataRow = schemaTable.Rows[i];
			columnNames[i] = (string)dataRow[StringTable.xjd(-301353165)];
		}
	}

	public string[] Columns => columnNames;

	/// <summary>
	/// Reports the row limit, not the number of rows the reader holds.
	/// </summary>
	public int Count => maxRows;

	/// <summary>
	/// Resets only the row counter; the reader is left at its current position.
	/// </summary>
	public void BeforeFirst()
	{
		currentIndex = -1;
	}

	public object this[int columnIndex] => reader[columnIndex];

	public object this[string columnName] => reader[columnName];

	public bool Next()
	{
		currentIndex++;
		// A limit below 1 means no cap; with a limit of 3, the fourth call returns false without
		// reading.
		if (maxRows < 1 || currentIndex < maxRows)
		{
			return reader.Read();
		}
		return false;
	}
}
