/// <summary>
/// Builds a vid container from the owning SourceFileInfo's aoas(), applies the context and plan
/// only when a context exists, and reports depth 4.
/// </summary>
internal sealed class ContentBlock3 : FramedBlockBase
{
    public CounterNode GetContent() => Payload;
    protected override LayoutBox7 CreateContainer()
    {
        vid box = new vid(((SourceFileInfo)Owner).aoas());
        if (GetContext() != null)
        {
            CachedNodeSource.ApplyNode(box, GetContext(), GetPlan());
        }
        return box;
    }
    protected override int GetDefaultDepth() => 4;
}
