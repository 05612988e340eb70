/// <summary>
/// Extends IIndexState with row and column lookup by index, a size query, and names for one cell or
/// for the range between two nodes.
/// </summary>
interface CallTarget : IIndexState
{
    IRangeNode GetRow(int index);

    IRangeNode GetColumn(int index);

    IFontLoader2 GetSize();

    string GetCellName(int row, int column);

    string GetRangeName(IRangeNode start, IRangeNode end);
}
