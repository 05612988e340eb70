/// <summary>
/// Ways to write a scalar value: any, plain, single- or double-quoted, literal or folded. Any is
/// zero.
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
