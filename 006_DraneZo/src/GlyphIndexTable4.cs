/*
 * Maps a contiguous range of CIDs to glyph indexes read from a big-endian table: a start CID, a
 * count, then one 16-bit glyph index per CID.
 */
using System.Collections.Generic;

internal sealed  class GlyphIndexTable4: ComponentRecord2
{
    private ushort cidStart;

    private ushort nGlyphs;

    private ushort[] glyphIndexes;

    
    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader dataProvider)
        {
      // The first two 16-bit fields are read only to move past them.
      dataProvider.ReadUInt16();
            dataProvider.ReadUInt16();
      this.cidStart = dataProvider.ReadUInt16();
      this.nGlyphs = dataProvider.ReadUInt16();
      this.glyphIndexes = new ushort[(int) this.nGlyphs];
            for (int index = 0; index < (int) this.nGlyphs; ++index)
      this.glyphIndexes[index] = dataProvider.ReadUInt16();
            base.__n4deed728285d7e8fddd012cd(dataProvider);
        }

    
    public override uint Translate(uint cid)
        {
      // CIDs outside the range map to 0. For example, with cidStart 10 and nGlyphs 3, CIDs 10 to
      // 12 read entries 0 to 2, and CID 13 returns 0.
      if ((int) cid < (int) this.cidStart || (long) cid >= (long) ((int) this.cidStart + (int) this.nGlyphs))
        return 0;
            return (uint) this.glyphIndexes[(int) cid - (int) this.cidStart];
        }

    public override List<uint> GetOffsets()
        {
            List<uint> intList = new List<uint>();
            // The sum is taken in uint, so a start near 65535 plus the count does not wrap at 16
            // bits.
            uint num = ((uint) this.cidStart + (uint) this.nGlyphs);
      for (uint index = (uint) this.cidStart; index < num; ++index)
                intList.Add(index);
            return intList;
    }
}
