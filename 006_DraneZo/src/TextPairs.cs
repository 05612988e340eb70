/// <summary>
/// Holds LocalizedPair, an immutable pair of primary and secondary strings set by its constructor.
/// </summary>
internal sealed class TextPairs
{
	internal struct LocalizedPair
	{
		internal readonly string Primary;

		internal readonly string Secondary;

		internal LocalizedPair(string primary, string secondary)
		{
			Primary = primary;
			Secondary = secondary;
		}
	}
}
