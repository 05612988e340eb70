/// <summary>
/// Abstract disposable resource deriving from aadm; each subclass must implement Dispose itself.
/// </summary>
internal abstract class ResourceBase : aadm, System.IDisposable
{
	public abstract void Dispose();
}
