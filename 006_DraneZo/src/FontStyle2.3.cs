/// <summary>
/// Power-of-two styles that combine bitwise, so Bold | Italic gives 3.
/// </summary>
internal enum FontStyle2
{
	Regular = 0,
	Bold = 1,
	Italic = 2,
	Underline = 4,
	Strikeout = 8,
	DoubleStrikeout = 16,
}
