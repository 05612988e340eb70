/// <summary>
/// Frame that reports its frame height and width through IDimensions and, after the base clamping,
/// may reset a numeric setting's precision.
/// </summary>
internal sealed class FrameCounter : FrameBase, IDimensions
{
    private int count;

    public int GetHeight()
    {
        return GetFrameHeight();
    }

    public int GetWidth()
    {
        return GetFrameWidth();
    }

    public override void ClampNegative(ChangeInfo change)
    {
        base.ClampNegative(change);
        // Precision 9 is left alone; any other precision becomes 0 when the setting's maximum is
        // below zero.
        if (Options.NumericSetting.GetPrecision() != 9)
        {
            if (((INumericSetting)Options.NumericSetting).GetMaximum() < 0)
            {
                Options.NumericSetting.SetPrecision(0);
            }
        }
    }
}
