/*
 * Mutable record of a font's id, name and family plus integer metrics: ascent, descent, line gap,
 * cap and x height, stems, flags, italic angle, weight, bounding extents and average width.
 */
#nullable disable
internal sealed class GlyphMetrics5
{
  public int Id;
  public string Name;
  public string FamilyName;
  public int Ascent;
  public int Descent;
  public int LineGap;
  public int CapHeight;
  public int XHeight;
  public int StemV;
  public int StemH;
  public int Flags;
  public int ItalicAngle;
  public int Weight;
  public int MinX;
  public int MinY;
  public int MaxX;
  public int MaxY;
  public int AverageWidth;
}
