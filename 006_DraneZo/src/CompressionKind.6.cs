/// <summary>
/// Lists the compression choices, with None as the zero default.
/// </summary>
internal enum CompressionKind
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
