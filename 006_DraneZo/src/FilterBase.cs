/// <summary>
/// Base for named filters; ToWrapper wraps this filter in NegatedFilter and CombineWith pairs it
/// with another in CombinedSelector.
/// </summary>
internal abstract class FilterBase : INamedFilter
{
    public abstract string GetLabel();

    public abstract bool Matches(IDocumentOptions options);

    public FilterBase ToWrapper()
    {
        return new NegatedFilter(this);
    }

    public FilterBase CombineWith(INamedFilter other)
    {
        return new CombinedSelector(this, other);
    }
}
