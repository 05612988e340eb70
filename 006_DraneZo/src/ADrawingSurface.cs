/// <summary>
/// Abstract base with an Initialize that takes a ScriptContext3, and protected Invoke overloads
/// that pair a context and a name with an action of zero to three typed arguments.
/// </summary>
internal abstract class ADrawingSurface
{
    public abstract void Initialize(ScriptContext3 context);
    protected abstract void Invoke(ScriptContext3 context, string name, System.Action action);
    protected abstract void Invoke<T1>(ScriptContext3 context, string name, System.Action<T1> action);
    protected abstract void Invoke<T1, T2>(ScriptContext3 context, string name, System.Action<T1, T2> action);
    protected abstract void Invoke<T1, T2, T3>(ScriptContext3 context, string name, System.Action<T1, T2, T3> action);
}
