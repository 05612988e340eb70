/*
 * Stores a color as red, green and blue fractions between 0 and 1 and returns them either as
 * stored or converted to linear light. The Subdivide methods build grids of three-entry rows by
 * stepping coordinates across columns and rows and calling AddSegment once per cell with the
 * fourth entry of that cell's sample.
 */
using System;
using System.Drawing;
abstract class ColorModel2 : IPathBuilder
{
    /// <summary>
    /// Stays empty until SetColor runs, in which case GetValues returns all zeros.
    /// </summary>
    float[] components = new float[0];
    public ColorModel2()
    { }
    public ColorModel2(
    Color color)
    {
        this.SetColor(color);
    }
    public virtual void SetColor(
    Color color)
    {
        // Each channel is divided by 255, e.g. R 255 gives 1.0 and R 128 gives about 0.502.
        this.components = new float[3];
        this.components[0] = ((float)color.R) / 255F;
        this.components[1] = ((float)color.G) / 255F;
        this.components[2] = ((float)color.B) / 255F;
    }
    public virtual bool IsSupported()
    {
        return (true);
    }
    public void AddSegment(float a, float b, float c, float[] d)
    {
    }
    /// <summary>
    /// sRGB transfer curve to linear light. Values at or below 0.04045 use the linear segment, for
    /// example 0.002 gives about 0.000155. Above that the 2.4 power curve applies, for example 0.5
    /// gives about 0.214.
    /// </summary>
    public static float ToLinear(float a)
    {
        if ((double)a <= 0.04045)
        {
            return (a / 12.92F);
        }

        return ((float)Math.Pow((a + 0.055F) / 1.055F, 2.4000000953674316));
    }
    /// <summary>
    /// Passing true converts each channel through ToLinear; the result is a fresh array either way,
    /// so callers may modify it.
    /// </summary>
    public virtual float[] GetValues(bool a)
    {
        float[] c = new float[3];
        if (this.components.Length == 3)
        {
            if (!a)
            {
                c[0] = this.components[0];
                c[1] = this.components[1];
                c[2] = this.components[2];
            }
            else
            {
                c[0] = ToLinear(this.components[0]);
                c[1] = ToLinear(this.components[1]);
                c[2] = ToLinear(this.components[2]);
            }
        }
        return (c);
    }
    /// <summary>
    /// Row r is sampled at y plus r times stepY, e.g. y 0, stepY 0.5 and three rows give y values
    /// 0, 0.5 and 1.0; samples needs at least rows entries, each with at least columns cells of
    /// four or more values.
    /// </summary>
    public virtual float[][][] Subdivide3D(
    float x,
    float y,
    float stepX,
    float stepY,
    int columns,
    int rows,
    float[][][] samples)
    {
        float[][][] result = new float[rows][][];
        for (int row = 0; row < rows; row++)
        {
            // Passing null makes each row allocate its own matrix, so rows never share storage.
            result[row] = this.Subdivide2D(x, y, stepX, columns, samples[row], null);
            y += stepY;
        }
        return (result);
    }
    public virtual float[][] Subdivide2D(
    float x,
    float y,
    float stepX,
    int count,
    float[][] samples,
    float[][] output)
    {
        // A caller-supplied output is filled in place and returned; it needs count rows.
        float[][] result = output;
        if (result == null)
        {
            result = MatrixFactory2.CreateMatrix(count, 3);
        }
        for (int i = 0; i < count; i++)
        {
            this.AddSegment(x, y, samples[i][3], result[i]);
            x += stepX;
        }
        return (result);
    }
}
