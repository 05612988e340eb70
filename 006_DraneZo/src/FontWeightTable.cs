/*
 * Reads one offset per glyph plus one more, using the format flag from the head table. With format
 * 1, each entry is a 32-bit value. Otherwise each entry is a 16-bit value doubled, so a stored 256
 * becomes offset 512. The glyph count comes from another table, found through FindOperation, which
 * must already be read.
 */
using System.Runtime.CompilerServices;

internal sealed class FontWeightTable : OperationBase2
{
  public long[] Offsets;

  [SpecialName]
  public override string Describe()
  {
    return StringTable5.Lookup(-844871545);
  }

  public override void Perform()
  {
    short format = ((FontHeadTable) this.FindOperation(StringTable5.Lookup(-844871654))).IndexToLocFormat;
    // One extra entry is read beyond the glyph count. This last entry gives the end of the final
    // glyph.
    int count = ((FontHeader4) this.FindOperation(StringTable5.Lookup(-844871623))).GlyphCount + 1;
    this.Offsets = new long[count];
    for (int index = 0; index < count; ++index)
      this.Offsets[index] = format == (short) 1 ? writer.ReadUInt32() : (long) ((int) writer.ReadUInt16() * 2);
  }

  public override string ToString()
  {
    string str = base.ToString();
    for (int index = 0; index < this.Offsets.Length; ++index)
    {
      // A separator is inserted before every sixteenth offset, so the text wraps in groups of
      // sixteen.
      if (index % 16 == 0)
        str += StringTable5.Lookup(-845040778);
      str = str + this.Offsets[index].ToString() + StringTable5.Lookup(-844756260);
    }
    return str;
  }
}
