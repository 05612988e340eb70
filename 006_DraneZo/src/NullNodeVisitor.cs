/// <summary>
/// Resolves every reference to null, and visits a node by passing itself to that node's own method.
/// </summary>
[omq]
internal sealed class NullNodeVisitor : TextStyle
{
    internal override EffectSet ResolveReference(ref TransformValue.abhh reference)
    {
        return null;
    }

    protected internal override object VisitNode(cop node)
    {
        return node.__n600c41bb3bc18f05de7d3b12(this);
    }
}
