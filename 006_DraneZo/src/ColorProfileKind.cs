/// <summary>
/// Color profile kinds valued 0 to 6, with Unknown set apart at 0x7FFFFFF.
/// </summary>
internal enum ColorProfileKind
{
	MatrixTrc = 0x0,

	N3DLut = 0x1,

	N4DLut = 0x2,

	NdLut = 0x3,

	NamedColor = 0x4,

	Mpe = 0x5,

	Monochrome = 0x6,

	Unknown = 0x7FFFFFF
}
