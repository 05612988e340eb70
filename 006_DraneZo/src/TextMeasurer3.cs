/// <summary>
/// Radius is 250 when the profile's channel mode is non-zero, otherwise the GetSm snapshot of the
/// first channel; glyphs are looked up from the context source node.
/// </summary>
internal sealed class TextMeasurer3 : MorphologyProcessor
{
    protected override double ComputeRadius()
    {
        SpectrumChannel channel = Profile as SpectrumChannel;
        if (channel.GetMode() != 0)
        {
            return 250d;
        }
        return channel.GetChannels()[0].GetSm().GetSnapshot();
    }

    protected override GlyphInfo FindGlyph(char c)
    {
        return GlyphHelper.GetGlyph(Context.Source.GetNode(), c);
    }
}
