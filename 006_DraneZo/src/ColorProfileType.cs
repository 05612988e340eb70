/// <summary>
/// Classifies color profiles; Unknown carries a fixed value outside the sequential 0 to 6 range of
/// the other members.
/// </summary>
internal enum ColorProfileType
{
	MatrixTrc,
	N3DLut,
	N4DLut,
	NdLut,
	NamedColor,
	Mpe,
	Monochrome,
	Unknown = 134217727
}
