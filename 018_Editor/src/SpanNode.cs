/// <summary>
/// Sealed node that only forwards its context and parent to ValidatedNodeBase.
/// </summary>
internal sealed class SpanNode : ValidatedNodeBase, IChild {
    public SpanNode(ShapeContext context, NodeBase parent) : base(context, parent) {
    }
}
