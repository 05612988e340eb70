/// <summary>
/// Group-container node whose constructor only passes both arguments to its base.
/// </summary>
internal sealed class BlockLayoutBox : StyledNodeBase, IGroupContainer
{
    public BlockLayoutBox(ShapeContext a, NodeBase b)
      : base(a, b)
    {
    }
}
