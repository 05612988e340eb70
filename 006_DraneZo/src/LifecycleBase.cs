/// <summary>
/// Abstract base with Start and Stop operations for subclasses to implement.
/// </summary>
internal abstract class LifecycleBase
{
	public abstract void Start();

	public abstract void Stop();
}
