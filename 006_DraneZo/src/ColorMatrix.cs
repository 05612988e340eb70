/*
 * Builds 4-by-5 float matrices for colour transforms, each tagged with an integer mode that
 * records which factory produced it. FromRows copies rows supplied by the caller after checking
 * their shape. Grayscale and HueRotation compute the first three rows from a parameter and set the
 * entry at row 3, column 3 to 1. Identity hands out a shared static array. Results are read back
 * through Matrix() and Mode().
 */
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Color transformation matrix.
/// </summary>
internal sealed class ColorMatrix
{
    private float[,] matrix;

    private Bitmap image;

    /// <summary>
    /// Mode codes set by the factories: 0 for FromRows, 1 for Grayscale, 2 for HueRotation, 3 for
    /// Identity.
    /// </summary>
    private int mode;

    private static float[,] identityMatrix;

    /// <summary>
    /// Construct the color transformation matrix.
    /// </summary>
    /// <param name="rows">An 2D description array.</param>
    /// <returns>The color transformation matrix.</returns>
    public static ColorMatrix FromRows(float[][] rows)
    {
        // Any shape other than four rows of five values, including null, yields a matrix whose
        // Matrix() is null and whose mode is 0, which is the same mode as a valid result.
        if (rows == null || rows.Length != 4)
            return new ColorMatrix();
        float[,] values = new float[4, 5];
        for (int row = 0; row < 4; row++)
        {
            float[] source = rows[row];
            if (source == null || source.Length != 5)
                return new ColorMatrix();
            for (int column = 0; column < 5; column++)
                values[row, column] = source[column];
        }

        var result = new ColorMatrix();
        result.mode = 0;
        result.matrix = values;
        return result;
    }

    /// <summary>
    /// Gets the image.
    /// </summary>
    public Bitmap Image()
    {
        ColorMatrix 
            colorMatrix = this;
        Bitmap 
            value = colorMatrix.image;
        return value;
    }

    public static ColorMatrix Identity()
    {
        var result = new ColorMatrix();
        result.mode = 3;
        // The static array is assigned by reference, so every Identity() result shares it and a
        // change made through one is seen by all.
        result.matrix = identityMatrix;
        return result;
    }

    /// <summary>
    /// Gets the effect mode.
    /// </summary>
    public int Mode()
    {
        ColorMatrix 
            colorMatrix = this;
        int 
            value = colorMatrix.mode;
        return value;
    }

    /// <summary>
    /// Gets the transformation values.
    /// </summary>
    public float[,] Matrix()
    {
        ColorMatrix 
            colorMatrix = this;
        float[,] 
            value = colorMatrix.matrix;
        return value;
    }

    /// <summary>
    /// Adjusts the saturation amount of the specified color matrix.
    /// </summary>
    /// <param name="saturation">The saturation amount of the specified color matrix.</param>
    /// <returns>The color transformation matrix.</returns>
    public static ColorMatrix Grayscale(float saturation)
    {
        var result = new ColorMatrix();
        result.mode = 1;
        ColorMatrix target = result;
        float[,] values = new float[4, 5];
        // At saturation 1 the diagonal becomes 1 and the other entries become 0. At saturation 0
        // each of the first three rows becomes 0.213, 0.715, 0.072. Column 4 stays 0 in every row.
        values[0, 0] = 0.213f + 0.787f * saturation;
        values[0, 1] = 0.715f - 0.715f * saturation;
        values[0, 2] = 0.072f - 0.072f * saturation;
        values[1, 0] = 0.213f - 0.213f * saturation;
        values[1, 1] = 0.715f + 0.285f * saturation;
        values[1, 2] = 0.072f - 0.072f * saturation;
        values[2, 0] = 0.213f - 0.213f * saturation;
        values[2, 1] = 0.715f - 0.715f * saturation;
        values[2, 2] = 0.072f + 0.928f * saturation;
        values[3, 3] = 1.0f;
        target.matrix = values;
        return result;
    }

    public void ApplyTo(Bitmap bitmap)
    {
    }

    /// <summary>
    /// Return the hue-adjusted color matrix.
    /// </summary>
    /// <param name="angle">The amount of hue adjustment.</param>
    public static ColorMatrix HueRotation(float angle)
    {
        float[,] values;

        var result = new ColorMatrix();
        result.mode = 2;
        // The angle goes straight to Math.Cos and Math.Sin, so it is in radians. At angle 0, cos
        // is 1 and sin is 0, which makes m00, m11 and m22 equal to 1 and every other entry 0.
        var cos = (float)System.Math.Cos(angle);
        var sin = (float)System.Math.Sin(angle);

        float m00 = 0.213f + cos * 0.787f - sin * 0.213f;
        float m10 = 0.213f - cos * 0.213f + sin * 0.143f;
        float m20 = 0.213f - cos * 0.213f - sin * 0.787f;
        float m01 = 0.715f - cos * 0.715f - sin * 0.715f;
        float m11 = 0.715f + cos * 0.285f + sin * 0.14f;
        float m21 = 0.715f - cos * 0.715f + sin * 0.715f;
        float m02 = 0.072f - cos * 0.072f + sin * 0.928f;
        float m12 = 0.072f - cos * 0.072f - sin * 0.283f;
        float m22 = 0.072f + cos * 0.928f + sin * 0.072f;

        ColorMatrix target = result;
        values = new float[4, 5];
        values[0, 0] = m00;
        values[0, 1] = m01;
        values[0, 2] = m02;
        values[1, 0] = m10;
        values[1, 1] = m11;
        values[1, 2] = m12;
        values[2, 0] = m20;
        values[2, 1] = m21;
        values[2, 2] = m22;
        values[3, 3] = 1.0f;
        target.matrix = values;
        return result;
    }
}
