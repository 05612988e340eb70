/*
 * Expands a packed buffer into four-byte-aligned records. It copies the 8-byte header and reads a
 * count of byte pairs. For each pair it writes the pair and lsbCount bytes, each a rounded scale
 * of the pair's first byte by an advance width plus a signed delta read bit by bit after the
 * pairs.
 */
using System;

internal sealed class GlyphDeltaEncoder
{
    private struct DeltaPair
    {
        public byte horizontal;
        public byte vertical;

    }

    public static byte[] TransformGlyphData(HorizontalMetricsTable advanceWidths, byte[] hmtxTableData, ushort lsbCount, ushort unitsPerEm)
    {
        var reader = new BigEndianReader(hmtxTableData);

        reader.ReadUInt16();
        ushort metricsCount = reader.ReadUInt16();
        reader.ReadUInt32();

        DeltaPair[] lsBearing = new DeltaPair[metricsCount];

        for (int lsbIndex = 0; lsbIndex < metricsCount; lsbIndex++)
        {
            lsBearing[lsbIndex] = new DeltaPair
            {
                horizontal = reader.ReadByte(),
                vertical = reader.ReadByte()
            };
        }

        var bp = new BitReader(hmtxTableData, true);

        bp.SetPosition(reader.GetPosition());

        // lsbCount plus 2, rounded up to a multiple of 4: lsbCount 5 gives (5+2+3) & ~3 = 8.
        var fourByteAlignedWidth = ((lsbCount + 2 + 4) - 1) & ~0x03;
        var dest = new byte[8 + (lsBearing.Length * fourByteAlignedWidth)];

        int fsrc = 0;

        for (; fsrc < 8; fsrc++)
        {
            dest[fsrc] = hmtxTableData[fsrc];
        }

        foreach (DeltaPair bearing in lsBearing)
        {
            dest[fsrc] = bearing.horizontal;
            dest[fsrc + 1] = bearing.vertical;
            fsrc += 2;

            for (int i = 0; i < lsbCount; i++)
            {
                // With width 1000, horizontal 2 and unitsPerEm 1000: (128000+500)/1000 = 128.5,
                // plus 32, over 64, truncates to 2.
                var relAdvance = (int)((((64.0 * bearing.horizontal * advanceWidths.GetAdvanceWidth(i)) + (unitsPerEm / 2.0)) / unitsPerEm + 32.0) / 64.0);
                var delta = StaticRetrieveDelta(bp);

                dest[i + fsrc] = (byte)(relAdvance + delta);
            }

            fsrc += fourByteAlignedWidth - 2;
        }

        if (fsrc != dest.Length)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905220455));
        }

        return dest;
    }

    //  read the vlq
    private static sbyte StaticRetrieveDelta(BitReader reader)
    {
        // Counts 1 bits up to a 0. A nonzero count then reads one more bit, and a 0 there makes it
        // negative. Bits 1,1,0,0 give -2.
        sbyte delta = 0;

        while (reader.ReadBit())
        {
            delta++;
        }

        if (delta != 0 && !reader.ReadBit())
        {
            delta *= -1;
        }

        return delta;
    }
}
