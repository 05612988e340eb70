/// <summary>
/// Describes the pipeline of processing elements as applied to a source color value.
/// </summary>
internal enum LutType
{
	MatrixTrc,
	N3DLut,
	N4DLut,
	NdLut,
	NamedColor,
	Mpe,
	Monochrome,
	/// <summary>
	/// This value sits far above the positional 0..6, so new members cannot collide with it.
	/// </summary>
	Unknown = 134217727
}
