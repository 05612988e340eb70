/// <summary>
/// Abstract drawing base. Callers use the public Draw method with an expression context. Subclasses
/// implement protected Invoke overloads that run a named action, taking zero to three typed
/// arguments, within that context.
/// </summary>
internal abstract class IDrawingSurface
{
    public abstract void Draw(ExpressionContext context);
    protected abstract void Invoke(ExpressionContext context, string name, System.Action action);
    protected abstract void Invoke<T1>(ExpressionContext context, string name, System.Action<T1> action);
    protected abstract void Invoke<T1, T2>(ExpressionContext context, string name, System.Action<T1, T2> action);
    protected abstract void Invoke<T1, T2, T3>(ExpressionContext context, string name, System.Action<T1, T2, T3> action);
}
