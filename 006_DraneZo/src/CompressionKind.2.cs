/// <summary>
/// Names four compression choices numbered zero to three; None is zero, so an unset field defaults
/// to None.
/// </summary>
internal enum CompressionKind
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
