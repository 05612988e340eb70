/// <summary>
/// Font style values: each non-zero member is a distinct power of two, so they combine with bitwise
/// OR, for example Bold | Italic gives 3.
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
