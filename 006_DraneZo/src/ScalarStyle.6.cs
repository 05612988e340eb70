/// <summary>
/// Scalar presentation styles; Any is zero, so it is the default.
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
