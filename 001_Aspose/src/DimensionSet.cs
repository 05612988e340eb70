/// <summary>
/// Immutable holder of six integers fixed at construction, exposing only the first; CreateSnapshot
/// passes all six in order to a new CipherCore.BufferedCipherCore on every call.
/// </summary>
internal sealed class DimensionSet : cti
{
	private readonly int first;

	private readonly int second;

	private readonly int third;

	private readonly int fourth;

	private readonly int fifth;

	private readonly int sixth;

	public int First
	{
		get
		{
			return first;
		}
	}

	internal DimensionSet(int value1, int value2, int value3, int value4, int value5, int value6)
	{
		first = value1;
		second = value2;
		third = value3;
		fourth = value4;
		fifth = value5;
		sixth = value6;
	}

	public CipherCore CreateSnapshot()
	{
		return new CipherCore.BufferedCipherCore(first, second, third, fourth, fifth, sixth);
	}
}
