/// <summary>
/// Represents the help Template-Method Base class for any Blending Mode type. 
/// </summary>
/// <remarks>
/// It introduces the algorithm skeleton for calculation in 'Template-Skeleton Method' by 'Template Method' pattern''.
/// </remarks>
internal abstract class NonSeparableBlend : TransformBase
{
    /// <summary>
    /// Blend function. Is 'abstract primitive operation', which isn't defined in Template-Method Base class.
    /// Is overriden in all concrete derivatives. 
    /// </summary>
    /// <param name="cb"> It is the backdrop color. </param>
    /// <param name="cs"> It is the source color. </param>
    /// <returns>  Final color. </returns>
    protected abstract Rgb BlendColor(Rgb cb, Rgb cs);

    #region Helpful fumctions

    /// <summary>
    /// Luminosity of a color, the weighted sum of its red, green and blue components.
    /// </summary>
    /// <param name="a"> Color to measure. </param>
    /// <returns> Luminosity of the color. </returns>
    protected float Luminosity(Rgb a)
    {
        // The weights add up to 1, so a grey (x, x, x) has luminosity x, and adding the same
        // amount to every channel raises luminosity by exactly that amount.
        return 0.3f * a.fcpt + 0.59f * a.fcpu + 0.11f * a.fcpv;
    }

    /// <summary>
    /// Largest of the three color components.
    /// </summary>
    protected float MaxComponent(Rgb a)
    {
        return System.Math.Max(a.fcpt, System.Math.Max(a.fcpu, a.fcpv));
    }

    /// <summary>
    /// Smallest of the three color components.
    /// </summary>
    protected float MinComponent(Rgb a)
    {
        return System.Math.Min(a.fcpt, System.Math.Min(a.fcpu, a.fcpv));
    }

    /// <summary>
    /// Limitator method (clip color).
    /// Brings components that fall below 0 or above 1 back into range while keeping the color's luminosity.
    /// </summary>
    protected Rgb ClipToGamut(Rgb a)
    {
        Rgb luminosity;
        float cMax = MaxComponent(a);
        float cMin = MinComponent(a);
        // Pulls every channel toward the luminosity by L / (L - min), which keeps the luminosity
        // and puts the smallest channel at 0. Example: (-0.2, 0.5, 0.5) has L 0.29 and becomes
        // about (0, 0.41, 0.41).
        if (cMin < 0)
        {

            luminosity = new Rgb(Luminosity(a));
            Rgb subtest = new Rgb(cMin);
            a = luminosity + (a - luminosity) * luminosity / (luminosity - subtest);
        }

        // Distances from the luminosity are rescaled again, so the luminosity is kept while the
        // top of the range is restored.
        if (cMax > 1)
        {
            luminosity = new Rgb(Luminosity(a));
            Rgb subtest = new Rgb(cMax);
            a = luminosity + (a - luminosity) * (Rgb.fcpx() - luminosity) / (subtest - luminosity);
        }
        return a;
    }

    /// <summary>
    /// color saturation.
    /// </summary>
    protected float Saturation(Rgb a)
    {
        return MaxComponent(a) - MinComponent(a);
    }

    /// <summary>
    /// Sets the luminosity of a color.
    /// </summary>
    /// <param name="saturated"> color to corrected.</param>
    /// <param name="reference"> luminosity to set. </param>
    protected Rgb SetLuminosity(Rgb saturated, float reference)
    {
        // Shifting all channels by the same delta moves luminosity by exactly delta; the clip then
        // repairs any channel pushed out of range.
        float delta = reference - Luminosity(saturated);
        return ClipToGamut(saturated + new Rgb(delta));
    }

