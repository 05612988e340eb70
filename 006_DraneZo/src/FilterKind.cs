/// <summary>
/// Same four names and values as CompressionKind, None through Flate, numbered zero to three.
/// </summary>
internal enum FilterKind
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
