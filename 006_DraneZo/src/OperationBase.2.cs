/// <summary>
/// Abstract COM-visible TreeNode that leaves Accept for an IResultVisitor to its subclasses.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal abstract class OperationBase : TreeNode {
public abstract override void Accept(IResultVisitor p0);
}
