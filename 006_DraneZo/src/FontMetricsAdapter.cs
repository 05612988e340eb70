/// <summary>
/// Uses the first child's resolved value as the radius when the TextMeasurer7 profile has children,
/// and 250.0 otherwise. Glyph lookup goes to GlyphHelper.
/// </summary>
internal sealed class FontMetricsAdapter : MorphologyProcessor
{
	protected override double ComputeRadius()
	{
		TextMeasurer7 measurer = (object)Profile as TextMeasurer7;
		if (measurer.GetChildren() != null)
		{
			return measurer.GetChildren()[0].GetSm().Resolve();
		}
		return 250.0;
	}

	protected override GlyphInfo FindGlyph(char ch)
	{
		return GlyphHelper.eogj((object)Profile as TextMeasurer7, ch);
	}
}
