/// <summary>
/// Names four compression filters; None is zero, so it is the default value.
/// </summary>
internal enum CompressionFilter2
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
