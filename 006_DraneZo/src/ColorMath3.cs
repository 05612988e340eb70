/*
 * Static helpers for colour maths: clamping and tolerance checks on channel values, compatibility
 * and channel counts of ColorSpaceSignature values, 3×3 matrix inversion and multiplication, and
 * lookup of display strings for chunk tags and device classes. The methods share no state and can
 * be called in any order. Matrices come in two layouts: a flat nine-element row-major float array
 * inverted in place, and two-dimensional arrays addressed with indices 1 to 3, whose row 0 and
 * column 0 stay zero in every result.
 */
using System;
using Strings = StringDecoder2;

internal sealed class ColorMath3 {
    /// <summary>
    /// True only for values strictly between the two bounds, a range that includes 1 itself; NaN
    /// fails the first comparison and returns false.
    /// </summary>
    public static bool IsNearOne(float value) {
        if (!(value > 0.9999999f)) {
            return false;
        }
        return value < 1.0000001f;
    }

    /// <summary>
    /// Negative values, including negative infinity, become 0; NaN and positive infinity are
    /// returned unchanged because they fail the comparison.
    /// </summary>
    public static float ClampNonNegative(float value) {
        if (value < 0f) {
            return 0f;
        }
        return value;
    }

    /// <summary>
    /// Maps any float into [0, 1]: -0.5 and negative infinity give 0, while 1.5 and positive
    /// infinity are caught by the second test and give 1. NaN fails both comparisons, reaches the
    /// third test and also gives 1.
    /// </summary>
    public static float Clamp01(float value) {
        if (value < 0f || float.IsNegativeInfinity(value)) {
            return 0f;
        }
        if (value > 1f) {
            return 1f;
        }
        if (float.IsInfinity(value) || float.IsPositiveInfinity(value) || float.IsNaN(value)) {
            return 1f;
        }
        return value;
    }

    /// <summary>
    /// Clamps only elements 0 to 2 in place, so later elements are left as they are and an array
    /// shorter than three throws IndexOutOfRangeException.
    /// </summary>
    public static void Clamp01(float[] values) {
        for (int i = 0; i < 3; i++) {
            values[i] = Clamp01(values[i]);
        }
    }

    /// <summary>
    /// Spaces are compatible when identical, both XYZ or Lab, or both CMYK or N4ColorData: XyzData
    /// with LabData gives true, CmykData with N4ColorData gives true, RgbData with LabData gives
    /// false.
    /// </summary>
    public static bool AreCompatible(ColorSpaceSignature first, ColorSpaceSignature second) {
        if (first == second) {
            return true;
        }
        if (IsProfileConnectionSpace(first) && IsProfileConnectionSpace(second)) {
            return true;
        }
        if (IsFourChannel(first)) {
            return IsFourChannel(second);
        }
        return false;
    }

    public static bool IsProfileConnectionSpace(ColorSpaceSignature space) {
        if (space == ColorSpaceSignature.XyzData) {
            return true;
        }
        return space == ColorSpaceSignature.LabData;
    }

    public static bool IsFourChannel(ColorSpaceSignature space) {
        if (space == ColorSpaceSignature.CmykData) {
            return true;
        }
        return space == ColorSpaceSignature.N4ColorData;
    }

    /// <summary>
    /// Only the five listed spaces have a count; any other value, N4ColorData included, throws
    /// NotSupportedException with the value formatted into the message.
    /// </summary>
    public static byte GetChannelCount(ColorSpaceSignature space) {
        switch (space) {
            case ColorSpaceSignature.CmykData:
                return 4;
            case ColorSpaceSignature.GrayData:
                return 1;
            case ColorSpaceSignature.LabData:
            case ColorSpaceSignature.RgbData:
            case ColorSpaceSignature.XyzData:
                return 3;
        }
        throw new NotSupportedException(string.Format(Strings.GetString(1580215388), space));
    }

