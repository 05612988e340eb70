/// <summary>
/// Public grid counts plus an index array; Cells is the only long-typed field.
/// </summary>
internal sealed class GridMetrics
{
    public int Rows;
    public int Columns;
    public long Cells;
    public int Count;
    public int[] Indexes;
}
