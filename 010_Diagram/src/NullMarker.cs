/// <summary>
/// Empty class with only a public parameterless constructor and no state.
/// </summary>
internal sealed class NullMarker
{
	public NullMarker()
	{
	}
}
