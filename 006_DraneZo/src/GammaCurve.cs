/*
 * Builds a 256-entry byte lookup table where entry i is round(255 * (gain * (i/255)^exponent +
 * offset)) clamped to 0..255.
 */
using System;
using System.Drawing.Imaging;

internal sealed class GammaCurve : IBytesProvider
{
    public float exponent;

    public byte[] table;

    public float gain;

    public float offset;

    public GammaCurve(float mex, float gamma, float co)
    {
        gain = mex;
        exponent = gamma;
        offset = co;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public byte[] __n4993b8d3ebab1202ace5dc2d()
    {
        // The table is rebuilt on every call, so edits to the public fields apply to the next
        // result.
        BuildTable();
        return table;
    }
    private void BuildTable()
    {
        table = new byte[256];
        for (var index = 0; index <= 255; index++)
        {
            // Gain 1, exponent 2 and offset 0 map index 128 to 255 * 0.252 = 64.25, stored as 64.
            var value = (int)System.Math.Round(255 * (gain * System.Math.Pow(index / (float)255, exponent) + offset));
            if (value > 255)
            {
                value = 255;
            }
            else if (value < 0)
            {
                value = 0;
            }

            table[index] = (byte)value;

        }
    }
}
