/// <summary>
/// Abstract receiver of path segments that can clone itself, resolve a colour, and supply a default
/// ScaledSource value.
/// </summary>
internal abstract class EvaluatorBase : IReceiver
{
    public abstract void Receive(IPathSegments segments);

    public abstract EvaluatorBase CreateCopy();

    public abstract ColorValue9 ResolveColor(RenderContext6 context);

    [SkipPort(true)]
    public virtual ScaledSource GetDefaultValue(RenderContext6 context)
    {
        return ScaledSource.Create();
    }
}
