/// <summary>
/// Decompress yields a DerNode from bytes, while Compress maps bytes to bytes.
/// </summary>
internal interface IDerCodec
{
	DerNode Decompress(byte[] inputBinary);

	byte[] Compress(byte[] inputBinary);
}
