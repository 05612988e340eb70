/// <summary>
/// Writes one cell value at a row and column position.
/// </summary>
internal interface ICellWriter
{
	void WriteCell(int row, int column, CellValue value);
}
