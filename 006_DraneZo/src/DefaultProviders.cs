/// <summary>
/// Builds three fixed component lists for the factory, creating a new ItemCollection2 and new
/// component instances on every call, so callers never share instances. The default list holds
/// twelve entries, with RepeatingAction added twice, first with false and later with true, each
/// time followed by a TargetFilterRule and a FillRuleHandler. The alternate list holds five entries
/// and the minimal list three. HiddenStateFilter and ElementHandler2 appear in both, in the same
/// relative order.
/// </summary>
internal sealed class DefaultProviders : FeatureSetFactory
{
    public override ItemCollection2 CreateDefaultComponents()
    {
        ItemCollection2 components = new ItemCollection2();
        components.Add(new DiqCheckRule());
        components.Add(new FieldResultUpdater());
        components.Add(new RepeatingAction(false));
        components.Add(new TargetFilterRule());
        components.Add(new FillRuleHandler());
        components.Add(new HttpRequestHandler());
        components.Add(new RepeatingAction(true));
        components.Add(new TargetFilterRule());
        components.Add(new FillRuleHandler());
        components.Add(new StateMatcher());
        components.Add(new DocumentHandler());
        components.Add(new AsyncStepHandler());
        return components;
    }
    
    public override ItemCollection2 CreateAlternateComponents()
    {
        ItemCollection2 components = new ItemCollection2();
        components.Add(new HiddenStateFilter());
        components.Add(new WrappingDecorator());
        components.Add(new ElementHandler2());
        components.Add(new FlushingVisitor());
        components.Add(new DocumentAction());
        return components;
    }
    
    public override ItemCollection2 CreateMinimalComponents()
    {
        ItemCollection2 components = new ItemCollection2();
        components.Add(new HiddenStateFilter());
        components.Add(new ElementHandler2());
        components.Add(new CleanupHandler());
        return components;
    }
}
