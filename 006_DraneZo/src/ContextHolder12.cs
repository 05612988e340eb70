/// <summary>
/// Mutable holder that pairs an AnchorFlags scope with a vee binder, both starting at default
/// values with no validation.
/// </summary>
internal sealed class ContextHolder12
{
    private AnchorFlags scope;
    private vee binder;

    internal AnchorFlags GetScope()
    {
        return scope;
    }

    internal void SetScope(AnchorFlags value)
    {
        scope = value;
    }

    internal vee GetBinder()
    {
        return binder;
    }

    internal void SetBinder(vee value)
    {
        binder = value;
    }
}
