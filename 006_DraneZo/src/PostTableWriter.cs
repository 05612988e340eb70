/*
 * Fills an OpenType font from the source font. The source is saved to memory and attached as glyph
 * data, and both metrics arrays are cleared. For fonts that are not symbolic and have nonzero
 * Depth, a character map and a glyph-name table are then built from the source encoding.
 * ApplyHints runs the base step and then writes the layout header.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class PostTableWriter : GlyphTableBuilder
{
  protected override void ApplyGlyphs(OpenTypeFont font)
  {
    MemoryStream memoryStream = new MemoryStream();
    // MemoryStream.ToArray still works after the stream is disposed, so the bytes can be read once
    // saving is done.
    using (memoryStream)
      SourceFont.Save((Stream) memoryStream);
    byte[] data = memoryStream.ToArray();
    StreamedXmpPacket packet = new StreamedXmpPacket(font.GetTables(), font);
    packet.SetPacket(new ByteArrayStream2(data));
    font.GetTables().SetGlyphData(packet);
    font.SetKerning(FontFormat2.Cff);
    font.GetTables().SetHorizontalMetrics((float[]) null);
    font.GetTables().SetVerticalMetrics((float[]) null);
    if (SourceFont.IsSymbolic() || SourceFont.Depth() == 0)
      return;
    // Maps code 0xFFFF to glyph 0 before the encoding's own codes are added.
    font.GetTables().GetCharacterMap().AddMapping(ushort.MaxValue, 0U);
    ProbabilityTables codeTable = SourceFont.GetEncoding().GetCodeTable();
    SparseTable psOperatorDictionary = SourceFont.GetEncoding().GetNameTable();
    // Maps names to glyph ids, starting with the empty label at 0. When two codes lead to the same
    // name, the first glyph id is kept, and codes whose glyph id is 0 are skipped.
    Dictionary<string, uint> table = new Dictionary<string, uint>();
    table.Add(LabelValue2.GetEmptyInstance().GetText(), 0U);
    for (uint index = 0; (long) index < (long) codeTable.lowBytes.Length; ++index)
    {
      uint glyphId = codeTable.lowBytes[(int) index];
      if (glyphId != 0U)
      {
        font.GetTables().GetCharacterMap().AddMapping(index, glyphId);
        if ((long) glyphId < (long) psOperatorDictionary.GetValues().Length)
        {
          string str = NameEncoder.GetGlyphName(psOperatorDictionary.GetValues()[(int) glyphId]);
          if (!table.ContainsKey(str))
            table.Add(str, glyphId);
        }
      }
    }
    StoreGlyphMap(font, table);
  }

  protected override void ApplyHints(OpenTypeFont font)
  {
    base.ApplyHints(font);
    this.WriteTableHeader(font);
  }

  protected void WriteTableHeader(OpenTypeFont font)
  {
    font.GetTables().GetLayoutRecord().SetFlags((ushort) this.SourceFont.Depth());
    font.GetTables().GetLayoutRecord().SetHeader(new PackedRatio((ushort) 0, (ushort) 20480));
  }
}
