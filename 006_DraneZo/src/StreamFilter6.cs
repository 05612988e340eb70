/// <summary>
/// Stream compression choices, None, RLE, LZW and Flate, numbered 0 to 3.
/// </summary>
enum StreamFilter6
{
    None,
    Rle,
    Lzw,
    Flate
}
