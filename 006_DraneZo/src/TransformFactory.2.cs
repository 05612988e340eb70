/*
 * Chooses a color transform from the profile type: Monochrome and MatrixTrc need no records, 3D
 * and 4D LUT types use the source and target records, and every other type throws
 * NotSupportedException.
 */
using System;

internal sealed class TransformFactory
{
	public static ColorSource CreateTransform(ColorProfileType type, BinaryRecord source, BinaryRecord target)
	{
		switch (type)
		{
		case ColorProfileType.Monochrome:
			return new MonochromeTransform();
		case ColorProfileType.MatrixTrc:
			return new MatrixTrcTransform();
		case ColorProfileType.N3DLut:
		case ColorProfileType.N4DLut:
			return new LutTransform(source, target);
		case ColorProfileType.NdLut:
		case ColorProfileType.NamedColor:
		case ColorProfileType.Mpe:
		default:
			throw new NotSupportedException(string.Format(StringTable5.Lookup(-845049899), type));
		}
	}
}
