/// <summary>
/// Abstract matcher over dsm nodes, declared alongside a generic matcher interface for items
/// constrained to vl.
/// </summary>
internal abstract class NodeMatcher
{
    public abstract bool Matches(dsm node);
}

internal interface IMatcher<T> where T : vl
{
    bool Matches(T item);
}
