/// <summary>
/// Selects whether a codec operation compresses (0) or decompresses (1) data.
/// </summary>
internal enum CompressionDirection
{
	Compress,
	Decompress
}
