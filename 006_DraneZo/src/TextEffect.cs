/// <summary>
/// Text effect values: Regular is 0 and the others are distinct powers of two, so they can be
/// combined with bitwise OR.
/// </summary>
internal enum TextEffect : int
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16
}
