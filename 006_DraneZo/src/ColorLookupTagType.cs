/// <summary>
/// Seven color lookup tag kinds numbered 0 to 6, with Unknown set to 0x7FFFFFF, well outside that
/// range.
/// </summary>
internal enum ColorLookupTagType
{
	MatrixTrc = 0,
	N3DLut = 1,
	N4DLut = 2,
	NdLut = 3,
	NamedColor = 4,
	Mpe = 5,
	Monochrome = 6,
	Unknown = 0x7FFFFFF
}
