/*
 * Gradient function that joins several sub-functions, each covering one consecutive subinterval of
 * the domain. Evaluate(components) asks each sub-function for its stop positions and colour
 * samples on its subinterval. It concatenates them into one position list and one flat sample
 * array, which GetValues and GetBasis then return. The result is cached after the first successful
 * call. The interval overload and Interpolate throw.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Function stitched together from several sub-functions.
/// </summary>
internal sealed class PiecewiseCurve : GradientSource
{
    private GradientSource[] functions;
    private float[] bounds;
    private float[] encode;
    private float[] values;
    private float[] basis;

    internal PiecewiseCurve(float[] domain, float[] range, GradientSource[] functions, float[] bounds, float[] encode) :
        base(domain, range)
    {
        this.functions = functions;
        this.bounds = bounds;
        this.encode = encode;
    }

    public override void Evaluate(int components, float[] interval)
    {
        throw new Exception(StringTable5.Lookup(-845033640));
    }

    public override void Evaluate(int components)
    {
        // Because of this cache, a later call with a different components count still returns the
        // earlier result.
        if (values != null && basis != null)
        {
            return;
        }

        if (functions.Length == 1)
        {
            functions[0].Evaluate(components);
            values = functions[0].GetValues();
            basis = functions[0].GetBasis();
            return;
        }

        // n functions need exactly n-1 inner bounds. For example, 3 functions with bounds [0.3,
        // 0.7] over the domain [0, 1] get the intervals [0, 0.3], [0.3, 0.7] and [0.7, 1].
        if (bounds == null || bounds.Length != functions.Length - 1)
        {
            throw new Exception(StringTable5.Lookup(-845035087));
        }

        List<float> positions = new List<float>();
        List<float> samples = new List<float>();
        for (int i = 0; i < functions.Length; i++)
        {
            // encode holds two numbers per function, so it needs at least 2n entries.
            float encodeStart = encode[i * 2];
            float encodeEnd = encode[i * 2 + 1];
            float upper = i == bounds.Length ? domain[1] : bounds[i];
            float lower = i == 0 ? domain[0] : bounds[i - 1];
            functions[i].Evaluate(components, new float[] { lower, upper });
            float[] stops = functions[i].GetValues();
            float[] colors = functions[i].GetBasis();
            int stop = 0;
            // Only the pairs (0,1) and (1,0) add data. (0,1) copies positions and samples in
            // order. (1,0) keeps the positions in order but adds the samples from the last stop to
            // the first, mirroring the colours within the segment. Any other pair contributes
            // nothing.
            if (encodeStart == 0f && encodeEnd == 1f)
            {
                for (; stop < stops.Length; stop++)
                {
                    positions.Add(stops[stop]);
                    for (int c = 0; c < components; c++)
                    {
                        samples.Add(colors[stop * components + c]);
                    }
                }
            }
            else if (encodeStart == 1f && encodeEnd == 0f)
            {
                for (; stop < stops.Length; stop++)
                {
                    positions.Add(stops[stop]);
                }

                for (int back = stop - 1; back > -1; back--)
                {
                    for (int c = 0; c < components; c++)
                    {
                        samples.Add(colors[back * components + c]);
                    }
                }
            }

            // When a segment ends at 1, the last position collected so far is rounded to the
            // nearest whole number; for example, 0.9999 becomes 1.
            if (upper == 1f && positions.Count > 0)
            {
                positions[positions.Count - 1] = (float)Math.Round((double)positions[positions.Count - 1]);
            }
        }

        values = positions.ToArray();
        basis = samples.ToArray();
    }

    public override float[] GetValues()
    {
        return this.values;
    }

    public override float Interpolate(float[] input)
    {
        throw new Exception(StringTable5.Lookup(-845033640));
    }

    public override float[] GetBasis()
    {
        return this.basis;
    }
}
