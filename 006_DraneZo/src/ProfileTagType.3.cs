/// <summary>
/// Explicit values 0 to 6 for the listed kinds, with Unknown given its own separate value.
/// </summary>
internal enum ProfileTagType
{
	MatrixTrc = 0,

	ThreeDLut = 1,

	FourDLut = 2,

	NDLut = 3,

	NamedColor = 4,

	Mpe = 5,

	Monochrome = 6,

	Unknown = 0x7FFFFFF
}
