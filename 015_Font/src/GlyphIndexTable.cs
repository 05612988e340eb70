/*
 * An Entry with a list of 16-bit indices and a mapping; here the list starts empty and the mapping
 * null, and ToArray returns a copy of the list.
 */
using System.Collections.Generic;

internal sealed class GlyphIndexTable : Entry
{
  private GlyphIdMapping mapping;
  private List<ushort> indices = new List<ushort>();

  internal GlyphIndexTable(long position, int length)
    : base(position, length)
  {
  }

  public GlyphIdMapping GetMapping()
  {
    return this.mapping;
  }

  public int GetCount()
  {
    return this.indices.Count;
  }

  public ushort[] ToArray()
  {
    return this.indices.ToArray();
  }

  internal override string GetLabel()
  {
    return StringDecoder.GetString(1905189930);
  }
}
