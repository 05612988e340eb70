/*
 * Parses a header at offset bcok.atrr that begins with the ASCII tag "HDBF". The header defines a
 * region of 4-byte records and, under certain conditions, an array of big-endian 16-bit glyph
 * indexes. Without the tag, or when the glyph array would run past the data, the fields stay at
 * their defaults and GlyphIndexes stays null. HasGlyphIndexes reports this.
 */
using System.Text;

internal sealed class OpenTypeTableReader : gli
{
    // Fields
    internal uint RecordStart;

    internal uint TableEnd;

    internal uint HeaderValue;

    internal ushort[] GlyphIndexes;

    // Constructors
    internal OpenTypeTableReader(byte[] data, string name)
        : base(data)
    {
        this.aauq = name;
        this.ParseHeader();
    }

    // Methods
    internal bool HasGlyphIndexes()
    {
        return (this.GlyphIndexes != null);
    }

    internal uint GetRecordCount()
    {
        // Example: a length field of 52 gives TableEnd - RecordStart = 40, which is 10 records.
        return ((this.TableEnd - this.RecordStart) / 4);
    }

    internal byte ReadRecordByte0(int index)
    {
        // Record i starts at RecordStart + 4*i. The four ReadRecordByte methods return its bytes
        // in order, and the only bounds check is the array's own.
        return this.aaur[this.RecordStart + (index * 4)];
    }

    internal byte ReadRecordByte1(int index)
    {
        return this.aaur[(this.RecordStart + (index * 4)) + 1];
    }

    internal byte ReadRecordByte2(int index)
    {
        return this.aaur[(this.RecordStart + (index * 4)) + 2];
    }

    internal byte ReadRecordByte3(int index)
    {
        return this.aaur[(this.RecordStart + (index * 4)) + 3];
    }

    internal void ParseHeader()
    {
        uint start = bcok.atrr;
        if (Encoding.ASCII.GetString(this.aaur, (int)start, 4) != "HDBF")
        {
            return;
        }

        // Header layout: tag at start, a big-endian length at start+4 (measured from start), a
        // value at start+8, and records beginning at start+12.
        this.RecordStart = start + 12;
        this.TableEnd = start + BinaryHelper2.ReadUInt32BE(this.aaur, ((int)start) + 4);
        this.HeaderValue = BinaryHelper2.ReadUInt32BE(this.aaur, ((int)start) + 8);
        int index;
        uint count;
        // These four fields come from fixed absolute offsets 164, 168, 172 and 176, not from
        // offsets relative to start.
        uint kind = BinaryHelper2.ReadUInt32BE(this.aaur, 164);
        count = BinaryHelper2.ReadUInt32BE(this.aaur, 168);
        int glyphOffset;
        int tagOffset = ((int)BinaryHelper2.ReadUInt32BE(this.aaur, 172));
        glyphOffset = ((int)BinaryHelper2.ReadUInt32BE(this.aaur, 176));
        // The glyph array is read when bcok.atrl is 65002, or when either kind or count is
        // nonzero.
        if ((bcok.atrl == 65002) || ((kind != 0) || (count > 0)))
        {
            if ((kind == 1) && (Encoding.ASCII.GetString(this.aaur, tagOffset, 4) == "VBAP"))
            {
                Encoding.ASCII.GetString(this.aaur, glyphOffset, 4);
            }

            // Long arithmetic keeps a large count from overflowing int. Example: glyphOffset 200
            // and count 3 require 210 bytes, and entries are read at 204, 206 and 208.
            if ((glyphOffset < 0) || (((long)glyphOffset + 4 + ((long)count * 2)) > this.aaur.Length))
            {
                return;
            }

            this.GlyphIndexes = new ushort[count];
            for (index = 0; index < count; index++)
            {
                this.GlyphIndexes[index] = BinaryHelper2.ReadUInt16BE(this.aaur, (glyphOffset + 4) + (index * 2));
            }
        }
    }
}
