/// <summary>
/// Bold is 1, Italic 2, Underline 4, Strikeout 8 and DoubleStrikeout 16, so Bold plus Underline
/// combine to 5.
/// </summary>
internal enum TextStyle
{
    Regular,
    Bold,
    Italic,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16
}
