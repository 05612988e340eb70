/// <summary>
/// Chooses between compressing and decompressing; Compress is zero and so is the default value.
/// </summary>
internal enum CompressionDirection
{
    Compress,
    Decompress
}
