/*
 * Resamples any number of samples into 256 evenly spaced table entries by linear interpolation. It
 * then maps a value from 0 to 1 to the entry at round(value*255).
 */
using System;

internal sealed class Transfer : IScaleConverter2 {
    private float[] table = new float[256];

    internal Transfer(float[] samples)
    {
        int count = samples.Length;
        for(int i = 0; i < 256; i++)
        {
            float position = i * (count - 1) / 255f;
            int lower = (int)Math.Floor((double)position);
            // Clamps upper to the last sample; with three samples, i = 255 gives position 2, so
            // lower and upper are both 2.
            int upper = lower + 1 > count - 1 ? count - 1 : lower + 1;
            table[i] = samples[lower] + (position - lower) * (samples[upper] - samples[lower]);
        }
    }

    public float Convert(float value)
    {
        float result = table[(int)Math.Round(value * 255f)];
        return result;
    }
}
