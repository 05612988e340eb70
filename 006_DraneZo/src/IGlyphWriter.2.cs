/// <summary>
/// Writes a glyph, given as a uint or as a GlyphCode, into an OutputBuffer; further overloads add
/// write options and item info, and WriteAll takes both.
/// </summary>
internal interface IGlyphWriter
{
  void Write(OutputBuffer p0, uint p1);

  void Write(OutputBuffer p0, uint p1, WriteOptions p2);

  void Write(OutputBuffer p0, GlyphCode p1);

  void Write(OutputBuffer p0, GlyphCode p1, WriteOptions p2);

  void Write(OutputBuffer p0, GlyphCode p1, IItemInfo p2, WriteOptions p3);

  void WriteAll(OutputBuffer p0, GlyphCode p1, IItemInfo p2, WriteOptions p3);
}
