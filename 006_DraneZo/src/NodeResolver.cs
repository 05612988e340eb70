/// <summary>
/// Cursor base with current, move and reset. Create throws on a null node, returns StreamCursor
/// when the node has a stream, and otherwise returns WrappedShapeNode.
/// </summary>
internal abstract class NodeResolver
{
    internal abstract IPropertyList GetCurrent();
    internal abstract bool MoveNext();
    internal abstract void Reset();
    internal static NodeResolver Create(WrapperNode2 node)
    {
        if (node == null)
            ThrowHelper.ThrowError12();
        if (node.GetStream() != null)
            return new StreamCursor(node);
        return new WrappedShapeNode(node);
    }
}
