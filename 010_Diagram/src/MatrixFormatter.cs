/*
 * Converts between TransformMatrix and the GDI+ Matrix, and formats floats, doubles, points and
 * matrices as hex text of their raw bytes. Each value goes through BitConverter.GetBytes, so the
 * byte order is the machine's, and then to BytesToHexString with a length of 4 bytes for a float
 * or 8 for a double. The private constructor leaves the class with only static members.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class MatrixFormatter
{
    private MatrixFormatter()
    {
    }

    public static Matrix ToMatrix(TransformMatrix matrix)
    {
        // The six values ymn to yms fill the Matrix elements m11, m12, m21, m22, dx and dy in that
        // order; FromMatrix reads Elements in the same order, so a round trip keeps the positions.
        return new Matrix(matrix.ymn(), matrix.ymo(), matrix.ymp(), matrix.ymq(), matrix.ymr(), matrix.yms());
    }

    public static TransformMatrix FromMatrix(Matrix matrix)
    {
        float[] elements = matrix.Elements;
        return new TransformMatrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    public static string FormatMatrix(TransformMatrix matrix)
    {
        // Each of the six floats becomes 4 bytes of hex, and the groups are joined by single
        // spaces.
        return string.Format("{0} {1} {2} {3} {4} {5}", DataConversionHelper.BytesToHexString(BitConverter.GetBytes(matrix.ymn()), 0, 4, true), DataConversionHelper.BytesToHexString(BitConverter.GetBytes(matrix.ymo()), 0, 4, true), DataConversionHelper.BytesToHexString(BitConverter.GetBytes(matrix.ymp()), 0, 4, true), DataConversionHelper.BytesToHexString(BitConverter.GetBytes(matrix.ymq()), 0, 4, true), DataConversionHelper.BytesToHexString(BitConverter.GetBytes(matrix.ymr()), 0, 4, true), DataConversionHelper.BytesToHexString(BitConverter.GetBytes(matrix.yms()), 0, 4, true));
    }

    public static string FormatPoint(PointF pf)
    {
        return string.Format("{0} {1}", DataConversionHelper.BytesToHexString(BitConverter.GetBytes(pf.X), 0, 4, true), DataConversionHelper.BytesToHexString(BitConverter.GetBytes(pf.Y), 0, 4, true));
    }

    public static string FormatSingle(float f)
    {
        return DataConversionHelper.BytesToHexString(BitConverter.GetBytes(f), 0, 4, true);
    }

    public static string FormatDouble(double d)
    {
        // A double uses all 8 bytes, against 4 for the float formats above.
        return DataConversionHelper.BytesToHexString(BitConverter.GetBytes(d), 0, 8, true);
    }
}
