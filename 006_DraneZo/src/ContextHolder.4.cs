/// <summary>
/// Mutable box for one untyped context object, null until assigned.
/// </summary>
internal sealed class ContextHolder {
    public object Context;

    public ContextHolder() { }
}
