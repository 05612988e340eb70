using System;

/// <summary>
/// Represents the blend structure that uses each component in the HSL colour space.
/// </summary>
internal abstract class BlendModeMath : MatrixTransformBase
{
    /// <summary>
    /// The blend function.
    /// </summary>
    /// <param name="backdropColour">The backdrop colour.</param>
    /// <param name="sourceColour">The source colour.</param>
    /// <returns>The blend result.</returns>
    protected abstract Vector3 BlendFunc(Vector3 backdropColour, Vector3 sourceColour);

    /// <summary>
    /// Gets the luminescence component.
    /// </summary>
    /// <param name="value">The colour.</param>
    /// <returns>The luminescence value.</returns>
    protected float Luminosity(Vector3 value)
    {
        // The weights sum to 1, so a grey (v, v, v) has luminosity v; pure red (1, 0, 0) gives
        // 0.3.
        return value.X * 0.3f + value.Y * 0.59f + value.Z * 0.11f;
    }

    /// <summary>
    /// Gets the greatest component.
    /// </summary>
    /// <param name="value">The colour.</param>
    /// <returns>The component value.</returns>
    protected float MaxChannel(Vector3 value)
    {
        return Math.Max(value.X, Math.Max(value.Y, value.Z));
    }

    /// <summary>
    /// Gets the least component.
    /// </summary>
    /// <param name="value">The colour.</param>
    /// <returns>The component value.</returns>
    protected float MinChannel(Vector3 value)
    {
        return Math.Min(value.X, Math.Min(value.Y, value.Z));
    }

    /// <summary>
    /// Clips the colour into the valid range while keeping its luminescence.
    /// </summary>
    /// <param name="value">The colour.</param>
    /// <returns>The colour collapsed to the correct luminescence.</returns>
    protected Vector3 ClipColor(Vector3 value)
    {
        // Each step pulls the channels towards the luminosity just far enough to bring the
        // outlying channel back to the range edge, so the luminosity itself does not change.
        var greatest = MaxChannel(value);
        var least = MinChannel(value);
        if (least < 0)
        {
            // Collapse the colour towards the low end of the dynamic range.
            var black = new Vector3(Luminosity(value));
            var blackLevel = new Vector3(least);
            // Example: (-0.2, 0.5, 0.5) has luminosity 0.29, and its red becomes 0.29 + (-0.49 *
            // 0.29 / 0.49) = 0.
            value = black + (value - black) * black / (black - blackLevel);
        }

        // This check runs on the colour after the low-end step, and the luminosity is recomputed
        // from that colour.
        if (greatest > 1)
        {
            // Collapse the colour towards the large end of the dynamic range.
            var white = new Vector3(Luminosity(value));
            var whiteLevel = new Vector3(greatest);
            value = white + (value - white) * (Vector3.One() - white) / (whiteLevel - white);
        }

        return value;
    }

    /// <summary>
    /// Creates the saturation of the specified value.
    /// </summary>
    /// <param name="value">The colour.</param>
    /// <returns>The saturation value.</returns>
    protected float Saturation(Vector3 value)
    {
        // Saturation here is the channel range, so (0.2, 0.5, 0.9) gives 0.7.
        return MaxChannel(value) - MinChannel(value);
    }

    /// <summary>
    /// Creates a new colour with the specified luminescence.
    /// </summary>
    /// <param name="value">The colour.</param>
    /// <param name="luminescence">The luminescence component.</param>
    /// <returns>A new colour with the specified luminescence.</returns>
    protected Vector3 SetLuminosity(Vector3 value, float luminescence)
    {
        // Adding the same amount to every channel keeps their differences, and because the weights
        // sum to 1 it raises the luminosity by exactly that amount before clipping.
        float diff = luminescence - Luminosity(value);
        var colour = new Vector3(diff);
        return ClipColor(value + colour);
    }

