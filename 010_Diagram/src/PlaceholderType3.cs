/// <summary>
/// Empty sealed class carrying InheritableMarker, with no members beyond its constructor.
/// </summary>
[InheritableMarker]
internal sealed class PlaceholderType3
{
	public PlaceholderType3()
	{
	}
}
