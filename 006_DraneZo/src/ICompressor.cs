/// <summary>
/// Compresses bytes into a CompressedData; Decompress takes a plain byte array rather than a
/// CompressedData.
/// </summary>
internal interface ICompressor
{
	CompressedData Compress(byte[] data);

	byte[] Decompress(byte[] data);
}
