/*
 * Reads a contiguous run of glyph ids from a big-endian reader and translates codes in that run to
 * glyph ids, returning 0 outside it, so Read must run before Translate.
 */
using System.Collections.Generic;

internal sealed class GlyphIndexMap : ComponentRecord2
{
	private ushort[] glyphIds;
	private uint firstCode;
	private uint count;

	internal override void Read(BigEndianReader reader )
	{
        // The first two 32-bit values are skipped.
        reader.ReadUInt32 ();
        reader.ReadUInt32 ();
        this.firstCode = reader.ReadUInt32 ();
		this.count = reader.ReadUInt32 ();

		List<ushort> ids = new List<ushort>();

        for (int i = 0; i < count; i++)
        {
            ids.Add((ushort)reader.ReadUInt16 ());
        }

		this.glyphIds = ids.ToArray();

        base.Read (reader);
	}

	public override uint Translate(uint codepoint )
	{
        // For example, firstCode 10 and count 2 map 11 to glyphIds[1], while 12 returns 0.
        if (codepoint < firstCode || codepoint >= (firstCode + count))
			return 0;

        return this.glyphIds[(int)(codepoint - firstCode)];
	}
}
