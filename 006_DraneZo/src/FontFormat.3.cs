/// <summary>
/// Identifies a font format kind, with TTF as the zero default value.
/// </summary>
internal enum FontFormat
{
	TTF,
	Type1,
	CFF,
	OTF
}
