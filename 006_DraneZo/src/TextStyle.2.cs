/// <summary>
/// Style bits: Regular is 0, and combining Bold and Italic gives 3.
/// </summary>
internal enum TextStyle
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}
