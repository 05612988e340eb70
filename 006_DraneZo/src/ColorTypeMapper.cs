/// <summary>
/// Maps a CSS pattern value to its Category2 kind by comparing it with == against the nine
/// Registry6.Defaults values in turn and returning the first match. Any other value throws an
/// ArgumentException naming the pattern parameter.
/// </summary>
internal static class ColorTypeMapper
{
	public static Category2 ToColorKind(CssValue pattern)
	{
		if (pattern == Registry6.Defaults.Horizontal)
			return Category2.Horizontal;
		if (pattern == Registry6.Defaults.Vertical)
			return Category2.Vertical;
		if (pattern == Registry6.Defaults.DiagonalUp)
			return Category2.DiagonalUp;
		if (pattern == Registry6.Defaults.DiagonalDown)
			return Category2.DiagonalDown;
		if (pattern == Registry6.Defaults.Cross)
			return Category2.Cross;
		if (pattern == Registry6.Defaults.DiagonalCross)
			return Category2.DiagonalCross;
		if (pattern == Registry6.Defaults.Dotted)
			return Category2.Dotted;
		if (pattern == Registry6.Defaults.Dashed)
			return Category2.Dashed;
		if (pattern == Registry6.Defaults.Grid)
			return Category2.Grid;
		throw new System.ArgumentException("HatchStyle no recognized", "pattern");
	}
}
