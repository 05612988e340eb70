/// <summary>
/// BeginScope wraps the handler in a Subscriber, calls flho with the node and parameters at once,
/// and returns wfv.fsbt's disposable for Exit, which calls flhp on that subscriber.
/// </summary>
internal sealed class ScopeFactory
{
    public static System.IDisposable BeginScope(Node3 node, BatchCompleted handler, ParameterDictionary parameters)
    {
        ScopeFactory.ScopeState state = new ScopeFactory.ScopeState();
        Subscriber subscriber = new Subscriber(handler);
        state.context = subscriber;
        state.context.flho(node, parameters);
        return wfv.fsbt(new System.Action(state.Exit));
    }

    private sealed class ScopeState
    {
        public Subscriber context;

        internal void Exit()
        {
            context.flhp();
        }
    }
}
