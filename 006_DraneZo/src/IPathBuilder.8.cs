/// <summary>
/// Produces the SlotItem for a path segment at an index, given the previous SlotItem and a
/// PathContext.
/// </summary>
internal interface IPathBuilder
{
    SlotItem   Build(int index, SlotItem previous, PathSegment segment, PathContext context);
}
