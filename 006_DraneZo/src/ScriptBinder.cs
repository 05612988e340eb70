/*
 * Abstract binder: Bind takes a ScriptContext, and the protected Register overloads attach a named
 * Action that takes zero to three generic arguments.
 */
using System;

internal abstract class ScriptBinder
{
    public abstract void Bind(ScriptContext p0);
    protected abstract void Register(ScriptContext p0, string p1, Action p2);
    protected abstract void Register<T1>(ScriptContext p0, string p1, Action<T1> p2);
    protected abstract void Register<T1, T2>(ScriptContext p0, string p1, Action<T1, T2> p2);
    protected abstract void Register<T1, T2, T3>(ScriptContext p0, string p1, Action<T1, T2, T3> p2);
}
