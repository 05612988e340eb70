/// <summary>
/// Selects whether a codec step compresses or decompresses; Compress is the zero default.
/// </summary>
internal enum CompressionDirection
{
    Compress = 0,
    Decompress =1,
}
