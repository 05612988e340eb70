/// <summary>
/// Compression method codes: None is 0 and Deflate is 8.
/// </summary>
internal enum CompressionMethod
{
	None,
	Deflate = 8
}
