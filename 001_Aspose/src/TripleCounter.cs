/// <summary>
/// Holds three unsigned 32-bit counters as public fields that start at zero.
/// </summary>
internal sealed class TripleCounter
{
	public uint Primary;

	public uint Secondary;

	public uint Tertiary;

	public TripleCounter()
	{
	}
}
