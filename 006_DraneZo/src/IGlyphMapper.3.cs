/*
 * Glyph count plus two MapGlyphs overloads with identical inputs, differing only in whether the
 * four results come back as floats or ints.
 */
#nullable disable
internal interface IGlyphMapper
{
  int GetGlyphCount();

  void MapGlyphs(
    int p0,
    int p1,
    int p2,
    int p3,
    int p4,
    int p5,
    int p6,
    int[] p7,
    out float p8,
    out float p9,
    out float p10,
    out float p11);

  void MapGlyphs(
    int p0,
    int p1,
    int p2,
    int p3,
    int p4,
    int p5,
    int p6,
    int[] p7,
    out int p8,
    out int p9,
    out int p10,
    out int p11);
}
