/// <summary>
/// Creates an IDrawingContext for the cell at a given row and column.
/// </summary>
internal interface ICellFactory
{
	IDrawingContext CreateCell(int row, int column);
}
