/// <summary>
/// Scales a glyph horizontally or vertically by a factor and returns a scaled value.
/// </summary>
internal interface IScaleCalculator
{
	ScaledValue ScaleX(GlyphCode glyph, double factor);
	ScaledValue ScaleY(GlyphCode glyph, double factor);
}
