/// <summary>
/// Holds a pair of strings whose readonly fields are set once by the constructor.
/// </summary>
internal sealed class StringPairHolder
{
	internal struct StringPair
	{
		internal readonly string First;

		internal readonly string Second;

		internal StringPair(string first, string second)
		{
			First = first;
			Second = second;
		}
	}
}
