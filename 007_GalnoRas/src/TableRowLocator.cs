using ZenbeMex;
using ZenbeMex.Tables;

internal sealed class TableRowLocator : LayoutEntity
{
    public ItemSequence<CellFinder> GetItems()
    {
        return this.le<CellFinder>();
    }

    /// <summary>
    /// Gets row where annotated text is situated.
    /// </summary>
    public Row GetRow()
    {
        // Node is either a Row or null, so this cast does not throw.
        return (Row)Node;
    }
    /// <summary>
    /// Gets table, row of which current annotation data is dealing with.
    /// </summary>
    public Table GetTable()
    {
        // Each GetRow call recomputes Node from the layout items.
        return GetRow() == null ? null : GetRow().ParentTable;
    }
    /// <summary>
    /// Get table row where annotation is situated.
    /// </summary>
    /// <returns>
    /// <see cref="Row"></see>.
    /// </returns>
    public override Node Node
    {
        get
        {
            // When the first cell has no first item, Node, GetRow and GetTable all return null.
            Paragraph anchorPara = GetItems().GetFirst().GetCkItems().GetFirst() != null ? GetItems().GetFirst().GetCkItems().GetFirst().rc() : null;
            return anchorPara == null ? anchorPara : anchorPara.GetAncestor(NodeType.Row);
        }
    }
}
