/// <summary>
/// Abstract base that pairs a public Dispatch on a ScriptEngine with protected Invoke overloads.
/// Each overload takes the engine, a name and an Action delegate with zero to three generic
/// arguments.
/// </summary>
internal abstract class ActionDispatcher
{
    public abstract void Dispatch(ScriptEngine engine);
    protected abstract void Invoke(ScriptEngine engine, string name, System.Action action);
    protected abstract void Invoke<T1>(ScriptEngine engine, string name, System.Action<T1> action);
    protected abstract void Invoke<T1, T2>(ScriptEngine engine, string name, System.Action<T1, T2> action);
    protected abstract void Invoke<T1, T2, T3>(ScriptEngine engine, string name, System.Action<T1, T2, T3> action);
}
