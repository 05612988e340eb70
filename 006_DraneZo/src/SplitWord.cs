/// <summary>
/// Splits a 32-bit value into two 16-bit halves and joins them again; for example 0x00010002 gives
/// High 1 and Low 2.
/// </summary>
internal struct SplitWord
{
	public static implicit operator uint(SplitWord g)
	{
		return (uint)(g.High << 16 | g.Low);
	}

	public static implicit operator SplitWord(uint x)
	{
		SplitWord result = default(SplitWord);
		result.Low = (ushort)x;
		result.High = (ushort)(x >> 16);
		return result;
	}

	public ushort High;

	public ushort Low;
}
