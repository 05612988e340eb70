/// <summary>
/// WebP chunk tags, each packing four ASCII characters into one int.
/// </summary>
internal enum WebPChunkType
{
    /// <summary>
    /// Each char widens to int, and C# masks int shift counts to five bits, so 56, 48, 40 and 32
    /// act as 24, 16, 8 and 0, placing the first character in the high byte.
    /// </summary>
    Lossy = 'V' << 56 | 'P' << 48 | '8' << 40 | ' ' << 32,
    Lossless = 'V' << 56 | 'P' << 48 | '8' << 40 | 'L' << 32,
    Extended = 'V' << 56 | 'P' << 48 | '8' << 40 | 'X' << 32,
    Anim = 'A' << 56 | 'N' << 48 | 'I' << 40 | 'M' << 32,
    Anmf = 'A' << 56 | 'N' << 48 | 'M' << 40 | 'F' << 32,
    Alph = 'A' << 56 | 'L' << 48 | 'P' << 40 | 'H' << 32,
    Xmp = 'X' << 56 | 'M' << 48 | 'P' << 40 | ' ' << 32,
    Exif = 'E' << 56 | 'X' << 48 | 'I' << 40 | 'F' << 32,
    Iccp = 'I' << 56 | 'C' << 48 | 'C' << 40 | 'P' << 32,
}
