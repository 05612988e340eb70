/// <summary>
/// Kinds of color transform: matrix/TRC, 3D, 4D and n-D lookups, named colors, MPE and monochrome.
/// </summary>
internal enum ColorLutType
{
	MatrixTrc = 0,
	N3DLut = 1,
	N4DLut = 2,
	NdLut = 3,
	NamedColor = 4,
	Mpe = 5,
	Monochrome = 6,
	Unknown = 134217727
}
