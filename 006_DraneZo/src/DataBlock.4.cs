/// <summary>
/// Mutable reference type that bundles a 64-bit timestamp, integer flags, a byte buffer and a
/// separate integer size.
/// </summary>
internal sealed class DataBlock
{
	public long Timestamp;

	public int Flags;

	public byte[] Buffer;

	public int Size;
}