    /// <summary>
    /// Inverts a row-major 3×3 matrix in place. The determinant is expanded along the first row,
    /// and the products p48 to p64 are reused for the first three cofactors. Only an exactly zero
    /// determinant returns false, leaving m unchanged. Example: diagonal 2, 4, 5 gives determinant
    /// 40 and inverse diagonal 20/40 = 0.5, 10/40 = 0.25, 8/40 = 0.2.
    /// </summary>
    public static bool TryInvertMatrix(float[] m) {
        float[] cofactors;
        float determinant;
        float p48 = m[4] * m[8];
        float p75 = m[7] * m[5];
        float p38 = m[3] * m[8];
        float p65 = m[6] * m[5];
        float p37 = m[3] * m[7];
        float p64 = m[6] * m[4];
        determinant = m[0] * (p48 - p75) - m[1] * (p38 - p65) + m[2] * (p37 - p64);
        if (determinant == 0f) {
            return false;
        }
        // All cofactors are computed before m is overwritten, because each of them reads entries
        // of the original matrix.
        cofactors = new float[9];
        cofactors[0] = p48 - p75;
        cofactors[1] = -(p38 - p65);
        cofactors[2] = p37 - p64;
        cofactors[3] = -(m[1] * m[8] - m[7] * m[2]);
        cofactors[4] = m[0] * m[8] - m[6] * m[2];
        cofactors[5] = -(m[0] * m[7] - m[6] * m[1]);
        cofactors[6] = m[1] * m[5] - m[4] * m[2];
        cofactors[7] = -(m[0] * m[5] - m[3] * m[2]);
        cofactors[8] = m[0] * m[4] - m[3] * m[1];
        // Writing cofactors[3] into m[1], cofactors[1] into m[3] and so on transposes the cofactor
        // matrix into the adjugate.
        m[0] = cofactors[0] / determinant;
        m[1] = cofactors[3] / determinant;
        m[2] = cofactors[6] / determinant;
        m[3] = cofactors[1] / determinant;
        m[4] = cofactors[4] / determinant;
        m[5] = cofactors[7] / determinant;
        m[6] = cofactors[2] / determinant;
        m[7] = cofactors[5] / determinant;
        m[8] = cofactors[8] / determinant;
        return true;
    }

