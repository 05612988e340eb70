/// <summary>
/// Node that merges in paths or other nodes, tests containment and overlap against a graphics
/// context, and copies itself.
/// </summary>
internal interface IOverlapNode
{
    void Merge(IPathBuilder4 path);

    void Merge(IOverlapNode other);

    bool Contains(IGraphicsContext6 context);

    bool Overlaps(IGraphicsContext6 context);

    IOverlapNode Copy();
}
