/// <summary>
/// Direction selector for a stream operation: Compress is 0 and Decompress is 1.
/// </summary>
internal enum CompressionMode2 : int
{
    Compress = 0,
    Decompress = 1,
}