    /// <summary>
    /// Inverts the 3×3 block at indices 1 to 3, so a must be at least 4×4. The result has a's
    /// dimensions, and its row 0 and column 0 stay zero.
    /// </summary>
    public static double[,] InvertMatrix(double[,] a) {
        double[,] array = new double[a.GetLength(0), a.GetLength(1)];
        double num = a[1, 1] * a[2, 2] * a[3, 3] - a[1, 1] * a[2, 3] * a[3, 2] - a[1, 2] * a[2, 1] * a[3, 3] + a[1, 2] * a[2, 3] * a[3, 1] + a[1, 3] * a[2, 1] * a[3, 2] - a[1, 3] * a[2, 2] * a[3, 1];
        // Both comparisons fail for zero and for NaN, so either case throws InvalidMatrixException
        // instead of dividing.
        if (!(num > 0.0) && !(num < 0.0)) {
            throw new InvalidMatrixException(Strings.GetString(1580215416));
        }
        double c11 = a[2, 2] * a[3, 3] - a[2, 3] * a[3, 2];
        double c12 = -1d * (a[2, 1] * a[3, 3] - a[2, 3] * a[3, 1]);
        double c13 = a[2, 1] * a[3, 2] - a[2, 2] * a[3, 1];
        double c21 = -1d * (a[1, 2] * a[3, 3] - a[1, 3] * a[3, 2]);
        double c22 = a[1, 1] * a[3, 3] - a[1, 3] * a[3, 1];
        double c23 = -1d * (a[1, 1] * a[3, 2] - a[1, 2] * a[3, 1]);
        double c31 = a[1, 2] * a[2, 3] - a[1, 3] * a[2, 2];
        double c32 = -1d * (a[1, 1] * a[2, 3] - a[1, 3] * a[2, 1]);
        double c33 = a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1];
        // Each cofactor cij is stored at [j, i], which transposes the cofactors into the adjugate
        // before dividing by the determinant.
        array[1, 1] = c11 / num;
        array[1, 2] = c21 / num;
        array[1, 3] = c31 / num;
        array[2, 1] = c12 / num;
        array[2, 2] = c22 / num;
        array[2, 3] = c32 / num;
        array[3, 1] = c13 / num;
        array[3, 2] = c23 / num;
        array[3, 3] = c33 / num;
        return array;
    }

    /// <summary>
    /// Single-precision version of the double overload, with the same 1-based layout; the
    /// determinant is computed in float and only widened for the zero and NaN test.
    /// </summary>
    public static float[,] InvertMatrix(float[,] a) {
        float[,] array = new float[a.GetLength(0), a.GetLength(1)];
        float num = a[1, 1] * a[2, 2] * a[3, 3] - a[1, 1] * a[2, 3] * a[3, 2] - a[1, 2] * a[2, 1] * a[3, 3] + a[1, 2] * a[2, 3] * a[3, 1] + a[1, 3] * a[2, 1] * a[3, 2] - a[1, 3] * a[2, 2] * a[3, 1];
        if (!(num > 0d) && !(num < 0d)) {
            throw new InvalidMatrixException(Strings.GetString(1580215416));
        }
        float c11 = a[2, 2] * a[3, 3] - a[2, 3] * a[3, 2];
        float c12 = -1f * (a[2, 1] * a[3, 3] - a[2, 3] * a[3, 1]);
        float c13 = a[2, 1] * a[3, 2] - a[2, 2] * a[3, 1];
        float c21 = -1f * (a[1, 2] * a[3, 3] - a[1, 3] * a[3, 2]);
        float c22 = a[1, 1] * a[3, 3] - a[1, 3] * a[3, 1];
        float c23 = -1f * (a[1, 1] * a[3, 2] - a[1, 2] * a[3, 1]);
        float c31 = a[1, 2] * a[2, 3] - a[1, 3] * a[2, 2];
        float c32 = -1f * (a[1, 1] * a[2, 3] - a[1, 3] * a[2, 1]);
        float c33 = a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1];
        array[1, 1] = c11 / num;
        array[1, 2] = c21 / num;
        array[1, 3] = c31 / num;
        array[2, 1] = c12 / num;
        array[2, 2] = c22 / num;
        array[2, 3] = c32 / num;
        array[3, 1] = c13 / num;
        array[3, 2] = c23 / num;
        array[3, 3] = c33 / num;
        return array;
    }

    /// <summary>
    /// Returns the 1-based product a·b, so operand order matters: entry [r, c] is row r of a times
    /// column c of b. The result is sized like a, and its row 0 and column 0 stay zero.
    /// </summary>
    public static float[,] MultiplyMatrices(float[,] a, float[,] b) {
        float[,] array = new float[a.GetLength(0), a.GetLength(1)];
        for (int row = 1; row <= 3; row++) {
            for (int column = 1; column <= 3; column++) {
                array[row, column] = a[row, 1] * b[1, column] + a[row, 2] * b[2, column] + a[row, 3] * b[3, column];
            }
        }
        return array;
    }

    /// <summary>
    /// Each listed tag, compared as an int, maps to a decoded display string; any other tag throws
    /// NotSupportedException.
    /// </summary>
    public static string GetTagDescription(ChunkTag tag) {
        switch ((int)tag) {
            case 1482250784: return Strings.GetString(1580214651);
            case 1650877472: return Strings.GetString(1580216062);
            case 1667789421: return Strings.GetString(1580215314);
            case 1668051567: return Strings.GetString(1580215355);
            case 1668051572: return Strings.GetString(1580215491);
            case 1668441193: return Strings.GetString(1580215531);
            case 1668641398: return Strings.GetString(1580215541);
            case 1684108385: return Strings.GetString(1580215429);
            case 1684628340: return Strings.GetString(1580215450);
            case 1685350765: return Strings.GetString(1580215467);
            case 1684371059: return Strings.GetString(1580215476);
            case 1835430962: return Strings.GetString(1580216159);
            case 1835430961: return Strings.GetString(1580216175);
            case 1832993312: return Strings.GetString(1580216188);
            case 1833058592: return Strings.GetString(1580216078);
            case 1835360627: return Strings.GetString(1580216088);
            case 1684370275: return Strings.GetString(1580215858);
            case 1835824483: return Strings.GetString(1580216102);
            case 1836082548: return Strings.GetString(1580216262);
            case 1852009522: return Strings.GetString(1580216292);
            case 1885434465: return Strings.GetString(1580216306);
            case 1886610801: return Strings.GetString(1580216212);
            case 1886611812: return Strings.GetString(1580216250);
            case 1919120178: return Strings.GetString(1580215900);
            case 1936077618: return Strings.GetString(1580215907);
            case 1935897198: return Strings.GetString(1580215813);
            case 1936287520: return Strings.GetString(1580215825);
            case 1952807028: return Strings.GetString(1580215869);
            case 1969632050: return Strings.GetString(1580216020);
            case 1969828150: return Strings.GetString(1580215950);
            case 1969828658: return Strings.GetString(1580215956);
            case 1969829428: return Strings.GetString(1580215970);
            case 1969827896: return Strings.GetString(1580214600);
            case 1986618743: return Strings.GetString(1580214615);
        }
        throw new NotSupportedException(Strings.GetString(1580214558));
    }

    /// <summary>
    /// Device classes are compared as unsigned values; unlisted classes throw
    /// NotSupportedException.
    /// </summary>
    public static string GetTagDescription(DeviceClass deviceClass) {
        switch ((uint)deviceClass) {
            case 1935896178u: return Strings.GetString(1580214591);
            case 1886549106u: return Strings.GetString(1580214747);
            case 1936744803u: return Strings.GetString(1580214657);
            case 1852662636u: return Strings.GetString(1580214703);
            case 1835955314u: return Strings.GetString(1580214734);
            case 1818848875u: return Strings.GetString(1580214757);
            case 1633842036u: return Strings.GetString(1580214773);
        }
        throw new NotSupportedException(Strings.GetString(1580214709));
    }
}
