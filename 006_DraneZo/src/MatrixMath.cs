using System;

/// <summary>
/// Jagged-array helpers. Each result is a new array and the inputs are never changed. Matrix sizes
/// are taken from row 0, so every row must be at least that long, and an empty outer array throws
/// IndexOutOfRangeException.
/// </summary>
internal static class MatrixMath {
    /* Methods */

    internal static float[][] Multiply(float[][] a, float[][] b) {
        int i, j, k;
        float[][] result;

        var m1Rows = a.Length;
        var m1Columns = a[0].Length;

        var m2Rows = b.Length;
        var m2Columns = b[0].Length;

        // The inner dimensions must match: (r×n)·(n×c) gives r×c, e.g. 2×3 times 3×4 yields 2×4.
        if (m1Columns != m2Rows)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579562421) + m1Columns.ToString() + StringDecoder2.GetString(1580338416) + m2Rows.ToString() + StringDecoder2.GetString(1580704052));

        result = new float[m1Rows][];

        for (var i2 = 0; i2 < result.Length; i2++)

            result[i2] = new float[m2Columns];

        // The sums rely on new arrays starting at zero. Each cell is the dot product of a row of a
        // and a column of b.
        for (i = 0; i < m1Rows; ++i)
            for (j = 0; j < m2Columns; ++j)
                for (k = 0; k < m1Columns; ++k)
                    result[i][j] += a[i][k] * b[k][j];

        return result;
    }

    internal static float[][] Multiply(float a, float[][] b) {
        int i, j;
        float[][] result;

        var m1Rows = b.Length;
        var m1Columns = b[0].Length;

        result = new float[m1Rows][];

        for (var i2 = 0; i2 < result.Length; i2++)

            result[i2] = new float[m1Columns];

        for (i = 0; i < m1Rows; ++i)
            for (j = 0; j < m1Columns; ++j)

                result[i][j] = b[i][j] * a;

        return result;
    }

    internal static float[] Multiply(float a, float[] b) {
        var cols1 = b.Length;

        var ret = new float[cols1];

        for (var i = 0; i < cols1; ++i)

            ret[i] = b[i] * a;

        return ret;
    }

    internal static float[] Multiply(float[][] a, float[] b) {
        int i, j;

        var m1Rows = a.Length;
        // Treats b as a column vector; a 2×3 matrix times a length-3 vector gives a length-2
        // vector.
        var m1Columns = a[0].Length;

        var m2Rows = b.Length;

        if (m1Columns != m2Rows)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580338409) + m1Columns.ToString() + StringDecoder2.GetString(1580338416) + m2Rows.ToString() + StringDecoder2.GetString(1580704052));

        var result = new float[m1Rows];

        for (i = 0; i < m1Rows; ++i)
            for (j = 0; j < m1Columns; ++j)

                result[i] += a[i][j] * b[j];

        return result;
    }

    /// <summary>
    /// Multiplies element by element, e.g. [1,2]∘[3,4] = [3,8].
    /// </summary>
    internal static float[] Hadamard(float[] a, float[] b) {
        var m1Columns = a.Length;

        var m2Rows = b.Length;

        if (m1Columns != m2Rows)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579562078) + m1Columns.ToString() + StringDecoder2.GetString(1580338416) + m2Rows.ToString() + StringDecoder2.GetString(1580704052));

        var result = new float[m1Columns];

        for (var i = 0; i < m1Columns; ++i)

            result[i] = a[i] * b[i];

        return result;
    }

    internal static float[][] Add(float[][] a, float[][] b) {
        int i, j;
        float[][] result;

        var m1Rows = a.Length;
        var m1Columns = a[0].Length;

        var m2Rows = b.Length;
        var m2Columns = b[0].Length;

        // Both dimensions must match exactly; no broadcasting is done.
        if (m1Rows != m2Rows || m1Columns != m2Columns)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579562087));

        result = new float[m1Rows][];

        for (var i2 = 0; i2 < result.Length; i2++)

            result[i2] = new float[m1Columns];

        for (i = 0; i < m1Rows; ++i)
            for (j = 0; j < m2Columns; ++j)

                result[i][j] = a[i][j] + b[i][j];

        return result;
    }

    internal static float[] Add(float[] a, float[] b) {
        var m1Columns = a.Length;

        var m2Rows = b.Length;

        if (m1Columns != m2Rows)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579562042));

        var result = new float[m1Columns];

        for (var i = 0; i < m1Columns; ++i)

            result[i] = a[i] + b[i];

        return result;
    }

    /// <summary>
    /// Takes the smaller value at each position, e.g. Min([1,5],[3,2]) = [1,2].
    /// </summary>
    internal static float[] Min(float[] a, float[] b) {
        var m1Columns = a.Length;

        var m2Rows = b.Length;

        if (m1Columns != m2Rows)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579562042));

        var result = new float[m1Columns];

        for (var i = 0; i < m1Columns; ++i)

            result[i] = Math.Min(a[i], b[i]);

        return result;
    }

    internal static float[] Max(float[] a, float[] b) {
        var m1Columns = a.Length;

        var m2Rows = b.Length;

        if (m1Columns != m2Rows)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579562042));

        var result = new float[m1Columns];

        for (var i = 0; i < m1Columns; ++i)

            result[i] = Math.Max(a[i], b[i]);

        return result;
    }

    internal static float[] Subtract(float[] a, float[] b) {
        var m1Columns = a.Length;

        var m2Rows = b.Length;

        if (m1Columns != m2Rows)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579562042));

        var result = new float[m1Columns];

        for (var i = 0; i < m1Columns; ++i)

            result[i] = a[i] - b[i];

        return result;
    }

    /// <summary>
    /// Adds the scalar to each element, e.g. 1 + [2,3] = [3,4].
    /// </summary>
    internal static float[] Add(float a, float[] b) {
        var cols1 = b.Length;

        var ret = new float[cols1];

        for (var i = 0; i < cols1; ++i)

            ret[i] = b[i] + a;

        return ret;
    }
}
