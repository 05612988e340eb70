/// <summary>
/// Abstract base with a Start and Stop pair for subclasses to implement.
/// </summary>
internal abstract class ServiceBase
{
	public abstract void Start();

	public abstract void Stop();
}
