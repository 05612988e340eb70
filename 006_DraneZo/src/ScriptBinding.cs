/*
 * Abstract base that registers bindings with a script engine. It declares protected Invoke
 * overloads for actions taking zero to three typed arguments.
 */
using System;

internal abstract class ScriptBinding
{
    public abstract void Register(ScriptEngineBase engine);
    protected abstract void Invoke(ScriptEngineBase engine, string name, Action action);
    /// <summary>
    /// The generic overloads let the compiler infer the argument types from the Action delegate
    /// that is passed in.
    /// </summary>
    protected abstract void Invoke<T1>(ScriptEngineBase engine, string name, Action<T1> action);
    protected abstract void Invoke<T1, T2>(ScriptEngineBase engine, string name, Action<T1, T2> action);
    protected abstract void Invoke<T1, T2, T3>(ScriptEngineBase engine, string name, Action<T1, T2, T3> action);
}
