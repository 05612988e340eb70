/// <summary>
/// Replaces a colour's alpha with the settings' opacity times 255, rounded to even. Opacity 0.5
/// gives 127.5, which rounds to 128.
/// </summary>
internal sealed class AlphaEffect : ColorFilterBase
{
    public override ColorValue6 ApplyAlpha(ColorValue6 ret)
    {
        var maxValue = 255.0;
        var alpha = (int)global::System.Math.Round(maxValue * GetSettings().GetOpacity());
        return new ColorValue6(alpha, ret);
    }

    protected override ColorFilterBase CreateInstance()
    {
        return new AlphaEffect();
    }
}
