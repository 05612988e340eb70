/// <summary>
/// Replaces every color with white or black, chosen once by the constructor flag, while keeping the
/// input's alpha. For example, half-transparent red becomes half-transparent white when the flag is
/// true.
/// </summary>
internal sealed class MonochromeColorMapper : ColorMapper
{
    private bool useWhite;
    public MonochromeColorMapper(bool flag)
    {
        this.useWhite = flag;
    }
    public override System.Drawing.Color MapColor(System.Drawing.Color color)
    {
        if (this.useWhite)
        {
            return System.Drawing.Color.FromArgb((int)color.A, System.Drawing.Color.White);
        }
        return System.Drawing.Color.FromArgb((int)color.A, System.Drawing.Color.Black);
    }
}
