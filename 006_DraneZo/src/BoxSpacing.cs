/// <summary>
/// Mutable holder of eight public integers: a spacing value and a padding value for each of four
/// sides.
/// </summary>
internal sealed class BoxSpacing
{
    public int SpacingTop;
    public int SpacingRight;
    public int SpacingBottom;
    public int SpacingLeft;
    public int PaddingTop;
    public int PaddingRight;
    public int PaddingBottom;
    public int PaddingLeft;
}
