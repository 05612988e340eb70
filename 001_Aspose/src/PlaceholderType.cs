/// <summary>
/// Empty sealed type with only a public parameterless constructor and no state.
/// </summary>
internal sealed class PlaceholderType
{
	public PlaceholderType()
	{
	}
}
