/// <summary>
/// Adds the timestamp's value to a color's HSL saturation while keeping its alpha. Create returns a
/// new instance.
/// </summary>
sealed class TimestampAdjuster : TimedState
{
    public override ColorValue9 Chain(ColorValue9 familyValue)
    {
        HslColor2 settings = new HslColor2(familyValue);

        settings.SetSaturation(settings.GetSaturation() + GetTimestamp().GetValue());

        return new ColorValue9(familyValue.GetAlpha(), settings.ToRgb());
    }

    protected override TimedState Create() { return new TimestampAdjuster(); }
}
