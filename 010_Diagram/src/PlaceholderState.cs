/// <summary>
/// Empty class with a parameterless constructor and no fields.
/// </summary>
internal sealed class PlaceholderState
{
	public PlaceholderState()
	{
	}
}
