/// <summary>
/// Abstract base that leaves IDisposable's Dispose entirely to its subclasses.
/// </summary>
internal abstract class DisposableBase2 : juz, System.IDisposable
{public abstract void Dispose();
}
