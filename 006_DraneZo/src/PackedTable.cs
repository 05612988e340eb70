/*
 * Parses a block of big-endian 16-bit values into a table: one code and delta pair per glyph, then
 * lone deltas for the remaining subtable slots. Lookups past the pairs reuse the last pair's
 * Index.
 */
using System;

internal sealed class PackedTable

{

    private sealed class ByteReader

    {

        public ushort code;

        public short delta;

        private byte[] data;

        private int position;

        public ByteReader(ReaderAdapter reader, int glyphCount, int subTableCount)

        {

            // Reads the whole block at once, 4 bytes per pair plus 2 per extra delta, so
            // glyphCount 3 with 2 extras takes 16 bytes.
            data = reader.ReadBytes(4 * glyphCount + 2 * subTableCount);

        }

        public void ReadCode()

        {

            // Operands evaluate left to right, so the first byte read is the high byte.
            code = (ushort)((data[position++] << 8) | data[position++]);

            delta = (short)((data[position++] << 8) | data[position++]);

        }

        public short ReadDelta()

        {

            short result = (delta = (short)((data[position++] << 8) | data[position++]));

            return result;

        }

    }

    internal WordPair[] entries;

    internal short[] extraDeltas;

    internal PackedTable(ReaderAdapter bitStream, int glyphCount, int subTableCount)

    {

        var byteReader = new ByteReader(bitStream, glyphCount, subTableCount - glyphCount);

        entries = new WordPair[glyphCount];

        for (int i = 0; i < glyphCount; i++)

        {

            byteReader.ReadCode();

            entries[i] = new WordPair(byteReader.code, byteReader.delta);

        }

        int num = subTableCount - glyphCount;

        extraDeltas = new short[num];

        for (int j = 0; j < num; j++)

        {

            extraDeltas[j] = byteReader.ReadDelta();

        }

    }

    internal WordPair GetEntry(int index)

    {

        if (index < entries.Length)

        {

            return entries[index];

        }

        var last = entries[entries.Length - 1];

        short p = 0;

        // With 3 pairs and 2 extras, index 4 takes extraDeltas[1], and index 6 falls back to a
        // delta of 0.
        if (index - entries.Length < extraDeltas.Length)

        {

            short num = extraDeltas[index - entries.Length];

            p = num;

        }

        return new WordPair(last.Index, p);

    }

}
