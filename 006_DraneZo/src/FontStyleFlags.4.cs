/// <summary>
/// Values are powers of two, so they combine bitwise: Bold with Italic gives 3.
/// </summary>
internal enum FontStyleFlags
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 0x10,
}
