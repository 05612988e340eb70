/// <summary>
/// Serializes one FontFace as a binary record: a header, the style id, fixed flag bits, a name with
/// a byte-length prefix, then a glyph table. The glyph table's offset and length fields are first
/// written as zero placeholders and patched once the glyph sections have been emitted. The stream
/// position moves back and forth while the glyph table is built, so each method seeks to the end
/// before writing further.
/// </summary>
internal sealed class BinaryChunkWriter : DocumentWrapper {

  public BinaryChunkWriter(PageWriter2 e) : base(e) {
  }

  public void WriteEntry(FontFace e) {
    RecordHeaderWriter key = new RecordHeaderWriter(GetWrapped());
    key.yuh();

    GetOwner().iid((int)GetWrapped().GetStyleId(e));

    GetOwner().iic(true, false);
    GetOwner().iic(false, false);
    GetOwner().iic(true, false);
    GetOwner().iic(false, false);
    GetOwner().iic(false, false);
    GetOwner().iic(true, false);
    GetOwner().iic(false, false);
    GetOwner().iic(false, true);

    GetOwner().iic(0x00);

    // Each char is cast to byte, keeping only its low 8 bits, and the length prefix is cast to
    // byte the same way.
    string name = e.see() + StringTable.GetString2(-231346518);
    GetOwner().iic((int)(byte)name.Length);

    for (int i = 0; i < name.Length; i++) {
      GetOwner().iic((int)(byte)name[i]);
    }
    WriteGlyphMetrics(e);

    GetOwner().iid().BaseStream.Seek(0, System.IO.SeekOrigin.End);

    key.yuh(EntryFlag2.EndOfRecord);
  }

  private void WriteGlyphMetrics(FontFace e) {
    GlyphMetrics sdv = GetWrapped().GetStyleObject(e);

    GetOwner().iid((int)(short)sdv.SortedChars().Length);

    short[] offsets;

    // Offsets are measured from this position, the start of the offset table, not from the record
    // start.
    int idx, ipos_pseudo = (int)(GetOwner().iid().BaseStream.Position);
    int i;

    /* write 0 to reserve the offset table */
    offsets = new short[sdv.SortedChars().Length];
    for (var h = 0; h < offsets.Length; h++) {
      GetOwner().iid(0);
    }

    long pos_ilenBand = GetOwner().iid().BaseStream.Position;
    GetOwner().iid(0);

    ShapeSectionHandler res = new ShapeSectionHandler(GetWrapped());
    char ch; PathBuilder3 entry;
    for (i = 0; i < sdv.SortedChars().Length; i++) {
      // Each offset is taken before its section is written, so offsets[0] already counts the
      // reserved table and the length placeholder.
      offsets[i] = (short)(GetOwner().iid().BaseStream.Position - ipos_pseudo);
      ch = sdv.SortedChars()[i];
      // A space gets an empty section instead of an entry lookup.
      if (ch != ' ') {
        entry = sdv.GetEntry(ch);
        res.WriteSection(entry);
      }
      else {
        res.WriteEmptySection();
      }
    }

    // The length covers the offset table, the placeholder and all sections; both the length and
    // the offsets are cast to short.
    short fLength = (short)(GetOwner().iid().BaseStream.Position - ipos_pseudo);
    GetOwner().iid().BaseStream.Position = pos_ilenBand;
    GetOwner().iid((int)fLength);

    GetOwner().iid().BaseStream.Position = ipos_pseudo;
    for (idx = 0; idx < offsets.Length; idx++) {
      GetOwner().iid((int)offsets[idx]);
    }

    GetOwner().iid().BaseStream.Seek(0, System.IO.SeekOrigin.End);
    for (int k = 0; k < sdv.SortedChars().Length; k++) {
      GetOwner().iid((int)(short)sdv.SortedChars()[k]);
    }

    GetOwner().iid((int)sdv.GetAscent());
    GetOwner().iid((int)sdv.GetDescent());
    GetOwner().iid((int)sdv.GetDefaultWidth());

    for (int j = 0; j < sdv.SortedChars().Length; j++) {
      short width = sdv.GetWidth(sdv.SortedChars()[j]);
      GetOwner().iid((int)width);
    }

    for (int k = 0; k < sdv.SortedChars().Length; k++) {
      GetOwner().iic(0x00, 0x00, 0x00, 0x00);
    }

    GetOwner().iid(0x00);
  }
}
