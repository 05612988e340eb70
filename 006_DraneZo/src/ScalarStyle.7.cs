/// <summary>
/// Lists six scalar styles, from Any at zero through Folded at five.
/// </summary>
internal enum ScalarStyle
{
	Any,
	Plain,
	SingleQuoted,
	DoubleQuoted,
	Literal,
	Folded
}
