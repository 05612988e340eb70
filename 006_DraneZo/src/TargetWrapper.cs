/*
 * An element node whose name comes from StringDecoder2. Create builds it around an exporter,
 * visitors are dispatched to the matching visitor call, and GetTarget returns its child
 * collection.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Element)]
internal sealed partial class TargetWrapper : ExcludingFilterBase
{
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580267768);
    }

    internal static TargetWrapper Create(Exporter exporter)
    {
        return new TargetWrapper(exporter);
    }

    public override void __n8434553e4cedd6c23429b2a2(NodeVisitor7 visitor)
    {
        visitor.__n59404840e7bdf10c6a0deba1(this);
    }

    public IDeferredResult GetTarget()
    {
        TreeNode18.ChildCollection children = GetChildren();
        return children;
    }
}
