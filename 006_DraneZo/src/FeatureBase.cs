/// <summary>
/// Abstract disposable base that stores a RangeEnumerator for subclasses, which must implement the
/// availability check and refresh.
/// </summary>
internal abstract class FeatureBase : DisposableBase4
{
    protected readonly RangeEnumerator Source;

    public abstract bool IsAvailable();

    public abstract void Refresh();

    protected FeatureBase(RangeEnumerator source)
    {
        Source = source;
    }
}
