/// <summary>
/// Abstract base deriving from syi that leaves IDisposable.Dispose for every subclass to implement.
/// </summary>
internal abstract class DisposableBase : syi, System.IDisposable
{
    public abstract void Dispose();
}
