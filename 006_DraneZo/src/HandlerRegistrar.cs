/// <summary>
/// Registers host callbacks as script variables: each Invoke override, for actions with zero to
/// three parameters, passes the handler to Wrap on the object that context.GetContext() returns and
/// stores the result in context under name.
/// </summary>
internal abstract class HandlerRegistrar : ADrawingSurface {
    protected override void Invoke(ScriptContext3 context, string name, System.Action handler) {
        context.SetVariable(name, context.GetContext().Wrap(handler));
    }

    protected override void Invoke<T1>(ScriptContext3 context, string name, System.Action<T1> handler) {
        context.SetVariable(name, context.GetContext().Wrap(handler));
    }

    protected override void Invoke<T1, T2>(ScriptContext3 context, string name, System.Action<T1, T2> handler) {
        context.SetVariable(name, context.GetContext().Wrap(handler));
    }

    protected override void Invoke<T1, T2, T3>(ScriptContext3 context, string name, System.Action<T1, T2, T3> handler) {
        context.SetVariable(name, context.GetContext().Wrap(handler));
    }
}
