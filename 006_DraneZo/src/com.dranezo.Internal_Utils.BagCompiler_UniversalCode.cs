/*
 * Fills a 256-entry table from evenly spaced samples over 0 to 255, so that AdjustScale maps an
 * input in 0 to 1 to the nearer neighbouring sample.
 */
using System;

internal sealed class GradientLookupTable : IScaleAdjuster
{
    private float[] table = new float[256];

    internal GradientLookupTable(float[] tget)
    {
        // With two samples [a, b], the step is 255, so slots 0 to 127 get a and slots 128 to 255
        // get b.
        float stepGet = 255f / (tget.Length - 1);
        for (int i = 1; i < tget.Length; i++)
        {
            float start = (i - 1) * stepGet;
            float index = 0;

            while (index <= stepGet)
            {
                if (index < (stepGet / 2))
                {
                    table[(int)(start + index)] = tget[i - 1];
                }
                else
                {
                    table[(int)(start + index)] = tget[i];
                }
                index++;
            }
        }
        table[255] = tget[tget.Length - 1];
    }

    public float AdjustScale(float x)
    {
        return table[(int)Math.Round(x * 255f)];
    }
}
