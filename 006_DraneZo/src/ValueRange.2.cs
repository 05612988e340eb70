/// <summary>
/// Holds a low and a high ushort bound, stored as given without comparing them.
/// </summary>
internal sealed class ValueRange
{
	private ushort lowBound;

	private ushort highBound;

	internal ValueRange(ushort low, ushort high)
	{
		lowBound = low;
		highBound = high;
	}

	public ushort GetLowBound()
	{
		return lowBound;
	}

	public ushort GetHighBound()
	{
		return highBound;
	}
}
