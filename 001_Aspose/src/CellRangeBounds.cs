/// <summary>
/// Represents cell area - base on row and column index.
/// </summary>
internal sealed class CellRangeBounds
{
    internal int startRow;
    internal int endRow;

    internal int startColumn;
    internal int endColumn;

    /// <summary>
    /// The constructor never sets tag, so it starts at 0; all four bounds are copied from the given
    /// area.
    /// </summary>
    internal int tag;

    internal CellRangeBounds(Aspose.Cells.CellArea c)
    {
        startRow = c.StartRow;
        startColumn = c.StartColumn;
        endRow = c.EndRow;
        endColumn = c.EndColumn;
    }
}
