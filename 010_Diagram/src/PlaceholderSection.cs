/// <summary>
/// Summary description for PlaceholderSection.
/// </summary>
internal sealed class PlaceholderSection
{
	/// <summary>
	/// Holds no state and does nothing on construction.
	/// </summary>
	public PlaceholderSection()
	{
		
	}
}
