/// <summary>
/// Wraps a single ImageFormat2 and returns it unchanged from GetSource.
/// </summary>
internal sealed class ResourceHolder5 : BaseMap
{
	private readonly ImageFormat2 source;

	public ResourceHolder5(ImageFormat2 source)
	{
		this.source = source;
	}

	internal override ImageFormat2 GetSource()
	{
		return source;
	}
}
