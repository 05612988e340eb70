/*
 * Expands a packed glyph point block into a fixed-width big-endian block. Decode reads the version
 * and counts, the 4-byte header entries and the 16-bit values. For each record it then reads a
 * point count and two scale factors, followed by bit-packed point deltas read through a BitReader
 * that shares the byte reader's position. Encode writes the header data back and writes every
 * point at full width. The whole input must be consumed, and only versions 0 and 1 are accepted,
 * which is checked after parsing.
 */
using System;

internal sealed class GlyphDataDecoder
{
    struct RawHeader
    {
        public byte ValueA;

        public byte ValueB;

        public byte ValueC;

        public byte ValueD;
    }

    sealed class GlyphRecord
    {
        public ushort PointCount;

        public byte FirstValue;

        public byte LastValue;

        public GlyphPoint[] Points;
    }

    struct GlyphPoint
    {
        public ushort Index;

        public short DeltaX;

        public short DeltaY;
    }

    public static byte[] Decode(byte[] data)
    {
        BigEndianReader reader = new BigEndianReader(data);
        ushort version = reader.ReadUInt16();
        ushort recordCount = reader.ReadUInt16();
        ushort headerCount = reader.ReadUInt16();
        GlyphDataDecoder.RawHeader[] headers = new GlyphDataDecoder.RawHeader[(int)headerCount];
        for (int i = 0; i < (int)headerCount; i++)
        {
            headers[i] = default(GlyphDataDecoder.RawHeader);
            headers[i].ValueA = reader.ReadByte();
            headers[i].ValueB = reader.ReadByte();
            headers[i].ValueC = reader.ReadByte();
            headers[i].ValueD = reader.ReadByte();
        }
        ushort[] values = new ushort[(int)headerCount];
        for (int j = 0; j < (int)headerCount; j++)
        {
            values[j] = reader.ReadUInt16();
        }
        GlyphDataDecoder.GlyphRecord[] records = new GlyphDataDecoder.GlyphRecord[(int)recordCount];
        // Both readers walk the same array. Each record hands the byte position to the bit reader
        // for its points and takes the bit reader's position back afterwards.
        BitReader bitReader = new BitReader(data, true);
        for (int k = 0; k < (int)recordCount; k++)
        {
            GlyphDataDecoder.GlyphRecord record = new GlyphRecord();
            record.PointCount = reader.ReadUInt16();
            records[k] = record;
            short scaleX = reader.ReadInt16();
            short scaleY = reader.ReadInt16();
            bitReader.SetPosition(reader.GetPosition());
            record.Points = new GlyphPoint[(int)record.PointCount];
            // Point indices are delta-coded starting at 8: each index is the decoded delta plus
            // one past the previous index, so deltas 0, 0, 2 give indices 8, 9, 12.
            int nextIndex = 8;
            for (int l = 0; l < (int)record.PointCount; l++)
            {
                sbyte indexDelta = GlyphDataDecoder.ReadSignedUnary(bitReader);
                sbyte deltaX = GlyphDataDecoder.ReadSignedUnary(bitReader);
                sbyte deltaY = GlyphDataDecoder.ReadSignedUnary(bitReader);
                int index = (int)indexDelta + nextIndex;
                // The base offset is index × scale / 2048, rounded by adding 1024 and truncating;
                // for index 8 and scaleX 512, (4096 + 1024) / 2048 = 2.5 gives 2. The Y base
                // negates the whole rounded sum, so scaleY 512 gives -2.5, truncated to -2.
                int baseX = (int)(((double)index * (double)scaleX + 1024.0) / 2048.0);
                int baseY = (int)(-((double)index * (double)scaleY + 1024.0) / 2048.0);
                record.Points[l] = default(GlyphDataDecoder.GlyphPoint);
                record.Points[l].Index = (ushort)index;
                record.Points[l].DeltaX = (short)(baseX + (int)deltaX);
                record.Points[l].DeltaY = (short)(baseY + (int)deltaY);
                bool isFirst = l == 0;
                if (isFirst)
                {
                    // FirstValue and LastValue keep only the low byte of the first and the last
                    // index.
                    record.FirstValue = (byte)index;
                }
                record.LastValue = (byte)index;
                nextIndex = index + 1;
            }
            reader.SetPosition(bitReader.Position());
        }
        // Bytes left over after the last record are rejected, not ignored.
        bool hasUnreadData = reader.GetPosition() != data.Length;
        if (hasUnreadData)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905205668));
        }
        return GlyphDataDecoder.Encode(version, headers, values, records);
    }

    private static byte[] Encode(ushort version, GlyphDataDecoder.RawHeader[] headers, ushort[] values, GlyphDataDecoder.GlyphRecord[] records)
    {
        bool isUnsupportedVersion = version != 0 && version != 1;
        if (isUnsupportedVersion)
        {
            throw new ArgumentException(StringDecoder.GetString(1905205711));
        }
        // The size counts 6 bytes of counts, 4 per header entry, 2 per value, 4 per record header
        // and 6 per point; one record of 3 points with no header entries needs 6 + 4 + 18 = 28
        // bytes.
        int size = 6 + 4 * headers.Length + 2 * values.Length + 4 * records.Length;
        for (int i = 0; i < records.Length; i++)
        {
            size += records[i].Points.Length * 6;
        }
        byte[] result = new byte[size];
        BigEndianWriter2 writer = new BigEndianWriter2(result);
        writer.dnw(version);
        writer.dnw((ushort)records.Length);
        writer.dnw((ushort)headers.Length);
        foreach (GlyphDataDecoder.RawHeader header in headers)
        {
            writer.dnv(header.ValueA);
            writer.dnv(header.ValueB);
            writer.dnv(header.ValueC);
            writer.dnv(header.ValueD);
        }
        for (int j = 0; j < values.Length; j++)
        {
            ushort value = values[j];
            writer.dnw(value);
        }
        for (int k = 0; k < records.Length; k++)
        {
            GlyphDataDecoder.GlyphRecord record = records[k];
            writer.dnw(record.PointCount);
            writer.dnv(record.FirstValue);
            writer.dnv(record.LastValue);
            for (int l = 0; l < record.Points.Length; l++)
            {
                GlyphDataDecoder.GlyphPoint point = record.Points[l];
                writer.dnw(point.Index);
                writer.dnv(point.DeltaX);
                writer.dnv(point.DeltaY);
            }
        }
        return result;
    }

    /// <summary>
    /// Reads a magnitude as a run of 1 bits ended by a 0 bit. Only when the magnitude is nonzero
    /// does it read one sign bit, where 0 means negative. Bits 1 1 0 0 give -2, and a lone 0 gives
    /// 0.
    /// </summary>
    private static sbyte ReadSignedUnary(BitReader bitReader)
    {
        sbyte value;
        for (value = 0; bitReader.ReadBit(); value += 1)
        {
        }
        bool isNegative = value != 0 && !bitReader.ReadBit();
        if (isNegative)
        {
            value *= -1;
        }
        return value;
    }
}
