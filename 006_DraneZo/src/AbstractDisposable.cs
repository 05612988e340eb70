/// <summary>
/// Abstract base that satisfies both IReleasable and IDisposable but leaves Dispose for each
/// subclass to supply.
/// </summary>
internal abstract class AbstractDisposable : IReleasable, System.IDisposable
{
    public abstract void Dispose();
}
