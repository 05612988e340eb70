/// <summary>
/// Abstract node that accepts a NodeVisitor and can clone itself.
/// </summary>
internal abstract class VisitableNode
{
  public abstract void Visit(NodeVisitor p0);

  public abstract VisitableNode Clone();
}
