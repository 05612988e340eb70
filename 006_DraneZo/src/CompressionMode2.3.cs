/// <summary>
/// Chooses the direction of a transform, compressing or decompressing.
/// </summary>
internal enum CompressionMode2
{
    Compress = 0,
    Decompress = 1
}
