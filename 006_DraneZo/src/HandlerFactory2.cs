/*
 * Maps a MatrixKind to a fresh BinaryRecord instance for that record type. ChromaticAdaptation and
 * S15Fixed16Array share MatrixRecord, and Signature gets a RecordHeader.
 */
using System;

internal sealed class HandlerFactory2
{
    public static BinaryRecord Create(MatrixKind kind)
    {
        switch (kind)
        {
            case MatrixKind.Xyz:
                return new ShapeTransformRecord();
            case MatrixKind.ChromaticAdaptation:
            case MatrixKind.S15Fixed16Array:
                return new MatrixRecord();
            case MatrixKind.Curve:
                return new CurveRecord();
            case MatrixKind.LutAToB:
                return new LutAToBRecord();
            case MatrixKind.LutBToA:
                return new LutBToARecord();
            case MatrixKind.Lut8:
                return new PixelDataReader();
            case MatrixKind.Lut16:
                return new Lut16Record();
            case MatrixKind.ParametricCurve:
                return new ParametricCurveRecord();
            case MatrixKind.Signature:
                return new RecordHeader();
            // Any other kind throws NotSupportedException, with the kind formatted as a tag in the
            // message, so adding a kind needs a new case here.
            default:
                throw new NotSupportedException(string.Format(StringTable5.Lookup(-845052042), ByteFormatter.ToTag(kind)));
        }
    }
}
