/// <summary>
/// Forwards shape and node to LayoutSlideFormat, adding only the IResource declaration.
/// </summary>
internal sealed class StyleRuleWrapper : LayoutSlideFormat, IResource
{
    public StyleRuleWrapper(ShapeBase2 shape, NodeWrapper node)
        : base(shape, node)
    {
    }
}
