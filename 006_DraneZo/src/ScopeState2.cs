internal sealed class ScopeState2
{
    private ScopeContext scope;

    /// <summary>
    /// Starts at 1, not 0. Scope stays null until set.
    /// </summary>
    private int step = 1;

    public ScopeState2()
    {
    }

    public int GetStep()
    {
        return step;
    }

    public void SetStep(int value)
    {
        step = value;
    }

    public ScopeContext GetScope()
    {
        return scope;
    }

    public void SetScope(ScopeContext value)
    {
        scope = value;
    }
}
