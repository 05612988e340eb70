/// <summary>
/// A fixed-length blob whose length is always 56 bytes, built from a block source or a byte array.
/// </summary>
internal sealed class FixedSizeRecord : FixedLengthBlob
{
	public static readonly int RecordSize = 56;

	public FixedSizeRecord(BlockSource c)
		: base(RecordSize, c)
	{
	}

	public FixedSizeRecord(byte[] c)
		: base(RecordSize, c)
	{
	}
}
