/// <summary>
/// Visitable layout node base that requires Accept for visitor dispatch and a Clone.
/// </summary>
internal abstract class LayoutNode {
    public abstract void Accept(LayoutVisitor visitor);
    public abstract LayoutNode Clone();
}
