/// <summary>
/// Base class for visitors that accept a visitable node.
/// </summary>
internal abstract class NodeVisitorBase
{
    public abstract void Accept(IVisitableNode p0);
}
