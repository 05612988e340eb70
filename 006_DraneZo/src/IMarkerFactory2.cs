/// <summary>
/// Abstract base that attaches to a jie target and returns an optional clone.
/// </summary>
internal abstract class IMarkerFactory2
{
    public abstract void Attach(jie target);
    public abstract IMarkerFactory2? Clone();
}
