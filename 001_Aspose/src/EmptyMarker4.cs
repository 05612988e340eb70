/// <summary>
/// Sealed class with nothing but an empty public constructor.
/// </summary>
internal sealed class EmptyMarker4
{
	public EmptyMarker4()
	{
	}
}
