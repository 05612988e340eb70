/// <summary>
/// Immutable pair of ints, both set once in the constructor.
/// </summary>
internal sealed class IntPair
{
	internal readonly int first;

	internal readonly int second;

	internal IntPair(int first, int second)
	{
		this.first = first;
		this.second = second;
	}
}
