/// <summary>
/// COM-visible abstract tree node that leaves visitor acceptance to subclasses.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract class RenderProcessorBase : TreeNode18
{
    public override abstract void Accept(NodeVisitor7 visitor);
}
