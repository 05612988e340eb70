/// <summary>
/// Group-container node whose constructor only hands both arguments to its base class.
/// </summary>
internal sealed class InlineLayoutBox : SmartArtNodeBase, IGroupContainer
{
    public InlineLayoutBox(ShapeContext a, NodeBase b)
      : base(a, b)
    {
    }
}
