/// <summary>
/// Two directions: Compress is the zero default, and Decompress is one.
/// </summary>
internal enum CompressionMode4
{
	Compress,
	Decompress
}
