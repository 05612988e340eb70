/*
 * Abstract binder whose Bind works on a ScriptBase; subclasses implement BindAction overloads that
 * attach an Action of zero to three arguments under a string key.
 */
using System;

internal abstract class BaseEventBinder
{
    public abstract void Bind(ScriptBase p0);
    protected abstract void BindAction(ScriptBase p0, string p1, Action p2);
    protected abstract void BindAction<T1>(ScriptBase p0, string p1, Action<T1> p2);
    protected abstract void BindAction<T1, T2>(ScriptBase p0, string p1, Action<T1, T2> p2);
    protected abstract void BindAction<T1, T2, T3>(ScriptBase p0, string p1, Action<T1, T2, T3> p2);
}
