/// <summary>
/// Base for an operation whose Execute runs only if a ShapeStyle2 handler does not skip the stored
/// context. That handler is the one pinned during Run, or else ShapeStyle2.Current().
/// </summary>
internal abstract class GuardedOperation
{
    private NameBase3 m_Context;
    private ShapeStyle2 m_CurrentHandler;

    protected abstract void Execute();

    public GuardedOperation(NameBase3 context)
    {
        Guard2.bnjm(context, StringTable5.Lookup(-844735112));
        m_Context = context;
    }

    protected NameBase3 GetContext()
    {
        return m_Context;
    }

    protected ShapeStyle2 GetCurrentHandler()
    {
        if (m_CurrentHandler == null)
        {
            return ShapeStyle2.Current();
        }
        return m_CurrentHandler;
    }

    public void Run()
    {
        bool skip = GetCurrentHandler().ShouldSkip(GetContext());
        if (skip)
        {
            return;
        }
        // Pinning makes every GetCurrentHandler call inside Execute return the handler that was
        // just checked. Clearing it afterwards makes later calls fall back to the current one.
        m_CurrentHandler = GetCurrentHandler();
        Execute();
        m_CurrentHandler = null;
    }

    protected virtual bool IsEnabled()
    {
        return true;
    }

    public bool CanExecute()
    {
        if (GetCurrentHandler() == null)
        {
            return false;
        }
        ShapeStyle2 handler = GetCurrentHandler();
        if (!handler.ShouldDraw(GetContext()))
        {
            return false;
        }
        return IsEnabled();
    }
}
