/// <summary>
/// Tests nodes against one stored Node4 by reference. ResolveKind gives 3 for that exact instance
/// and 1 for any other.
/// </summary>
internal sealed class ReferenceEqualityChecker : ITimedValue, INodeFilter
{
    private Node4 node;

    public ReferenceEqualityChecker(Node4 a)
    {
        node = a;
    }

    public short ResolveKind(Node4 a)
    {
        if (!ReferenceEquals(node, a))
        {
            return 1;
        }

        return 3;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long GetTimestamp()
    {
        // The same constant, uint.MaxValue, on every call.
        return 4294967295;
    }
}
