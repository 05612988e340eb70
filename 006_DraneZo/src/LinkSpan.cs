internal sealed class LinkSpan : ColorFilterBase
{
    /// <summary>
    /// Scales only the lightness by the settings factor. Alpha is copied through unchanged.
    /// </summary>
    public override ColorValue6 Apply(ColorValue6 color)
    {
        TransformState state = new TransformState(color);
        state.SetLightness(state.GetLightness() * GetSettings().GetFactor());
        return new ColorValue6(color.GetAlpha(), state.ToColor());
    }

    protected override ColorFilterBase CreateCopy()
    {
        return new LinkSpan();
    }
}
