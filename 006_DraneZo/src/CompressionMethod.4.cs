/// <summary>
/// Names the compression schemes: none, run-length, LZW and Flate.
/// </summary>
internal enum CompressionMethod
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3
}
