/// <summary>
/// Names four filter choices with values zero to three, so None is the default value.
/// </summary>
internal enum CompressionFilter
{
    None,
    Rle,
    Lzw,
    Flate
}
