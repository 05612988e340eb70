/// <summary>
/// Grid contract that reports row and column counts and reads or writes double values through one
/// flat index, using Try-style setters.
/// </summary>
internal interface IDataGrid
{
	int GetRowCount();

	int GetColumnCount();

	double GetValue(int index);

	bool TrySetValue(int index, double value);

	bool TryAddValue(int index, double value);

	bool HasValue(int index);

	PdfObject[] GetItems();
}
