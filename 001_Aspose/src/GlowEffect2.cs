/// <summary>
/// Scales each RGB channel by 0.8 with round-to-nearest and keeps alpha, so 255 becomes 204.
/// </summary>
internal sealed class GlowEffect2 : ColorMapper
{
    public GlowEffect2()
    {
    }

    public override System.Drawing.Color MapColor(System.Drawing.Color color)
    {
        return System.Drawing.Color.FromArgb((int)color.A, (int)(color.R * 0.8 + 0.5), (int)(color.G * 0.8 + 0.5), (int)(color.B * 0.8 + 0.5));
    }
}
