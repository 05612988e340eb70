/// <summary>
/// Carries two private fields, an index and a name, and has only a parameterless constructor.
/// </summary>
internal sealed class PlaceholderState
{
	private int index;
	private string name;
	public PlaceholderState()
	{
	}
}
