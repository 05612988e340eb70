/// <summary>
/// A FixedLengthBlob whose length is always BlockSize, 32 bytes, built from a stream or a byte
/// array.
/// </summary>
internal sealed class FixedBlock : FixedLengthBlob
{
	public static readonly int BlockSize = 32;

	public FixedBlock(BlockSource stream)
		: base(BlockSize, stream)
	{
	}

	public FixedBlock(byte[] data)
		: base(BlockSize, data)
	{
	}
}
