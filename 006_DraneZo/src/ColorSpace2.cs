/// <summary>
/// Lists three colour models, RGB, CMYK and GRAY, numbered 0 to 2.
/// </summary>
internal enum ColorSpace2
{
	RGB,
	CMYK,
	GRAY
}
