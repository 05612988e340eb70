/// <summary>
/// Has no state or members.
/// </summary>
internal sealed class PlaceholderMarker
{
	/// <summary>
	/// Constructor
	/// </summary>
	public PlaceholderMarker()
	{
	}
}
