/// <summary>
/// Names four font program formats, numbered 0 (TTF) to 3 (OTF) by default.
/// </summary>
internal enum FontProgramType
{
	TTF,
	Type1,
	CFF,
	OTF
}
