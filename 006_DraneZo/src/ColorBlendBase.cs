/*
 * Base for blend modes in which a subclass combines a backdrop RGB color with a source RGB color
 * in BlendColors. Both Transform overloads give the result the union alpha ab + as - ab*as and
 * scale the blended color by it. When the backdrop alpha is zero, they skip the blend and pass the
 * source color through. The protected helpers measure and adjust luminance and saturation, and
 * pull out-of-range channels back into 0 to 1, for subclasses to combine.
 */
using System;
using System.Numerics;

internal abstract class ColorBlendBase
        : TransformBase
{
    protected struct ColorTriple
    {
        public float First;

        public float Second;

        public float Third;

        public ColorTriple(
                float first,
                float second,
                float third)
        {
            this.First =
                    first;
            this.Second = second;
            this.Third = third;
        }
    };

    protected abstract Vector3 BlendColors(
            Vector3 cb,
            Vector3 cs);

    /// <summary>
    /// The weights sum to 1, so a grey (v,v,v) has luminance v. Pure red (1,0,0) gives 0.3.
    /// </summary>
    protected float GetLuminance(Vector3 color)
    {
        return 0.3f * color.X + 0.59f * color.Y
                + 0.11f * color.Z;
    }

    protected float GetMaxChannel(Vector3 color)
    {
        return Math.Max(
                color.X,
                Math.Max(color.Y, color.Z));
    }

    protected float GetMinChannel(Vector3 color)
    {
        return Math.Min(
                color.X,
                Math.Min(color.Y, color.Z));
    }

    /// <summary>
    /// Moves channels toward the color's luminance until they fit in 0 to 1, keeping that
    /// luminance. Both cMin and cMax are read from the input color. For (1.2,0.5,0.5) the luminance
    /// is 0.71. Because the maximum 1.2 exceeds 1, each channel maps to 0.71 + (c-0.71)*0.29/0.49,
    /// giving (1.0,0.586,0.586).
    /// </summary>
    protected Vector3 ClipColor(Vector3 color)
    {
        Vector3 l;
        float cMax = GetMaxChannel(color);
        float cMin = GetMinChannel(color);
        if (cMin < 0.0f)
        {
            l = new Vector3(GetLuminance(color));
            Vector3 q = new Vector3(cMin);
            color = l + (color - l)
                    * l / (l - q);
        }
        if (cMax > 1.0f)
        {
            Vector3 an = new Vector3(GetLuminance(color));
            Vector3 q = new Vector3(cMax);
            color = an + (color - an)
                    * (Vector3.One - an) / (q - an);
        }
        return color;
    }

    protected float GetSaturation(Vector3 color)
    {
        return GetMaxChannel(color) - GetMinChannel(color);
    }

    /// <summary>
    /// Shifts all three channels by the same amount so the luminance becomes l, then clips. For
    /// grey (0.2,0.2,0.2) and l = 0.5, net is 0.3 and the result is (0.5,0.5,0.5).
    /// </summary>
    protected Vector3 SetLuminance(Vector3 color, float l)
    {
        float net = l - GetLuminance(color);
        return ClipColor(color + new Vector3(net));
    }

    /// <summary>
    /// Keeps the channel order but sets the largest channel to s and the smallest to 0, and
    /// rescales the middle one proportionally between them. For (0.2,0.6,0.4) with s = 0.5, the
    /// middle 0.4 becomes (0.4-0.2)/(0.6-0.2)*0.5 = 0.25, giving (0,0.5,0.25).
    /// </summary>
    protected Vector3 SetSaturation(Vector3 color, float s)
    {
        float[] colorArray = {
                color.X,
                color.Y,
                color.Z
        };
        // Each tuple pairs a channel's original value with a closure that writes back into that
        // channel's slot. After sorting by value, the writes still reach the right channel.
        Tuple<float, Action<float>>[] pairs = {
                new Tuple<float, Action<float>>(
                        colorArray[0],
                        value => colorArray[0] = value),
                new Tuple<float, Action<float>>(
                        colorArray[1],
                        value => colorArray[1] = value),
                new Tuple<float, Action<float>>(
                        colorArray[2],
                        value => colorArray[2] = value)
        };
        Array.Sort(pairs, (left, right) => left.Item1.CompareTo(right.Item1));
        // When all channels are equal there is no spread to scale, so every channel becomes 0.
        if (pairs[2].Item1 > pairs[0].Item1)
        {
            pairs[1].Item2(((pairs[1].Item1 - pairs[0].Item1)
                    / (pairs[2].Item1 - pairs[0].Item1)) * s);
            pairs[2].Item2(s);
        }
        else
        {
            pairs[1].Item2(0.0f);
            pairs[2].Item2(0.0f);
        }
        // The minimum is written last. Its closure targets its own slot, so the earlier writes are
        // unaffected.
        pairs[0].Item2(0.0f);
        return new Vector3(colorArray[0], colorArray[1], colorArray[2]);
    }

    public override void Transform(
            float cbr,
            float cbg,
            float cbb,
            float cba,
            float csr,
            float csg,
            float csb,
            float csa,
            out float cor,
            out float cog,
            out float cob,
            out float coa)
    {

        // Union alpha. With cba = 0.5 and csa = 0.5, coa = 0.75.
        coa = cba + csa - cba * csa;
        // With no backdrop coverage, coa equals csa, and the source color is returned scaled by
        // it.
        if (cba == 0.0f)
        {
            cor = csr * coa;
            cog = csg * coa;
            cob = csb * coa;
            return;
        }
        Vector3 blend =
                BlendColors(
                        new Vector3(cbr, cbg, cbb),
                        new Vector3(csr, csg, csb));
        cor = blend.X * coa;
        cog = blend.Y * coa;
        cob = blend.Z * coa;
    }

    /// <summary>
    /// Same rule as the scalar overload, with W carrying alpha and XYZ the color.
    /// </summary>
    public override Vector4 Transform(
            Vector4 Cb,
            Vector4 Cs)
    {
        float backdropAlpha = Cb.W;
        float sourceAlpha = Cs.W;
        float outAlpha = backdropAlpha
                + sourceAlpha
                - backdropAlpha * sourceAlpha;
        if (backdropAlpha != 0)
        {
            return new Vector4(
                    this.BlendColors(
                            new Vector3(Cb.X, Cb.Y, Cb.Z),
                            new Vector3(Cs.X, Cs.Y, Cs.Z))
                            * outAlpha,
                    outAlpha);
        }
        else
        {
            return new Vector4(
                    new Vector3(Cs.X, Cs.Y, Cs.Z) * outAlpha,
                    outAlpha);
        }
    }
}
