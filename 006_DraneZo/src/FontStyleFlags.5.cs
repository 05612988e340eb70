/// <summary>
/// Font style values: Regular is 0, and Bold 1, Italic 2, Underline 4, Strikeout 8 and
/// DoubleStrikeout 16 each occupy their own bit, so Bold and Italic together give 3.
/// </summary>
internal enum FontStyleFlags : int
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}
