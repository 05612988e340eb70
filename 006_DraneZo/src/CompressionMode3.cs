/// <summary>
/// Direction selector for a codec: Compress is zero and Decompress is one.
/// </summary>
internal enum CompressionMode3
{
    Compress,

    Decompress
}
