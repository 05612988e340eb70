/// <summary>
/// Style bits as distinct powers of two, so Bold | Italic gives 3; Regular is 0.
/// </summary>
internal enum FontStyleFlags
{
	Regular = 0,
	Bold = 1,
	Italic = 2,
	Underline = 4,
	Strikeout = 8,
	DoubleStrikeout = 16
}
