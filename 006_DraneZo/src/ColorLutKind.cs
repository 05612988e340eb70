/// <summary>
/// Enumerates color lookup kinds numbered 0 to 6, with Unknown set far outside that range.
/// </summary>
internal enum ColorLutKind
{
	MatrixTrc = 0,
	Lut3D = 1,
	Lut4D = 2,
	LutN = 3,
	NamedColor = 4,
	Mpe = 5,
	Monochrome = 6,
	Unknown = 134217727
}
