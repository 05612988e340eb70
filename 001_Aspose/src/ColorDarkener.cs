/// <summary>
/// Scales red, green and blue to 80 percent, truncating, and keeps alpha; a channel of 255 becomes
/// 204.
/// </summary>
internal sealed class ColorDarkener : ColorMapper
{
    public ColorDarkener()
    {
    }

    public override System.Drawing.Color MapColor(System.Drawing.Color color)
    {
        int num = (int)((double)(int)color.R * 0.8);
        int num2 = (int)((double)(int)color.G * 0.8);
        int num3 = (int)((double)(int)color.B * 0.8);
        return System.Drawing.Color.FromArgb((int)color.A, num, num2, num3);
    }
}
