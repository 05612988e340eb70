/// <summary>
/// Three colour space kinds: RGB is zero, CMYK one, GRAY two.
/// </summary>
internal enum ColorSpaceKind
{
	RGB,
	CMYK,
	GRAY
}
