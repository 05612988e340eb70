/// <summary>
/// Font style bits, where Regular is 0 and every other style has its own power of two.
/// </summary>
internal enum FontStyleFlags
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}
