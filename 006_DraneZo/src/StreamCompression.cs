/// <summary>
/// Four stream compression choices with values zero to three, numbered the same as
/// CompressionMethod.
/// </summary>
internal enum StreamCompression
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3
}
