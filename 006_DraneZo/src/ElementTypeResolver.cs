/// <summary>
/// Reports a fixed timestamp and classifies nodes: 2 for nodes of type 1 whose qualified name
/// matches ActionKey105, and 1 for all others.
/// </summary>
internal sealed class ElementTypeResolver : ITimedValue, INodeFilter
{
    /// <inheritdoc />
    public long GetTimestamp()
    {
        return 4294967295L;
    }

    /// <inheritdoc />
    public short ResolveKind(Node4 node) => (short)(
        node.NodeType != 1
            ? 1
            : ((Element6)node).IsQualifiedName(Config2.ActionKeys.ActionKey105) ? 2 : 1
    );
}