    /// <summary>
    /// Creates a new colour based on the original colour by applying the specified saturation.
    /// </summary>
    /// <remarks>
    /// This sets the maximum for the colour to the saturation, and the minimum to zero. The middle is set to 
    /// a proportional value depending on the point for the middle saturation.
    /// </remarks>
    /// <param name="value">The colour.</param>
    /// <param name="saturation">The saturation.</param>
    /// <returns>The colour structure.</returns>
    protected Vector3 SetSaturation(Vector3 value, float saturation)
    {
        float red = value.X;
        float green = value.Y;
        float blue = value.Z;
        // Each channel is paired with a setter for its own local, so the code can write back to
        // the right channel after sorting by value.
        var entries = new System.Collections.Generic.List<Tuple<float, Action<float>>>();
        entries.Add(new Tuple<float, Action<float>>(red, (v) => red = v));
        entries.Add(new Tuple<float, Action<float>>(green, (v) => green = v));
        entries.Add(new Tuple<float, Action<float>>(blue, (v) => blue = v));
        // After the ascending sort, entries[0] is the minimum and entries[2] the maximum. Tied
        // channels get equal outputs, so their order does not matter.
        entries.Sort((a, b) => a.Item1.CompareTo(b.Item1));
        if (entries[2].Item1 > entries[0].Item1)
        {
            // The middle channel keeps its relative position. For (0.2, 0.5, 0.9) with saturation
            // 0.35, it becomes 0.3 / 0.7 * 0.35 = 0.15 and the maximum becomes 0.35.
            entries[1].Item2.Invoke(((entries[1].Item1 - entries[0].Item1) / (entries[2].Item1 - entries[0].Item1)) * saturation);
            entries[2].Item2.Invoke(saturation);
        }
        else
        {
            // All channels are equal, so there is no hue to keep and the result is black.
            entries[1].Item2.Invoke(0);
            entries[2].Item2.Invoke(0);
        }

        // The minimum always ends at 0, so the returned range equals the requested saturation.
        entries[0].Item2.Invoke(0);
        return new Vector3(red, green, blue);
    }

    /// <summary>
    /// The blender function.
    /// </summary>
    /// <param name="backdropRed">The backdrop red channel.</param>
    /// <param name="backdropGreen">The backdrop green channel.</param>
    /// <param name="backdropBlue">The backdrop blue channel.</param>
    /// <param name="backdropAlpha">The backdrop alpha.</param>
    /// <param name="sourceRed">The source red channel.</param>
    /// <param name="sourceGreen">The source green channel.</param>
    /// <param name="sourceBlue">The source blue channel.</param>
    /// <param name="sourceAlpha">The source alpha.</param>
    /// <param name="blR">The output red channel.</param>
    /// <param name="blG">The output green channel.</param>
    /// <param name="blB">The output blue channel.</param>
    /// <param name="alpha">The output alpha.</param>
    public override void Blender(
        float backdropRed,
        float backdropGreen,
        float backdropBlue,
        float backdropAlpha,
        float sourceRed,
        float sourceGreen,
        float sourceBlue,
        float sourceAlpha,
        out float blR,
        out float blG,
        out float blB,
        out float alpha)
    {
        // Union of the two coverages: backdrop 0.5 and source 0.5 give 0.75.
        alpha = backdropAlpha + sourceAlpha - backdropAlpha * sourceAlpha;

        // With a transparent backdrop the blend function is skipped and the source colour passes
        // through unchanged.
        if (backdropAlpha == 0)
        {
            blR = sourceRed * alpha;
            blG = sourceGreen * alpha;
            blB = sourceBlue * alpha;
            return;
        }

        var blend = this.BlendFunc(
            new Vector3(backdropRed, backdropGreen, backdropBlue),
            new Vector3(sourceRed, sourceGreen, sourceBlue));

        // The output channels are premultiplied by the composite alpha.
        blR = blend.X * alpha;
        blG = blend.Y * alpha;
        blB = blend.Z * alpha;
    }

    /// <summary>
    /// The blender function for colours with alpha.
    /// </summary>
    /// <param name="left">The backdrop colour.</param>
    /// <param name="right">The source colour.</param>
    /// <returns>The blend result.</returns>
    public override Vector4 Blender(Vector4 left, Vector4 right)
    {
        var colourA = left.W;
        var colourB = right.W;
        var alpha = colourA + colourB - (colourA * colourB);

        // This uses the same rule as the channel overload: blend only when the backdrop alpha is
        // non-zero, otherwise pass the source colour through.
        if (colourA != 0)
        {
            var rr = this.BlendFunc(new Vector3(left.X, left.Y, left.Z), new Vector3(right.X, right.Y, right.Z));
            return new Vector4(rr * alpha, alpha);
        }

        return new Vector4(new Vector3(right.X, right.Y, right.Z) * alpha, alpha);
    }

    /// <summary>
    /// Represents three colour components.
    /// </summary>
    protected struct RgbTriple
    {
        public float Component1;
        public float Component2;
        public float Component3;

        public RgbTriple(float component1, float component2, float component3)
        {
            Component1 = component1;
            Component2 = component2;
            Component3 = component3;
        }
    }
}
