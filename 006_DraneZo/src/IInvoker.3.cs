/// <summary>
/// An abstract invoker that runs actions with zero to three type parameters and returns an object,
/// reads a named property from a target, and wraps values as ecj.
/// </summary>
internal abstract class IInvoker {
    public abstract object Invoke(System.Action action);
    public abstract object Invoke<T>(System.Action<T> action);
    public abstract object Invoke<T1, T2>(System.Action<T1, T2> action);
    public abstract object Invoke<T1, T2, T3>(System.Action<T1, T2, T3> action);
    public abstract object GetProperty(object target, string name);
    public abstract ecj Wrap(object value);
}
