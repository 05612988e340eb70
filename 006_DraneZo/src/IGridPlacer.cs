/// <summary>
/// Places an item at a row and column using a value context.
/// </summary>
internal interface IGridPlacer
{
    void PlaceItem(int row, int column, ValueContext context);
}
