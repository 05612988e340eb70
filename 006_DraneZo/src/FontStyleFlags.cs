/// <summary>
/// Style bits with power-of-two values, so styles combine by bitwise OR; Regular is zero.
/// </summary>
internal enum FontStyleFlags {
	Regular = 0,
	Bold = 1,
	Italic = 2,
	Underline = 4,
	Strikeout = 8,
	DoubleStrikeout = 16,
}
