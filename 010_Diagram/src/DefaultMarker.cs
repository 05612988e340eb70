/// <summary>
/// An empty marker type with no state and only a parameterless constructor.
/// </summary>
internal sealed class DefaultMarker
{
	public DefaultMarker()
	{
	}
}
