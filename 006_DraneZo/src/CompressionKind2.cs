/// <summary>
/// Compression choices, numbered from zero for None to three for Flate.
/// </summary>
internal enum CompressionKind2
{
    None = 0,
    RunLength = 1,
    Lzw = 2,
    Flate = 3
}
