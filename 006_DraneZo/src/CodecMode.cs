/// <summary>
/// Two-valued enum that chooses between compressing (0) and decompressing (1).
/// </summary>
internal enum CodecMode
{
    Compress = 0,
    Decompress = 1,
}
