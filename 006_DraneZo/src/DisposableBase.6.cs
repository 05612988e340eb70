/// <summary>
/// Abstract thx subclass that implements IDisposable but leaves Dispose to each subclass.
/// </summary>
abstract class DisposableBase : thx, System.IDisposable
{
    public abstract void Dispose();
}
