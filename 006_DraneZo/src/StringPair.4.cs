/// <summary>
/// Holds two strings fixed in readonly fields at construction.
/// </summary>
internal sealed class StringPair
{
	internal readonly string First;

	internal readonly string Second;

	internal StringPair(string first, string second)
	{
		First = first;
		Second = second;
	}
}
