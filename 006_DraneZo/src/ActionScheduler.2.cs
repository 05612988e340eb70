/*
 * Abstract base for attaching to a script target and calling named handlers on it. The protected
 * overloads take delegates with zero to three typed parameters, so a derived class supplies one
 * dispatch routine per arity while callers keep typed handlers.
 */
using System;

internal abstract class ActionScheduler
{
    public abstract void Attach(ScriptTarget target);

    protected abstract void InvokeWithHandler(ScriptTarget target, string name, Action handler);

    protected abstract void InvokeWithHandler<T1>(ScriptTarget target, string name, Action<T1> handler);

    protected abstract void InvokeWithHandler<T1, T2>(ScriptTarget target, string name, Action<T1, T2> handler);

    protected abstract void InvokeWithHandler<T1, T2, T3>(ScriptTarget target, string name, Action<T1, T2, T3> handler);
}
