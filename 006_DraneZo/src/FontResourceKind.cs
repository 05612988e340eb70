/// <summary>
/// Kinds of resource entry, from None at zero to XObject at four.
/// </summary>
internal enum FontResourceKind
{
	None = 0,
	Font = 1,
	Pattern = 2,
	ExtGState = 3,
	XObject = 4
}
