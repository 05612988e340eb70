/// <summary>
/// Returns 1 for a node whose flags share no bit with the source's timestamp value, and otherwise
/// defers to the source's ResolveKind.
/// </summary>
internal sealed class FlagFilter2 : NodeFlagSource
{
    private readonly ITimedValue source;
    public FlagFilter2(ITimedValue value)
    {
        source = value;
    }

    public override short ResolveKind(Node4 node)
    {
        long flags = GetNodeFlags(node);
        if ((source.GetTimestamp() & flags) == 0)
        {
            return 1;
        }

        return source.ResolveKind(node);
    }
}
