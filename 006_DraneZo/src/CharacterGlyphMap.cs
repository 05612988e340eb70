/*
 * Reads a contiguous run of glyph ids from a big-endian stream and maps character codes in that
 * run to glyph ids. It then turns each mapped code into a range in a symbol map. Read must run
 * first, because MeasureChar and BuildSymbolMap depend on firstCode, count and glyphIds.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class CharacterGlyphMap : CharEncoder
{
	private ushort[] glyphIds;
	private uint firstCode;
	private uint count;

    [SkipPort(true)]
    internal override void Read(ReaderAdapter reader )
	{
        // The first two 32-bit values are read only to move the stream past them.
        reader.ReadBigEndianUInt32();
        reader.ReadBigEndianUInt32();
        this.firstCode = reader.ReadBigEndianUInt32();
		this.count = reader.ReadBigEndianUInt32();

		List<ushort> ids = new List<ushort>();

        for (int i = 0; i < count; i++)
        {
            ids.Add(reader.ReadBigEndianUInt16 ());
        }

		this.glyphIds = ids.ToArray();

        base.Read (reader);
	}

	public override int MeasureChar(char codepoint )
	{
        // Valid codes lie in [firstCode, firstCode + count) and anything else gives 0; e.g.
        // firstCode 32 and count 3 map 32..34 to glyphIds[0..2], while 35 returns 0.
        if (codepoint < firstCode || codepoint >= (firstCode + count))
			return 0;

        return this.glyphIds[codepoint - (int)firstCode];
	}

    internal override SymbolMap BuildSymbolMap(PackedTable table)
    {
        uint i;

        SymbolMap map = new SymbolMap (GetTarget().HasVerticalSubtables());

        for (i = firstCode; i < firstCode + count; i++)
        {
            int glyph = this.MeasureChar ((char)i);

            // A glyph of 0 counts as unmapped, so that code adds no range.
            if (glyph != 0)
            {
                CodeRange range;

                WordPair entry = table.GetEntry(glyph);

                range = new CodeRange ((char)i, glyph, entry.Index, entry.Value);

                map.AddEntry (range);

                // A range whose start is 0 also becomes the map's fallback.
                if (range.GetStart () == 0)
                {
                    map.SetFallback (range);
                }
            }
        }

        return map;
    }
}
