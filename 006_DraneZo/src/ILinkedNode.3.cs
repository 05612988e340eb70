/// <summary>
/// Links to a graphics context or to another node, checks whether it can draw on an IGraphicsWriter
/// and performs the draw, and clones itself.
/// </summary>
internal interface ILinkedNode
{
    void Link(IGraphicsContext2 context);
    void Link(ILinkedNode other);
    bool CanDraw(IGraphicsWriter writer);
    bool Draw(IGraphicsWriter writer);
    ILinkedNode Clone();
}
