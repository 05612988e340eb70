/*
 * A three-weight color model built on WeightedVector. The constructor stores red, green and blue
 * as the weights and passes the threshold to the base. GetColorSpace reads them back into an
 * RgbaColor2 with the threshold as the fourth value. The other overrides supply a constant step,
 * an 8-bit quantizer, a prefix and the Rgb mode.
 */
using System;

internal sealed class RgbModel :
    WeightedVector
{
    public RgbModel(float red,
               float green,
               float blue,
               float threshold)
        : base(
            threshold)
    {
        SetWeights(new
                 float[3] {
                        red,
                        green,
                        blue});
    }

    public override
        RgbaColor2
        GetColorSpace()
    {
        return new
            RgbaColor2(
                GetWeights()[0],
                GetWeights()[1],
                GetWeights()[2],
                GetThreshold());
    }

    protected override
        float
        GetStep(
            int index)
    {
        // The same step is returned for every component index.
        return
            0.39215687f;
    }

    protected override
        float
        QuantizeComponent(
            float value)
    {
        // Scales the value to 0–255, clamps it, rounds half to even and truncates to a byte before
        // widening back to float, so results are whole numbers from 0 to 255, not 0 to 1. For
        // example, 0.5 gives 127.5, which rounds to 128; 1.2 clamps to 255; -0.1 gives 0.
        return
            (byte)
            Math.Round(
                (double)
                Math
                    .Min(
                        255f,
                        Math
                            .Max(
                                0f,
                                value *
                                255f)));
    }

    protected override
        string
        GetPrefix(
        )
    {
        return
            StringDecoder2.GetString(
                1580382020);
    }

    protected override
        ColorSpace2
        ReadMode(
        )
    {
        return
            ColorSpace2
                .Rgb;
    }
}
