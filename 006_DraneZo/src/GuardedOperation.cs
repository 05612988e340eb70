/// <summary>
/// Base for operations tied to a required Pair6 context and a StyleNode state. Run skips Execute
/// when the state CanReject the context. CanExecute requires a state that CanAccept the context and
/// then defers to ShouldExecute, which defaults to true.
/// </summary>
internal abstract class GuardedOperation
{
    private Pair6 context;
    private StyleNode state;

    protected abstract void Execute();

    public GuardedOperation(Pair6 context)
    {
        Guard2.RequireNotNull(context, StringDecoder2.DecodeString(1580727317));
        this.context = context;
    }

    protected Pair6 GetContext()
    {
        return context;
    }

    protected StyleNode GetState()
    {
        if (state != null)
        {
            return state;
        }
        return StyleNode.CurrentNode();
    }

    public void Run()
    {
        if (GetState().CanReject(GetContext()))
        {
            return;
        }
        // Pins the current node so GetState returns the same one throughout Execute.
        state = GetState();
        Execute();
        state = null;
    }

    protected virtual bool ShouldExecute()
    {
        return true;
    }

    public bool CanExecute()
    {
        if (GetState() == null)
        {
            return false;
        }
        if (!GetState().CanAccept(GetContext()))
        {
            return false;
        }
        return ShouldExecute();
    }
}
