/*
 * Subclasses supply CreateEntry, and this base class gives them shared encoders that write through
 * a BigEndianWriter passed in by the caller. It writes directory entries, a fixed 48-byte header,
 * base-128 variable-length integers, one-to-three-byte compact integers, and contour points split
 * into a flag stream and a coordinate stream. A table tag maps to a six-bit index through a list
 * of known ids. CreateGlyphData wraps a glyph either from its outline data or from its path
 * contours. Both wrappers present per-contour point counts and relative point deltas through the
 * same interface, so the point encoder treats them alike.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Aspose.Font;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;
using Aspose.Font.Glyphs;


/// <summary>
/// Base class for writers of font tables in compact form
/// </summary>
internal abstract class FontTableWriter
{
    /// <summary>
    /// These three fields are set once by the constructor for subclasses; none of the helpers below
    /// uses them.
    /// </summary>
    protected TtfFont SourceFont;
    protected Stream OutputStream;
    protected Aspose.Font.Font.FontWriteContext FontContext;

    /// <summary>
    /// Ids of the known table tags, in the order of their indices.
    /// </summary>
    private static readonly int[] KnownTagIds = new int[]
    {
        1905221458, 1905221465, 1905221476, 1905221491, 1905221502,
        1905221509, 1905221520, 1905221535, 1905221546, 1905221553,
        1905221564, 1905221579, 1905221590, 1905221597, 1905221608,
        1905221623, 1905205250, 1905205338, 1905205345, 1905205356,
        1905205371, 1905205382, 1905205389, 1905205400, 1905205415,
        1905205268, 1905205283, 1905205294, 1905205301, 1905205257,
        1905205312, 1905187274, 1905187281, 1905187292, 1905187307,
        1905187318, 1905187325, 1905196050, 1905195892, 1905195918,
        1905205558, 1905205565, 1905205426, 1905195925, 1905195936,
        1905205433, 1905195951, 1905195969, 1905195980, 1905187336,
        1905195995, 1905205444, 1905196039, 1905205459, 1905205470,
        1905205477, 1905196057, 1905196083, 1905205532, 1905205503,
        1905205514, 1905205488, 1905187351
    };

    /// <summary>
    /// Creates a directory entry for a table.
    /// </summary>
    protected abstract GlyphRecord CreateEntry(MemoryStream ms, TtfTableBase tb, string tag);

    public FontTableWriter(TtfFont ttf_font, Stream stream, Aspose.Font.Font.FontWriteContext context)
    {
        SourceFont = ttf_font;
        OutputStream = stream;
        FontContext = context;
    }

    /// <summary>
    /// Writes a directory entry.
    /// </summary>
    protected void WriteEntry(GlyphRecord entry, BigEndianWriter writer)
    {
        // Layout: one flag byte, a four-byte data offset only if one was set, the first offset as
        // a variable-length integer, then the second offset only if one was set.
        writer.WriteUInt8(entry.GetFlags());
        if (entry.HasDataOffset())
            writer.WriteUInt32Copy(entry.GetDataOffset());
        WriteVarUInt(entry.GetFirstOffset(), writer);
        if (entry.HasSecondOffset())
            WriteVarUInt(entry.GetSecondOffset(), writer);
    }

    /// <summary>
    /// Writes the header fields.
    /// </summary>
    protected void WriteHeader(OffsetHolder header, BigEndianWriter writer)
    {
        // Writes 48 bytes in a fixed order: four bytes each for tag, length and offset, two each
        // for index and format, four each for checksum and second offset, two each for ascent and
        // descent, then four each for line gap, advance width, XMin, YMin and XMax. Index, ascent
        // and descent are cut to 16 bits by the casts.
        writer.WriteUInt32Copy(header.GetTag());
        writer.WriteUInt32Copy(header.GetLength());
        writer.WriteUInt32Copy(header.GetOffset());
        writer.WriteUInt16((ushort)header.GetIndex());
        writer.WriteUInt16(header.GetFormat());
        writer.WriteUInt32Copy(header.GetChecksum());
        writer.WriteUInt32Copy(header.GetOffset2());
        writer.WriteUInt16((ushort)header.GetAscent());
        writer.WriteUInt16((ushort)header.GetDescent());
        writer.WriteUInt32Copy(header.GetLineGap());
        writer.WriteUInt32Copy(header.GetAdvanceWidth());
        writer.WriteUInt32Copy(header.GetXMin());
        writer.WriteUInt32Copy(header.GetYMin());
        writer.WriteUInt32Copy(header.GetXMax());
    }

    /// <summary>
    /// Returns the index of a known table tag, or 63 for any other tag.
    /// </summary>
    protected byte GetTagIndex(string tag)
    {
        // Linear search that decodes each of the 63 ids on every call and compares ordinally. A
        // match gives 0 to 62, so 63 marks an unknown tag and every result fits in six bits.
        for (int k = 0; k < KnownTagIds.Length; ++k)
        {
            if (tag == StringDecoder.GetString(KnownTagIds[k]))
                return (byte)k;
        }
        return 63;
    }

    /// <summary>
    /// Writes a variable-length unsigned integer.
    /// </summary>
    protected void WriteVarUInt(uint value, BigEndianWriter writer)
    {
        ulong encoded = EncodeVarUInt(value);
        WriteVarBytes(encoded, writer, value);
    }

    /// <summary>
    /// Packs the 7-bit groups of a value, highest group in the lowest byte.
    /// </summary>
    protected ulong EncodeVarUInt(uint value)
    {
        // Starts with the low 7 bits. Each further group shifts the earlier ones up a byte and
        // enters the lowest byte with bit 7 set, so reading from the low end yields the most
        // significant group first. For 300: 44, then 0x2C00 | 0x82 = 0x2C82, written as 0x82 0x2C.
        ulong encoded = value & 127u;
        while ((value = value >> 7) != 0u)
        {
            encoded <<= 8;
            encoded |= value & 127u | 128u;
        }
        return encoded;
    }

    protected void WriteVarBytes(ulong encoded, BigEndianWriter writer, uint value)
    {
        // Emits the lowest byte first. A middle group of zero still appears as 0x80, but a zero
        // low group is an all-zero top byte that the shifts discard. The loop then ends on a byte
        // with bit 7 set, and the extra zero byte writes that group. For 128 the packing is 0x81,
        // written as 0x81 0x00; for 0 a single 0x00 is written.
        int count = 0;
        do
        {
            byte b = (byte)encoded;
            writer.WriteUInt8(b);
            count++;
            encoded >>= 8;
            if (encoded == 0ul)
            {
                if ((b & 128) == 0)
                    return;
                writer.WriteUInt8(0);
                return;
            }
        } while (count != 5);
        // Reached only if five bytes were written and packed bytes remain; the message is
        // formatted with the original value.
        throw new Exception(string.Format(StringDecoder.GetString(1905187412), value));
    }

    /// <summary>
    /// Writes an integer in one, two or three bytes.
    /// </summary>
    protected void WriteCompactInt(int value, BigEndianWriter writer)
    {
        // Values below 253 take one byte. Values from 253 to 505 take marker 255 plus value minus
        // 253, and values from 506 to 761 take marker 254 plus value minus 506. Larger values take
        // marker 253 and the low 16 bits as two big-endian bytes. So 300 gives 255 47, 600 gives
        // 254 94, and 1000 gives 253 3 232.
        if (value < 253)
        {
            writer.WriteByte((byte)value);
            return;
        }
        if (value < 506)
        {
            writer.WriteByte(255);
            writer.WriteByte((byte)(value - 253));
            return;
        }
        if (value < 762)
        {
            writer.WriteByte(254);
            writer.WriteByte((byte)(value - 506));
            return;
        }
        writer.WriteByte(253);
        writer.WriteByte((byte)(value >> 8));
        writer.WriteByte((byte)value);
    }

    /// <summary>
    /// Writes a point: its flag to one writer and its coordinates to another.
    /// </summary>
    protected void WriteGlyphEntry(TtfGlyfTable.ContourPoint point, BigEndianWriter flag_writer, BigEndianWriter data_writer)
    {
        byte[] data;
        byte flag;
        // Bit 0 of the point flags marks an on-curve point; the flag byte and the coordinate bytes
        // end up in two separate streams.
        EncodePoint(point.DeltaX, point.DeltaY, (point.Flags & 1) == 1, out data, out flag);
        data_writer.WriteBytes(data);
        flag_writer.WriteUInt8(flag);
    }

    private void EncodePoint(int dx, int dy, bool on_curve, out byte[] data, out byte flag)
    {
        // Off-curve points set bit 7 of the flag. The signs value sets bit 0 for a positive dx and
        // bit 1 for a positive dy, with zero counting as not positive. The lower seven bits then
        // come from the first of six encodings that fits the delta sizes.
        byte curve_bit = on_curve ? (byte)0 : (byte)128;
        int abs_x = Math.Abs(dx);
        int abs_y = Math.Abs(dy);
        int x_sign = dx > 0 ? 1 : 0;
        int y_sign = dy > 0 ? 1 : 0;
        byte signs = (byte)(x_sign + 2 * y_sign);
        int base_value = 0;

        // When dx is zero, the flag runs 0 to 9: data holds the low byte of |dy|, and the flag
        // adds twice bits 8 to 10 of |dy| plus its sign. For dy = -300 (0x12C) the data is 0x2C
        // and the flag 2.
        if (dx == 0 && abs_y < 1280)
        {
            data = new byte[1];
            data[0] = (byte)abs_y;
            flag = (byte)(((abs_y & 1792) >> 7) + base_value + y_sign);
        }
        else if (dy == 0 && abs_x < 1280)
        {
            // When dy is zero, the layout is the same with base 10, giving flags 10 to 19.
            data = new byte[1];
            data[0] = (byte)abs_x;
            base_value = 10;
            flag = (byte)(((abs_x & 1792) >> 7) + base_value + x_sign);
        }
        else if (abs_x < 65 && abs_y < 65)
        {
            // Both deltas are nonzero here, because a zero delta with a small partner was taken by
            // an earlier branch, so the decrement never goes below zero. One byte holds the low
            // nibbles of |dx|-1 and |dy|-1, and their high bits (0 to 3) go into the flag, giving
            // 20 to 83. For dx = 5, dy = -20 the data is 0x43 and the flag 20 + 0 + 4 + 1 = 25.
            abs_x--;
            abs_y--;
            data = new byte[1];
            data[0] = (byte)((abs_x & 15) << 4 | abs_y & 15);
            base_value = 20;
            byte x_part = (byte)(base_value + 16 * (abs_x >> 4));
            byte y_part = (byte)(4 * (abs_y >> 4));
            flag = (byte)(x_part + y_part + signs);
        }
        else if (abs_x < 769 && abs_y < 769)
        {
            // Both deltas are again nonzero. Two bytes hold the low bytes of |dx|-1 and |dy|-1,
            // and their bits 8 and 9 go into the flag, giving 84 to 119. For dx = 300, dy = 10 the
            // data is 43 and 9, and the flag 84 + 12 + 0 + 3 = 99.
            abs_x--;
            abs_y--;
            data = new byte[2];
            data[0] = (byte)abs_x;
            data[1] = (byte)abs_y;
            base_value = 84;
            byte x_part = (byte)(base_value + 12 * (abs_x >> 8 & 3));
            byte y_part = (byte)(4 * (abs_y >> 8 & 3));
            flag = (byte)(x_part + y_part + signs);
        }
        else if (abs_x < 4096 && abs_y < 4096)
        {
            // Twelve-bit magnitudes, with no decrement, packed into three bytes: the top eight
            // bits of |dx|, then its low nibble beside the high nibble of |dy|, then the low byte
            // of |dy|. The flag runs 120 to 123.
            base_value = 120;
            data = new byte[3];
            data[0] = (byte)(abs_x >> 4);
            data[1] = (byte)((abs_x & 15) << 4 | abs_y >> 8 & 255);
            data[2] = (byte)abs_y;
            flag = (byte)(base_value + signs);
        }
        else
        {
            // Each magnitude takes its low 16 bits as two big-endian bytes; the flag runs 124 to
            // 127.
            base_value = 124;
            data = new byte[4];
            data[0] = (byte)(abs_x >> 8);
            data[1] = (byte)abs_x;
            data[2] = (byte)(abs_y >> 8);
            data[3] = (byte)abs_y;
            flag = (byte)(base_value + signs);
        }
        // Every base flag is at most 127, so the off-curve bit added here never collides with it.
        flag = (byte)(curve_bit + flag);
    }

    /// <summary>
    /// Resets the header fields to their defaults.
    /// </summary>
    protected void WriteZeroedFields(OffsetHolder header)
    {
        // Only sets values on the holder and writes nothing. Ascent becomes 1 and format and the
        // other metrics become 0, while tag, length, offsets, index and checksum keep their
        // values.
        header.SetFormat(0);
        header.SetAscent(1u);
        header.SetDescent(0u);
        header.SetLineGap(0u);
        header.SetAdvanceWidth(0u);
        header.SetXMin(0u);
        header.SetYMin(0u);
        header.SetXMax(0u);
    }

    /// <summary>
    /// Creates glyph data from the glyph outline or, when there is none, from its path.
    /// </summary>
    protected IGlyphData CreateGlyphData(Glyph glyph)
    {
        // A glyph whose outline data is missing or not an OutlineData is rebuilt from the contours
        // of its path instead.
        OutlineData outline = glyph.GetOutlineData() as OutlineData;
        if (outline == null)
            return new CompositeGlyphData(TtfGlyfTable.GetContours(glyph.Path));
        return new SimpleGlyphData(outline);
    }

    /// <summary>
    /// Wraps an OutlineData holding absolute coordinates and turns them into deltas only in
    /// ToGlyphs.
    /// </summary>
    private sealed class SimpleGlyphData : IGlyphData
    {
        private OutlineData m_outline;

        public SimpleGlyphData(OutlineData outline)
        {
            m_outline = outline;
        }

        public FontBBox GetBounds()
        {
            // The X and Y arrays are scanned separately; if they are empty the box keeps MaxValue
            // and MinValue, so min exceeds max.
            double min_x = double.MaxValue;
            double min_y = double.MaxValue;
            double max_x = double.MinValue;
            double max_y = double.MinValue;
            foreach (double x in m_outline.XCoords)
            {
                if (x < min_x)
                    min_x = x;
                if (x > max_x)
                    max_x = x;
            }
            foreach (double y in m_outline.YCoords)
            {
                if (y < min_y)
                    min_y = y;
                if (y > max_y)
                    max_y = y;
            }
            return new FontBBox(min_x, min_y, max_x, max_y);
        }

        public bool IsEmpty()
        {
            // Empty when there are no contour ends or flags, or when the last contour ends at
            // point index 0, leaving at most one point.
            if (m_outline.ContourEnds.Length == 0)
                return true;
            if (m_outline.FlagCount == 0)
                return true;
            if (m_outline.ContourEnds[m_outline.ContourEnds.Length - 1] == 0)
                return true;
            return false;
        }

        public int GetContourCount()
        {
            // Reports PointCount, which GetEndPointDeltas also uses as the number of ContourEnds
            // entries it reads, so both lengths agree.
            return m_outline.PointCount;
        }

        public ushort[] GetEndPointDeltas()
        {
            ushort[] deltas = new ushort[m_outline.PointCount];
            // Contour ends are inclusive point indices, so the first contour has end + 1 points
            // and each later one the difference of consecutive ends: ends [3, 7] give [4, 4]. The
            // first entry is read unconditionally, so PointCount must be at least one.
            deltas[0] = (ushort)(m_outline.ContourEnds[0] + 1);
            for (int k = 1; k < m_outline.PointCount; ++k)
            {
                deltas[k] = (ushort)(m_outline.ContourEnds[k] - m_outline.ContourEnds[k - 1]);
            }
            return deltas;
        }

        public TtfGlyfTable.ContourPoint[] ToGlyphs()
        {
            TtfGlyfTable.ContourPoint[] points = new TtfGlyfTable.ContourPoint[m_outline.FlagCount];
            // Each point becomes a delta from the previous one, the first from the origin, with
            // doubles truncated toward zero before subtracting. Points (10, 20) and (15, 18)
            // become (10, 20) and (5, -2).
            int prev_x = 0;
            int prev_y = 0;
            for (int k = 0; k < m_outline.FlagCount; ++k)
            {
                points[k] = new TtfGlyfTable.ContourPoint();
                int x = (int)m_outline.XCoords[k];
                int y = (int)m_outline.YCoords[k];
                points[k].DeltaX = x - prev_x;
                points[k].DeltaY = y - prev_y;
                points[k].Flags = m_outline.PointFlags[k];
                prev_x = x;
                prev_y = y;
            }
            return points;
        }

        public byte[] GetInstructions()
        {
            // Returns the outline's own array when hints exist and a new empty array otherwise, so
            // the result is never null.
            if (m_outline.Hints == null || m_outline.Hints.Length == 0)
                return new byte[0];
            return m_outline.Hints;
        }
    }

    /// <summary>
    /// Directory entry of a table.
    /// </summary>
    protected sealed class GlyphRecord
    {
        /// <summary>
        /// The two presence flags are set only by their setters and never cleared. WriteEntry
        /// writes the data offset and second offset only when these flags are set, and always
        /// writes the first offset.
        /// </summary>
        private byte m_flags;
        private uint m_data_offset;
        private bool m_has_data_offset;
        private bool m_has_second_offset;
        private uint m_first_offset;
        private uint m_second_offset;

        public byte GetFlags()
        {
            return m_flags;
        }

        public void SetFlags(byte flags)
        {
            m_flags = flags;
        }

        public uint GetDataOffset()
        {
            return m_data_offset;
        }

        public void SetDataOffset(uint offset)
        {
            m_data_offset = offset;
            m_has_data_offset = true;
        }

        public bool HasDataOffset()
        {
            return m_has_data_offset;
        }

        public uint GetFirstOffset()
        {
            return m_first_offset;
        }

        public void SetFirstOffset(uint offset)
        {
            m_first_offset = offset;
        }

        public uint GetSecondOffset()
        {
            return m_second_offset;
        }

        public void SetSecondOffset(uint offset)
        {
            m_second_offset = offset;
            m_has_second_offset = true;
        }

        public bool HasSecondOffset()
        {
            return m_has_second_offset;
        }
    }

    private sealed class CompositeGlyphData : IGlyphData
    {
        /// <summary>
        /// Points in these contours are treated as deltas from the previous point, matching what
        /// the simple wrapper's ToGlyphs produces.
        /// </summary>
        private List<TtfGlyfTable.ContourList> m_contours;

        public CompositeGlyphData(List<TtfGlyfTable.ContourList> contours)
        {
            m_contours = contours;
        }

        public FontBBox GetBounds()
        {
            double min_x = double.MaxValue;
            double min_y = double.MaxValue;
            double max_x = double.MinValue;
            double max_y = double.MinValue;
            // The running position is not reset between contours, so each delta is relative to the
            // previous point of the whole glyph. With no points the box stays inverted.
            double x = 0d;
            double y = 0d;
            foreach (TtfGlyfTable.ContourList contour in m_contours)
            {
                foreach (TtfGlyfTable.ContourPoint point in contour)
                {
                    x += point.DeltaX;
                    if (x < min_x)
                        min_x = x;
                    if (x > max_x)
                        max_x = x;
                    y += point.DeltaY;
                    if (y < min_y)
                        min_y = y;
                    if (y > max_y)
                        max_y = y;
                }
            }
            return new FontBBox(min_x, min_y, max_x, max_y);
        }

        public bool IsEmpty()
        {
            // A list made only of empty contours also counts as empty.
            int count = 0;
            foreach (TtfGlyfTable.ContourList contour in m_contours)
            {
                count += contour.Count;
            }
            return count == 0;
        }

        public int GetContourCount()
        {
            return m_contours.Count;
        }

        public ushort[] GetEndPointDeltas()
        {
            int count = m_contours.Count;
            ushort[] deltas = new ushort[count];
            for (int k = 0; k < count; ++k)
            {
                // Each entry is one contour's point count, the same meaning SimpleGlyphData gives
                // its entries.
                deltas[k] = (ushort)m_contours[k].Count;
            }
            return deltas;
        }

        public TtfGlyfTable.ContourPoint[] ToGlyphs()
        {
            int count = 0;
            foreach (TtfGlyfTable.ContourList contour in m_contours)
            {
                count += contour.Count;
            }
            // Counts first so the list is allocated once, then copies the points in contour order
            // with their deltas unchanged.
            List<TtfGlyfTable.ContourPoint> points = new List<TtfGlyfTable.ContourPoint>(count);
            foreach (TtfGlyfTable.ContourList contour in m_contours)
            {
                foreach (TtfGlyfTable.ContourPoint point in contour)
                {
                    points.Add(point);
                }
            }
            return points.ToArray();
        }

        public byte[] GetInstructions()
        {
            // Path-derived glyphs carry no instructions, so this returns a new empty array on
            // every call.
            return new byte[0];
        }
    }

    /// <summary>
    /// Glyph outline data to be written.
    /// </summary>
    protected interface IGlyphData
    {
        FontBBox GetBounds();
        bool IsEmpty();
        int GetContourCount();
        /// <summary>
        /// In both implementations this returns one point count per contour, as many entries as
        /// GetContourCount reports, and ToGlyphs returns each point as a delta from the one before.
        /// </summary>
        ushort[] GetEndPointDeltas();
        TtfGlyfTable.ContourPoint[] ToGlyphs();
        byte[] GetInstructions();
    }
}
