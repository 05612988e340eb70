/// <summary>
/// Border boxes and cell margins taken from a scope.
/// </summary>
internal sealed class CellBorderSet
{
    public CellBox TopBorder;
    public CellBox LeftBorder;
    public CellBox BottomBorder;
    public CellBox RightBorder;
    public FrameResult TopCellMargin;
    public FrameResult LeftCellMargin;

    /// <summary>
    /// Fills every field once from the scope, each by its own fixed key converted to a box or a
    /// frame result; the fields stay public and can be replaced later.
    /// </summary>
    public CellBorderSet(ChainedScope scope)
    {
        this.TopBorder = scope.Lookup(151).AsCellBox();
        this.LeftBorder = scope.Lookup(148).AsCellBox();
        this.BottomBorder = scope.Lookup(149).AsCellBox();
        this.RightBorder = scope.Lookup(150).AsCellBox();
        this.TopCellMargin = scope.Lookup(225).AsFrameResult();
        this.LeftCellMargin = scope.Lookup(224).AsFrameResult();
    }
}
