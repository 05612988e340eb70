/*
 * Sampled function over 8-bit samples. Evaluate always throws. SetValues computes, once, evenly
 * spaced input points and the sample values scaled to 0..1, and GetValues and GetCoefficients then
 * return them.
 */
using System;

internal sealed class QuantizedCurve : NumericTable
{
    internal QuantizedCurve(float[] a, float[] b, byte[] c, int d, int[] e, int f, float[] g, float[] h) : base(a, b)
    {
        this.samples = c;
        this.bitsPerSample = d;
        this.size = e;
        this.functionKind = (FunctionKind)f;
        this.encode = g;
        this.decode = h;
    }

    public override float Evaluate(float[] a)
    {
        throw new Exception("An attempt to gete color using function type 4 thrown the exception!");
    }

    public override void SetValues(int a, float[] b)
    {
        // Runs only while either array is still null, so later calls keep the first results.
        bool flag = this.values != null && this.coefficients != null;
        if (!flag)
        {
            this.values = new float[this.size[0]];
            // The step is the domain width divided by size[0], and the first point is one step
            // past b[0]; for b = [0, 1] and size[0] = 4 the points are 0.25, 0.5, 0.75, 1.0.
            float num = (b[1] - b[0]) / (float)this.size[0];
            this.values[0] = b[0] + num;
            for (int i = 1; i < this.values.Length; i++)
            {
                this.values[i] = this.values[i - 1] + num;
            }
            // values is already filled when this throws, but coefficients stays null, so a later
            // call recomputes both.
            if (this.bitsPerSample != 8)
            {
                throw new Exception(this.bitsPerSample.ToString() + " is not supported.");
            }
            this.coefficients = this.ComputeCoefficients();
        }
    }

    public override void SetValue(int a)
    {
        this.SetValues(a, this.domain);
    }

    public override float[] GetValues()
    {
        return this.values;
    }

    public override float[] GetCoefficients()
    {
        return this.coefficients;
    }

    private float[] ComputeCoefficients()
    {
        int num = this.range.Length / 2;
        float[] array = new float[this.size[0] * num];
        // This is the largest sample value, 255 for 8 bits, so a sample of 51 becomes 0.2.
        float num2 = (float)Math.Pow(2.0, (double)this.bitsPerSample) - 1f;
        for (int i = 0; i < this.size[0]; i++)
        {
            for (int j = 0; j < num; j++)
            {
                array[i * num + j] = (float)this.samples[i * num + j] / num2;
            }
        }
        return array;
    }

    private byte[] samples;

    private int bitsPerSample;

    private float[] encode;

    private float[] decode;

    private int[] size;

    private float[] values;

    private float[] coefficients;

    private FunctionKind functionKind;
}
