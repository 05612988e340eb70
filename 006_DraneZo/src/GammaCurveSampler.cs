/*
 * Turns an exponential interpolation between two component arrays into a fixed table of 64
 * samples. SetValue or SetValues must run before GetValues and GetCoefficients return anything but
 * null, and Evaluate always throws.
 */
using System;

internal sealed class GammaCurveSampler : NumericTable
{
    private const int SampleCount = 64;

    private float exponent;
    private float[] startValues;
    private float[] endValues;
    private float[] samples;
    private float[] sampledValues;

    internal GammaCurveSampler(float[] domain, float[] range, float exponent, float[] startValues, float[] endValues)
        : base(domain, range)
    {
        this.exponent = exponent;
        this.startValues = startValues;
        this.endValues = endValues;
    }

    public override float Evaluate(float[] input)
    {
        throw new Exception(StringDecoder2.GetString(1580234195));
    }

    public override void SetValues(int index, float[] domain)
    {
        // The table is built once, and later calls return early even with a different domain; the
        // index argument is not used.
        if (samples != null && sampledValues != null)
        {
            return;
        }

        samples = new float[SampleCount];
        float step = (domain[1] - domain[0]) / (float)SampleCount;
        // Samples start one step above domain[0], so for domain [0, 1] they run 1/64, 2/64 … 1 and
        // domain[0] itself is never sampled.
        samples[0] = domain[0] + step;
        for (int i = 1; i < samples.Length; i++)
        {
            samples[i] = samples[i - 1] + step;
        }

        int components = startValues.Length;
        sampledValues = new float[SampleCount * components];
        for (int sample = 0; sample < SampleCount; sample++)
        {
            for (int component = 0; component < components; component++)
            {
                // Values are stored sample-major: with 3 components, sample 2 sits at indexes 6, 7
                // and 8; start 0, end 1 and exponent 2 give 0.25 at x = 0.5.
                sampledValues[sample * components + component] = startValues[component]
                    + (float)Math.Pow((double)samples[sample], (double)exponent) * (endValues[component] - startValues[component]);
            }
        }
    }

    public override void SetValue(int index)
    {
        SetValues(index, this.coux);
    }

    public override float[] GetValues()
    {
        return samples;
    }

    public override float[] GetCoefficients()
    {
        return sampledValues;
    }
}
