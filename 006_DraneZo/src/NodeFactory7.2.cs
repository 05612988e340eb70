/// <summary>
/// Creates a ValueBinding2 with no cell flags and the standard default kind, which wraps the Inner
/// visitor cast to Handler2.
/// </summary>
internal sealed class NodeFactory7 : WrapperBase2<ScopeVisitor2>
{
    protected override ValueBinding2 CreateNode(PageContext2 owner)
    {
        return new ValueBinding2(CellFlags.None, DefaultKinds.Standard, (Handler2)Inner);
    }
}
