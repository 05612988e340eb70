/// <summary>
/// Names four compression kinds, from None at zero to Flate at three.
/// </summary>
internal enum CompressionKind2 : int {
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
