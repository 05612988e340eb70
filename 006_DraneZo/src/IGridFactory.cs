/// <summary>
/// Creates a drawing surface from a column count and a row count.
/// </summary>
[ComponentFlags(SpecLevel.Level2)]
internal interface IGridFactory
{
    IDrawingSurface CreateGrid(int columns, int rows);
}
