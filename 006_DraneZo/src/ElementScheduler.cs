/*
 * Abstract scheduler whose public Apply acts on a ScriptObject. Its protected Enqueue overloads
 * take a name and an Action of zero to three typed arguments, and only subclasses can call them.
 */
using System;
using System.Resources;
using DraneZo;

internal abstract class ElementScheduler
{
    public abstract void Apply(ScriptObject target);
    protected abstract void Enqueue(ScriptObject target, string name, System.Action callback);
    protected abstract void Enqueue<T1>(ScriptObject target, string name, System.Action<T1> callback);
    protected abstract void Enqueue<T1, T2>(ScriptObject target, string name, System.Action<T1, T2> callback);
    protected abstract void Enqueue<T1, T2, T3>(ScriptObject target, string name, System.Action<T1, T2, T3> callback);
}
