/// <summary>
/// Carries no state or behaviour; it has only a parameterless constructor.
/// </summary>
internal sealed class EmptyMarker6
{
	public EmptyMarker6()
	{
	}
}
