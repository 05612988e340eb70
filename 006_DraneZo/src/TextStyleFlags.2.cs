/// <summary>
/// Regular is 0 and the others are distinct powers of two from 1 to 16.
/// </summary>
internal enum TextStyleFlags
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}
