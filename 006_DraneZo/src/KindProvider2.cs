/// <summary>
/// An AccumulatingSeries whose GetColor always reports ColorValue3.Rgb.
/// </summary>
internal sealed class KindProvider2 : AccumulatingSeries
{
    public override ColorValue3 GetColor()
    {
        return ColorValue3.Rgb;
    }
}
