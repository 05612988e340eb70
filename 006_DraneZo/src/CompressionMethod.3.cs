/// <summary>
/// Names four compression choices with fixed values zero through three.
/// </summary>
internal enum CompressionMethod
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3
}
