/// <summary>
/// A node-set contract that can merge, clone, and test containment or intersection against a
/// graphics state.
/// </summary>
interface INodeSet
{
    void Merge(IPathDrawingContext context);
    void Merge(INodeSet other);
    bool Contains(IGraphicsState5 state);
    bool Intersects(IGraphicsState5 state);
    INodeSet Clone();
}
