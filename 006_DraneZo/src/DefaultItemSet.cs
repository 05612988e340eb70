/// <summary>
/// Returns a new six-component collection on every call, always in the same order, so no two
/// callers share component instances.
/// </summary>
internal sealed class DefaultItemSet : FeatureSetFactory
{
    public override ItemCollection2 CreateAlternateComponents()
    {
        return new ItemCollection2
        {
            new HiddenStateFilter(),
            new WrappingDecorator(),
            new ElementHandler2(),
            new DocumentResolver(),
            new AcceptAllFilter2(),
            new DocumentAction()
        };
    }
}
