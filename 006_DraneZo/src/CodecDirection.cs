/// <summary>
/// Selects whether a codec runs in the compress or decompress direction.
/// </summary>
internal enum CodecDirection
{
    Compress,
    Decompress
}
