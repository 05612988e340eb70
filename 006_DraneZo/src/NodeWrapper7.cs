/*
 * Wraps exactly one TreeNode18 as an "animatedPoints" node, appending it as a child at
 * construction and sending visitors and text output straight to it, so the wrapper adds nothing of
 * its own to the output.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Interface SVGAnimatedPoints
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Interface)]
internal sealed class NodeWrapper7 : VisitableNode2
{
    private readonly TreeNode18 wrappedNode;

    private NodeWrapper7(Exporter a, TreeNode18 b) : base(a)
    {
        // The child is appended before the field is set.
        AppendChild(b);
        wrappedNode = b;
    }

    internal override string GetNodeName()
    {
        return "animatedPoints";
    }

    internal static NodeWrapper7 Create(Exporter a, TreeNode18 b)
    {
        var result = new NodeWrapper7(a, b);
        return result;
    }

    /// <summary>
    /// Rejects any child once one exists. This keeps the single wrapped node as the only child.
    /// </summary>
    protected override void ValidateChild(TreeNode18 a)
    {
        if (GetChildren().Count != 0)
        {
            throw ExportException.CreateUnsupported();
        }
    }

    public TreeNode18 GetWrappedNode()
    {
        return wrappedNode;
    }

    public override void Accept(NodeVisitor7 a)
    {
        wrappedNode.Accept(a);
    }

    public override void WriteTo(NotifyingTextWriter a)
    {
        wrappedNode.WriteTo(a);
    }
}
