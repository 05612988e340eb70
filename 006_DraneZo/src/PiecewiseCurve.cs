/*
 * Builds, once, the combined range values and sample rows of several subfunctions, each set to its
 * own slice of the domain. SetValue fills ranges and samples, GetValues and GetCoefficients return
 * them, and the per-input methods throw. A single subfunction is used as it stands; otherwise the
 * slices come from bounds, and each subfunction's encode pair decides the order in which its
 * samples are taken.
 */
using System.Collections.Generic;

/// <summary>Combines subfunctions that each cover a part of the input domain.</summary>
internal sealed class PiecewiseCurve : NumericTable
{

    private NumericTable[] functions;

    private float[] bounds;

    private float[] encode;

    private float[] ranges;

    private float[] samples;

    internal PiecewiseCurve(float[] domain, float[] range, NumericTable[] functions, float[] bounds, float[] encode) : base(domain,range) {
        this.functions = functions;
        this.bounds = bounds;
        this.encode = encode;
    }

    public override void SetValues(int num, float[] @in) {
        throw new System.Exception(StringDecoder2.GetString(1580234195));
    }

    public override void SetValue(int num) {
        // Results are cached by the first call, so a later call with a different num returns
        // without recomputing anything.
        if (ranges != null && samples != null) {
            return;
        }
        if (functions.Length == 1) {
            functions[0].SetValue(num);
            ranges = functions[0].GetValues();
            samples = functions[0].GetCoefficients();
            return;
        }
        // n subfunctions need exactly n - 1 bounds, and encode must hold two entries per
        // subfunction.
        if (bounds == null || bounds.Length != functions.Length - 1) {
            throw new System.Exception(StringDecoder2.GetString(1580234296));
        }
        List<float> __range = new List<float>();
        List<float> newSamples = new List<float>();
        for (int i = 0; i < functions.Length; ++i) {
            float localRampOut = 0;
            // With domain [0, 1] and bounds {0.3, 0.7}, the three subfunctions get [0, 0.3], [0.3,
            // 0.7] and [0.7, 1]; the outer ends are taken from coux.
            float k = (i == functions.Length - 1 ? coux[1] : bounds[i]);
            float first = (i == 0 ? coux[0] : bounds[i - 1]);
            functions[i].SetValues(num, new float[] { first, k });
            float[] subRanges = functions[i].GetValues();
            float[] subSamples = functions[i].GetCoefficients();
            // An encode pair of (0, 1) keeps the sample rows in order, and (1, 0) appends them
            // last row first. With num 2 and three range values, that gives rows 2, 1, 0 of two
            // floats each; any other pair adds nothing for that subfunction.
            bool reverse = encode[i * 2] == 0 && encode[i * 2 + 1] == 1;
            bool inverse = encode[i * 2] == 1 && encode[i * 2 + 1] == 0;
            int j = 0;
            if (reverse) {
                for (; j < subRanges.Length; ++j) {
                    localRampOut = subRanges[j];
                    __range.Add(localRampOut);
                    for (int l = 0; l < num; ++l) {
                        newSamples.Add(subSamples[j * num + l]);
                    }
                }
            }
            else if (inverse) {
                for (; j < subRanges.Length; ++j) {
                    localRampOut = subRanges[j];
                    __range.Add(localRampOut);
                }
                int sampleNum = j - 1;
                for (; sampleNum > -1; --sampleNum) {
                    for (int l = 0; l < num; ++l) {
                        newSamples.Add(subSamples[sampleNum * num + l]);
                    }
                }
            }
            // When a slice ends at 1, the last collected range value is rounded, so 0.9999 becomes
            // 1.
            if (k == 1f && __range.Count > 0) {
                __range[__range.Count - 1] = (float)System.Math.Round(__range[__range.Count - 1]);
            }
        }
        ranges = __range.ToArray();
        samples = newSamples.ToArray();
    }

    public override float[] GetValues() {
        return (float[])ranges;
    }

    public override float Evaluate(float[] @in) {
        throw new System.Exception(StringDecoder2.GetString(1580234195));
    }

    public override float[] GetCoefficients() {
        return samples;
    }
}
