/// <summary>
/// Six scalar styles; Any is listed first, so it is the enum's default value of zero.
/// </summary>
internal enum YamlScalarStyle
{
	Any,
	Plain,
	SingleQuoted,
	DoubleQuoted,
	Literal,
	Folded
}
