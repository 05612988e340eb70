/// <summary>
/// Wraps each bound print session in a new ScopeTracker; the renderer is not used.
/// </summary>
internal sealed class ContextFactory : IBinder
{
    public IResourceSession Bind(IPrintSession session, IPageRenderer2 renderer)
    {
        return new ScopeTracker(session);
    }

    public void OnInitialize()
    {
    }
}
