/// <summary>
/// Abstract binder whose Bind attaches handlers to a target; the protected BindEvent overloads hook
/// one named event to a handler taking zero to three typed arguments.
/// </summary>
internal abstract class EventBinderBase {
    public abstract void Bind(dzg target);
    protected abstract void BindEvent(dzg target, string eventName, System.Action handler);
    protected abstract void BindEvent<T1>(dzg target, string eventName, System.Action<T1> handler);
    protected abstract void BindEvent<T1, T2>(dzg target, string eventName, System.Action<T1, T2> handler);
    protected abstract void BindEvent<T1, T2, T3>(dzg target, string eventName, System.Action<T1, T2, T3> handler);
}
