/// <summary>
/// A mutable row and column pair; the parameterless constructor leaves both at 0.
/// </summary>
internal sealed class CellPosition
{
    internal int Row;
    internal int Column;

    internal CellPosition(int row, int column)
    {
        Row = row;
        Column = column;
    }

    internal CellPosition()
    {
    }

}
