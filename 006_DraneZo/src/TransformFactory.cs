/*
 * Picks a color transform by profile kind: gray TRC for monochrome, matrix/shaper for matrix TRC,
 * and a modifier stack for 3D and 4D lookup tables, which alone receive the two precision
 * arguments.
 */
using System;

internal sealed class TransformFactory
{
    public static ColorTransform2 CreateTransform(ProfileElementKind profileType, RecordEntry4 outputPrecision, RecordEntry4 processingPrecision)
    {
        switch (profileType)
        {
        case ProfileElementKind.Monochrome:
            return new GrayTrcConverter();
        case ProfileElementKind.MatrixTrc:
            return new MatrixShaperTransform();
        case ProfileElementKind.N3DLut:
        case ProfileElementKind.N4DLut:
            return new ModifierStack(outputPrecision, processingPrecision);
        // The default label shares this throw, so every other kind, unknown values included,
        // raises NotSupportedException naming the kind.
        default:
        case ProfileElementKind.NdLut:
        case ProfileElementKind.NamedColor:
        case ProfileElementKind.Mpe:
            throw new NotSupportedException(string.Format(StringDecoder2.GetString(1580217437), profileType));
        }
    }
}
