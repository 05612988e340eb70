/// <summary>
/// Four compression choices; None is 0, so it is the value a default or unset CompressionMethod
/// holds.
/// </summary>
internal enum CompressionMethod
{
    None,
    Rle,
    Lzw,
    Flate
}
