/// <summary>
/// Writes a leading 0 byte, then either the table's raw data bytes when its format is 0, or one
/// Lookup result for each of the owning font's NumGlyphs glyphs.
/// </summary>
internal sealed class GlyphIdWriter : FontObject
{
  private RangeLookupTable table;
  private BinaryStreamWriter writer;

  public GlyphIdWriter(RangeLookupTable table, BinaryStreamWriter writer)
  {
    this.table = table;
    this.writer = writer;
  }

  public void Emit()
  {
    writer.WriteOctet(0);
    int format = table.GetFormat();
    if (format == 0)
    {
      for (var i = 0; i < table.GetData().Length; i++)
      {
        writer.WriteOctet(table.GetData()[i]);
      }
    }
    else
    {
      int glyphCount = table.GetOwner().GetCffFont().NumGlyphs;

      for (int glyph = 0; glyph < glyphCount; glyph++)
      {
        writer.WriteOctet(table.Lookup(glyph));
      }
    }
  }
}
