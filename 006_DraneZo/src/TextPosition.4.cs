/// <summary>
/// Vertical text placement, numbered by declaration order: subscript 0, superscript 1, regular 2.
/// </summary>
internal enum TextPosition
{
	Subscript,
	Superscript,
	Regular
}
