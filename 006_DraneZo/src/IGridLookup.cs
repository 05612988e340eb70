/// <summary>
/// Returns the drawing surface at a given row and column.
/// </summary>
internal interface IGridLookup { IDrawingSurface GetCell(int row, int column); }
