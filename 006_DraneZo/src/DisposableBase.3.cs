/// <summary>
/// Abstract base joining IIndexSource with IDisposable, leaving Dispose for every subclass to
/// implement.
/// </summary>
internal abstract class DisposableBase : IIndexSource, System.IDisposable

{
	public abstract void Dispose();

}
