/*
 * A FontTable that registers a format 0 reader and a format 2 reader with its base. Both fill a
 * map from glyph ID to index through iwh, and the lookups and counts here read that map.
 */
using Aspose.Font.Glyphs;

internal sealed class GlyphIdMapping : FontTable
{
  internal GlyphIdMapping(long position, long length)
    : base(position, length, StringDecoder.GetString(1905190303))
  {
    this.RegisterReaders();
  }

  internal GlyphIdMapping(long position)
    : base(position, StringDecoder.GetString(1905190303))
  {
    this.RegisterReaders();
  }

  public int GetCount()
  {
    return this.count;
  }

  protected override string GetMappingName()
  {
    return StringDecoder.GetString(1905190303);
  }

  public bool ContainsGlyph(GlyphId glyphId)
  {
    return this.glyphMap.ContainsKey(glyphId);
  }

  public int GetCodeFor(GlyphId glyphId)
  {
    // Get cid from Charset cidMap.
    // Where uint is name SID, int - glyph index.
    return this.iwi(glyphId);
  }

  public int GetEntryCount()
  {
    return this.glyphMap.Keys.Count;
  }

  private void RegisterReaders()
  {
    this.iwk(new afg(this.ReadFormat0));
    this.iwm(new afi(this.ReadFormat2));
  }

  /// <summary>
  /// Format 0 has a 16-bit count, then one 16-bit ID per glyph, and the i-th ID maps to glyph index
  /// i.
  /// </summary>
  private void ReadFormat0(BinaryFontReader reader)
  {
    int glyphCount = reader.ReadUInt16();

    // Format0 data.
    for (int i = 0; i < glyphCount; i++)
    {
      ushort sidOrCid = reader.ReadUInt16();
      this.iwh(new GlyphUInt32Id(sidOrCid), i);
    }
  }

  private void ReadFormat2(BinaryFontReader reader)
  {
    // Format2 data.
    uint sidOrCid;
    uint sidOrCidCount;
    uint first;

    int rangeCount = reader.ReadUInt16();
    for (int i = 0; i < rangeCount; i++)
    {
      first = reader.ReadUInt16();
      sidOrCidCount = reader.ReadUInt16();
      uint fd = reader.ReadUInt16();

      // The upper bound is inclusive: first 5, field 7 and fd 10 map IDs 5, 6 and 7 to 10, 11 and
      // 12, and a field below first adds nothing.
      for (sidOrCid = first; sidOrCid < sidOrCidCount + 1; sidOrCid++)
      {
        this.iwh(new GlyphUInt32Id(sidOrCid), (int)(fd + sidOrCid - first));
      }
    }
  }
}
