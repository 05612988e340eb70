/// <summary>
/// Pair of two 16-bit values, fixed at construction and returned by GetFirst and GetSecond in
/// constructor order.
/// </summary>
internal sealed class GlyphPair
{
	private ushort first;

	private ushort second;

	internal GlyphPair(ushort firstTile, ushort repeatCount)
	{
		first = firstTile;
		second = repeatCount;
	}

	public ushort GetFirst()
	{
		return this.first;
	}

	public ushort GetSecond()
	{
		return this.second;
	}
}
