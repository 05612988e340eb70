/*
 * Float font metrics for ascent, descent, line gap, cap and x heights, units per em and the
 * bounding box's left and top, plus a glyph count and metric objects.
 */
#nullable disable
internal interface ITextMetrics
{
  xpa GetFontMetrics();

  gkm.gln GetGlyphMetrics();

  float GetAscentValue();

  float GetDescentValue();

  float GetLineGap();

  float GetCapHeight();

  float GetXHeight();

  float GetUnitsPerEm();

  float GetBoundingBoxLeft();

  float GetBoundingBoxTop();

  int GetGlyphCount();
}
