/// <summary>
/// Holds the Host2 passed to its constructor and returns it from GetInner.
/// </summary>
internal sealed class ImageHeader4
{
	private readonly Host2 host;

	public ImageHeader4(Host2 host)
	{
		this.host = host;
	}

	public Host2 GetInner()
	{
		return host;
	}
}
