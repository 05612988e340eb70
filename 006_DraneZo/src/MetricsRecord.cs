/// <summary>
/// Holds a total, first and last values, flag bits and start and end BitPackedRange markers,
/// exposed through getter methods only.
/// </summary>
internal sealed class MetricsRecord : BinaryRecordBase
{
	private int total;

	private short first;

	private short last;

	private ushort flagBits;

	private BitPackedRange startMarker;

	private BitPackedRange endMarker;

	public int GetTotal()
	{
		return total;
	}

	public short GetFirst()
	{
		return first;
	}

	public short GetLast()
	{
		return last;
	}

	public ushort GetFlagBits()
	{
		return flagBits;
	}

	public BitPackedRange GetStartMarker()
	{
		return startMarker;
	}

	public BitPackedRange GetEndMarker()
	{
		return endMarker;
	}
}
