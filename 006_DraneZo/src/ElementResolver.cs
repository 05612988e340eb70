/// <summary>
/// Returns Remove when the node's local name equals one decoded string; otherwise returns Keep.
/// </summary>
internal sealed class ElementResolver : NodeRemovalVisitor {
    public override FilterResult Resolve(Node4 node) {
        if (node.LocalName == StringDecoder2.GetString(1580670177)) {
            return FilterResult.Remove;
        }

        return FilterResult.Keep;
    }
}
