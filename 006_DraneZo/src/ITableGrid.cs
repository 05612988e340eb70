/// <summary>
/// Disposable table that exposes row and column counts, cell and header records, width, height,
/// formats, start and end bounds, and an empty check.
/// </summary>
internal interface ITableGrid : IElementSet, IDocumentNode2, System.IDisposable
{
	int GetRowCount2();

	int GetColumnCount();

	CellRecord[] GetCells();

	CellRecord[] GetHeaders();

	float GetWidth();

	float GetHeight3();

	FormatRecord[] GetFormats();

	RangeBound GetStart2();

	RangeBound GetEnd2();

	bool IsEmpty();
}
