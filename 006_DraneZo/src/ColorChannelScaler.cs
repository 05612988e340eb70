internal sealed partial class ColorChannelScaler : TimedState
{
    /// <summary>
    /// The scale factor is kept as the timestamp and read back in ScaleChannel.
    /// </summary>
    public ColorChannelScaler(ScaledCoordinate maxValue)
    {
        this.SetTimestamp(maxValue);
    }

    /// <summary>
    /// Alpha passes through unchanged; only red, green and blue are scaled.
    /// </summary>
    public override ColorValue9 Chain(ColorValue9 original)
    {
        int r = this.ScaleChannel(original.GetRed());
        int g = this.ScaleChannel(original.GetGreen());
        int b = this.ScaleChannel(original.GetBlue());

        return new ColorValue9(original.GetAlpha(), r, g, b);
    }

    /// <summary>
    /// Scaling happens in linear light and the result is clamped to [0, 1]. For example, a factor
    /// of 2 on linear 0.6 gives 1.2, which clamps to 1.
    /// </summary>
    private int ScaleChannel(int c)
    {
        double pc = SrgbConverter.SrgbToLinear(c);
        pc = pc * this.GetTimestamp().GetValue();
        if (pc < 0)
        {
            pc = 0;
        }

        if (pc > 1)
        {
            pc = 1;
        }

        return SrgbConverter.LinearToSrgb(pc);
    }

    protected override TimedState Create()
    {
        return new ColorChannelScaler();
    }
}
