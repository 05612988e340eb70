/// <summary>
/// Object table with indexed and first-item access, rows and columns, a read-only switch, key
/// lookup by row and column, and range setting.
/// </summary>
internal interface IObjectTable : ITableBase
{
	object GetItem(int index);

	object GetFirst();

	IIndexedTable GetRows();

	IDocumentOperations GetColumns();

	void SetReadOnly(bool readOnly);

	object GetAt(int index);

	string GetKey(object row, object column);

	void SetRange(object start, int offset, int count, object value);
}
