/// <summary>
/// An immutable column and row pair; Add sums both parts and AddOffset shifts only the column. For
/// example, (2,5) plus (3,1) gives (5,6), and AddOffset((2,5),4) gives (6,5).
/// </summary>
internal sealed class IntPoint
{
private readonly int column;
private readonly int row;
/// <summary>
/// Arguments are in column-then-row order, the reverse of the getter order below.
/// </summary>
internal IntPoint(int column, int row)
{
    this.column = column;
    this.row = row;
}
internal static IntPoint Add(IntPoint left, IntPoint right)
{
    return new IntPoint(left.GetColumn() + right.GetColumn(), left.GetRow() + right.GetRow());
}
internal static IntPoint AddOffset(IntPoint point, int offset)
{
    return new IntPoint(point.GetColumn() + offset, point.GetRow());
}
public int GetRow()
{
    return row;
}
public int GetColumn()
{
    return column;
}
}
