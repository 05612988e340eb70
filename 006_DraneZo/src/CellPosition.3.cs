/// <summary>
/// Mutable holder that pairs a row and column index with a long offset, all as public fields with
/// no checks.
/// </summary>
internal sealed class CellPosition
{
    public int RowIndex;
    public int ColumnIndex;
    public long Offset;
}