    /// <summary>
    /// Set saturation of color.
    /// </summary>
    protected Rgb SetSaturation(Rgb color, float saturation)
    {
        ChannelState z = new ChannelState();
        z.Red = color.fcpt;
        z.Green = color.fcpu;
        z.Blue = color.fcpv;
        // Each entry pairs a copy of a channel's value with the setter for that channel, so after
        // sorting the writes still reach the right channel.
        System.Collections.Generic.List<System.Tuple<float, System.Action<float>>> accessors = new System.Collections.Generic.List<System.Tuple<float, System.Action<float>>>();
        accessors.Add(new System.Tuple<float, System.Action<float>>(z.Red, new System.Action<float>(z.SetRed)));
        accessors.Add(new System.Tuple<float, System.Action<float>>(z.Green, new System.Action<float>(z.SetGreen)));
        accessors.Add(new System.Tuple<float, System.Action<float>>(z.Blue, new System.Action<float>(z.SetBlue)));
        // Ascending, so index 0 is the smallest channel and index 2 the largest; ties give the
        // same result in any order.
        accessors.Sort((e, f) => e.Item1.CompareTo(f.Item1));
        if (accessors[2].Item1 > accessors[0].Item1)
        {
            // The middle channel keeps its relative place between min and max. Example: (0.2, 0.5,
            // 0.8) with saturation 0.3 gives (0, 0.15, 0.3).
            accessors[1].Item2.Invoke((accessors[1].Item1 - accessors[0].Item1) / (accessors[2].Item1 - accessors[0].Item1) * saturation);
            accessors[2].Item2.Invoke(saturation);

        }
        else
        {
            // All channels are equal, so the colour is grey and every channel becomes 0.
            accessors[1].Item2.Invoke(0);
            accessors[2].Item2.Invoke(0);
        }

        accessors[0].Item2.Invoke(0);
        return new Rgb(z.Red, z.Green, z.Blue);
    }

    /// <summary>
    /// ColorValue structure defining a triple of colors (red, green , blue).
    /// </summary>
    protected struct Triplet
    {
        /// <summary>
        /// Red color.
        /// </summary>
        public float First;

        /// <summary>
        /// Green color.
        /// </summary>
        public float Second;

        /// <summary>
        /// Blue color.
        /// </summary>
        public float Third;

        public Triplet(float r, float g, float b)
        {
            First = r;
            Second = g;
            Third = b;
        }
    }

    /// <summary>
    /// Mutable holder of the red, green and blue components.
    /// </summary>
    private sealed class ChannelState
    {
        /// <summary>
        /// A class rather than a struct, so the delegates bound to its setters write into the same
        /// instance that is read afterwards.
        /// </summary>
        public float Red;
        public float Green;
        public float Blue;

        internal void SetRed(float value)
        {
            Red = value;
        }

        internal void SetGreen(float value)
        {
            Green = value;
        }

        internal void SetBlue(float value)
        {
            Blue = value;
        }
    }
    #endregion

    #region TransformBase overriden methods

    /// <summary>
    /// Blend colors with transperancy.
    /// </summary>
    public override void Transform(float rb, float gb, float bb, float ab, float rs, float gs, float bs, float @as, out float ro, out float go, out float bo, out float ao)
    {
        // Union of the two coverages: 0.5 and 0.5 give 0.75, and it is 1 whenever either alpha is
        // 1.
        ao = ab + @as - ab * @as;

        // With no backdrop coverage there is nothing to blend with, so the source colour is passed
        // through unblended.
        if (ab == 0)
        {
            ro = rs * ao;
            go = gs * ao;
            bo = bs * ao;
        }
        else
        {
            Rgb res = BlendColor(new Rgb(rb, gb, bb), new Rgb(rs, gs, bs));
            ro = res.fcpt * ao;
            go = res.fcpu * ao;
            bo = res.fcpv * ao;
        }
    }
    #endregion

    /// <summary>
    /// Overrides <see cref="TransformBase.Transform(AlphaColor, AlphaColor)"/>
    /// </summary>
    public override AlphaColor Transform(AlphaColor backdrop, AlphaColor source)
    {
        float ab = backdrop.fyvo;
        float @as = source.fyvo;
        float ao = ab + @as - ab * @as;
        // Same rules as the overload above; both must change together.
        if (ab == 0)
        {
            return new AlphaColor(new Rgb(source.fyvl, source.fyvm, source.fyvn) * ao, ao);
        }

        return new AlphaColor(BlendColor(
            new Rgb(backdrop.fyvl, backdrop.fyvm, backdrop.fyvn),
            new Rgb(source.fyvl, source.fyvm, source.fyvn)) * ao, ao);
    }
}
