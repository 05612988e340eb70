/// <summary>
/// None has value 0, so it is the default compression method.
/// </summary>
enum CompressionMethod
{
    None,
    Rle,
    Lzw,
    Flate
}
