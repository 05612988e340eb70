/// <summary>
/// Walker over document nodes that gives the current node, the next walker, child walkers, the
/// parent, the box and the position.
/// </summary>
internal interface INodeWalker
{
    IDocumentNode GetCurrent();
    INodeWalker GetNext();
    IElementNode2 GetBox();
    ngr GetPosition();
    System.Collections.Generic.List<INodeWalker> GetChildren();
    IElementNode2 GetParent();
}
