/// <summary>
/// Text style flags with power-of-two values that combine bitwise; for example, Bold with Italic
/// gives 3.
/// </summary>
internal enum TextStyle2 : int
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16
}
