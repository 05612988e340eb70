/*
 * Rebuilds a TrueType-style glyph table, meaning padded glyph records plus an offset index, from
 * three separate byte streams. The glyph stream holds contour counts, point flags, coordinate
 * triplets and sizes; the push stream holds compactly encoded push values; and the instruction
 * stream holds raw instruction bytes. BuildGlyphInfo first calls readGlyphs, which parses every
 * glyph, requires all three streams to be consumed exactly, and rewinds them. It then picks 16- or
 * 32-bit offsets from the padded total size. createGlyphInfo serializes the glyphs, builds the
 * offsets, and aggregates bounds, instruction and component maxima, and bearing extremes from the
 * metrics table.
 */
using System;
using System.Collections.Generic;

/// <summary>
///  Rebuilds glyph data from transformed glyph, push and instruction streams
/// </summary>
internal sealed class GlyphDataBuilder
{
    #region Fields
    /// <summary>
    /// The raw arrays are kept beside their readers because readCompositeGlyph copies bytes
    /// straight from glyphStreamData and readPushValues peeks into pushStreamData.
    /// </summary>
    byte[] glyphStreamData;
    byte[] pushStreamData;
    byte[] instructionStreamData;
    BigEndianReader2 glyphStream;
    BigEndianReader2 pushStream;
    BigEndianReader2 instructionStream;
    #endregion

    #region Methods

    #region Public methods
    public GlyphDataBuilder(byte[] glyphStreamData, byte[] pushStreamData, byte[] instructionStreamData)
    {
        this.glyphStreamData = glyphStreamData;
        this.pushStreamData = pushStreamData;
        this.instructionStreamData = instructionStreamData;
        glyphStream = new BigEndianReader2(glyphStreamData);
        pushStream = new BigEndianReader2(pushStreamData);
        instructionStream = new BigEndianReader2(instructionStreamData);
    }

    public GlyphInfo BuildGlyphInfo(int numGlyphs, LookupTable metrics)
    {
        // readGlyphs throws if any stream has bytes left over, so nothing below runs on partly
        // consumed data.
        GlyphBase[] glyphs = readGlyphs(numGlyphs);
        uint offsetSize = 0;
        bool bigOffset = false;

        for (int i = 0; i < numGlyphs; i++)
        {
            // Short offsets store offset/2 in 16 bits, so long offsets are needed once half the
            // running padded total exceeds 65535. For example, a total of 131072 gives 65536,
            // which forces long offsets.
            if (offsetSize / 2 > 65535)
            {
                bigOffset = true;
                break;
            }

            // Rounds each length up to a multiple of 4 with (n+3)&~3, so 13 becomes 16 and 16
            // stays 16.
            offsetSize += (uint)(((glyphs[i].GetByteLength() + 4 - 1) & (~(4 - 1))));
        }
        // The loop tests before adding, so this repeat catches a total that only crosses the limit
        // with the last glyph.
        if (offsetSize / 2 > 65535)
        {
            bigOffset = true;
        }
        return createGlyphInfo(glyphs, bigOffset, metrics);
    }

    private GlyphInfo createGlyphInfo(GlyphBase[] glyphs, bool bigOffset, LookupTable metrics)
    {
        GlyphInfo info;
        // Glyph 0 seeds every aggregate, so numGlyphs must be at least 1; an empty array fails on
        // this index.
        GlyphBase glyph = glyphs[0];
        info = new GlyphInfo();
        info.Data = buildGlyphData(glyphs);
        info.UseLongOffsets = bigOffset;
        info.Offsets = buildOffsets(bigOffset, glyphs);
        info.XMax = glyph.XMax;
        info.YMax = glyph.YMax;
        info.XMin = glyph.XMin;
        info.YMin = glyph.YMin;
        info.MaxInstructionLength = (ushort)glyph.Instructions.Length;
        CompositeGlyph composite = glyph as CompositeGlyph;
        if (composite != null)
        {
            info.ComponentCount = composite.ComponentCount;
        }

        //Generating measures
        short leftBearing = metrics.GetSignedValue(0);
        ushort advanceWidth = metrics.GetUnsignedValue(0);
        // The right bearing is advance minus left bearing minus width, and the extent is left
        // bearing plus width. For example, advance 600, left bearing 50 and width 500 give 50 and
        // 550; the short casts truncate larger results.
        short rightBearing = (short)(advanceWidth - leftBearing - (glyph.XMax - glyph.XMin));
        short extent = (short)(leftBearing + (glyph.XMax - glyph.XMin));

        info.MinLeftBearing = leftBearing;
        // MaxLeftBearing receives advance widths and MaxRightBearing receives extents, and the
        // loop below keeps their maxima.
        info.MaxLeftBearing = advanceWidth;
        info.MinRightBearing = rightBearing;
        info.MaxRightBearing = extent;

        // The loop starts at 1 because glyph 0 has already set every aggregate.
        for (int i = 1; i < glyphs.Length; i++)
        {
            glyph = glyphs[i];
            if (glyph.XMax > info.XMax)
            {
                info.XMax = glyph.XMax;
            }
            if (glyph.YMax > info.YMax)
            {
                info.YMax = glyph.YMax;
            }
            if (glyph.XMin < info.XMin)
            {
                info.XMin = glyph.XMin;
            }
            if (glyph.YMin < info.YMin)
            {
                info.YMin = glyph.YMin;
            }
            if (info.MaxInstructionLength < glyph.Instructions.Length)
            {
                info.MaxInstructionLength = (ushort)glyph.Instructions.Length;
            }
            if (glyph is CompositeGlyph && ((CompositeGlyph)glyph).ComponentCount > info.ComponentCount)
            {
                info.ComponentCount = ((CompositeGlyph)glyph).ComponentCount;
            }

            // Metrics are indexed by glyph position, so the table must hold at least as many
            // entries as there are glyphs.
            leftBearing = metrics.GetSignedValue(i);
            advanceWidth = metrics.GetUnsignedValue(i);
            rightBearing = (short)(advanceWidth - leftBearing - (glyph.XMax - glyph.XMin));
            extent = (short)(leftBearing + (glyph.XMax - glyph.XMin));

            if (leftBearing < info.MinLeftBearing)
            {
                info.MinLeftBearing = leftBearing;
            }
            if (rightBearing < info.MinRightBearing)
            {
                info.MinRightBearing = rightBearing;
            }
            if (advanceWidth > info.MaxLeftBearing)
            {
                info.MaxLeftBearing = advanceWidth;
            }
            if (extent > info.MaxRightBearing)
            {
                info.MaxRightBearing = extent;
            }
        }
        return info;
    }

    private static byte[] buildGlyphData(GlyphBase[] glyphs)
    {
        // The first pass totals the padded sizes so the output array is allocated once at its
        // final length.
        int offSet = 0;
        foreach (GlyphBase element in glyphs)
        {
            offSet += (((element.GetByteLength() + 4 - 1) & (~(4 - 1))));
        }
        byte[] data = new byte[offSet];
        BufferWriter buff = new BufferWriter(data);
        foreach (GlyphBase glyph in glyphs)
        {
            glyph.WriteTo(buff);
            // Skips the padding bytes; they stay zero because the array is freshly allocated, and
            // each glyph starts on a 4-byte boundary.
            int size = ((glyph.GetByteLength() + 4 - 1) & (~(4 - 1))) - glyph.GetByteLength();
            buff.SetPosition(buff.GetPosition() + size);
        }
        return data;
    }

    private static byte[] buildOffsets(bool bigOffset, GlyphBase[] glyphs)
    {
        // The index holds one more entry than there are glyphs, and the last entry marks the end
        // of the data. For example, padded lengths 16 and 0 give short entries 0, 8, 8.
        byte[] indexData = new byte[(glyphs.Length + 1) * (bigOffset ? 4 : 2)];
        BufferWriter buff = new BufferWriter(indexData);
        uint offset = 0;
        for (int i = 0; i <= glyphs.Length; i++)
        {
            if (bigOffset)
            {
                buff.WriteUInt32(offset);
            }
            else
            {
                buff.WriteUInt16((ushort)(offset / 2));
            }
            // No length is added after the final entry, which is written on the last pass.
            offset += (uint)(i < glyphs.Length ? ((glyphs[i].GetByteLength() + 4 - 1) & (~(4 - 1))) : 0);
        }
        return indexData;
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Reads all glyphs from the glyph stream
    /// </summary>
    /// <param name="numGlyphs">Number of glyphs that will be parsed</param>
    /// <returns>Array of glyphs</returns>
    private GlyphBase[] readGlyphs(int numGlyphs)
    {
        GlyphBase[] glyphs = new GlyphBase[numGlyphs];
        for (int k = 0; k < numGlyphs; k++)
        {
            short contourCount = glyphStream.ReadInt16();
            // A negative contour count marks a composite glyph; zero or more marks a simple one.
            glyphs[k] = contourCount < 0 ? (GlyphBase)readCompositeGlyph() : readSimpleGlyph(contourCount);
        }
        // Each stream must end exactly where parsing stopped; a count mismatch anywhere shows up
        // here as leftover bytes.
        if (glyphStream.GetPosition() != glyphStream.GetLength())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580591417));
        }
        if (pushStream.GetPosition() != pushStream.GetLength())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580591568));
        }
        if (instructionStream.GetPosition() != instructionStream.GetLength())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580591494));
        }
        // All three readers are left at position 0 after a successful parse.
        glyphStream.SetPosition(0);
        pushStream.SetPosition(0);
        instructionStream.SetPosition(0);
        return glyphs;
    }

    private CompositeGlyph readCompositeGlyph()
    {
        CompositeGlyph glyph = new CompositeGlyph();
        // Composites carry an explicit bounding box; simple glyphs may compute theirs from points.
        glyph.XMin = glyphStream.ReadInt16();
        glyph.YMin = glyphStream.ReadInt16();
        glyph.XMax = glyphStream.ReadInt16();
        glyph.YMax = glyphStream.ReadInt16();
        // Records where the component records start, so their raw bytes can be copied unchanged
        // afterwards.
        int offset = glyphStream.GetPosition();
        ushort flags;

        // Each pass skips one component record: flags, the glyph index, then 4 argument bytes when
        // bit 0 is set or 2 otherwise. Scale data follows as 2 bytes for bit 3, 4 bytes for bit 6
        // or 8 bytes for bit 7. The loop continues while bit 5 marks more components.
        do
        {
            glyph.ComponentCount++;
            flags = glyphStream.ReadUInt16();
            // glyph index
            glyphStream.SetPosition(glyphStream.GetPosition() + 2);
            // arguments
            if ((flags & 1) == 1)
            {
                glyphStream.SetPosition(glyphStream.GetPosition() + 4);
            }
            else
            {
                glyphStream.SetPosition(glyphStream.GetPosition() + 2);
            }
            // scale
            if ((flags & 8) == 8)
            {
                glyphStream.SetPosition(glyphStream.GetPosition() + 2);
            }
            else if ((flags & 64) == 64)
            {
                glyphStream.SetPosition(glyphStream.GetPosition() + 4);
            }
            else if ((flags & 128) == 128)
            {
                glyphStream.SetPosition(glyphStream.GetPosition() + 8);
            }
        } while ((flags & 32) == 32);
        // Data holds only the component records; the bounding box and contour count are written
        // separately by WriteTo.
        glyph.Data = new byte[glyphStream.GetPosition() - offset];

        Buffer.BlockCopy(glyphStreamData, offset, glyph.Data, 0, glyph.Data.Length);
        // Bit 256 of the last component's flags decides whether instructions follow.
        if ((flags & 256) == 256)
        {
            readInstructions(glyph);
        }

        return glyph;
    }

    private SimpleGlyph readSimpleGlyph(short contourCount)
    {
        SimpleGlyph glyph;
        ushort pointCount;
        Point16 position;
        Point16 delta;
        Point16 min = default(Point16);
        min.X = 32767;
        min.Y = 32767;
        Point16 max = default(Point16);
        max.X = -32768;
        max.Y = -32768;
        bool explicitBounds = false;
        // A contour count of 32767 is an escape: the real count and an explicit bounding box
        // follow in the stream.
        if (contourCount == 32767)
        {
            contourCount = glyphStream.ReadInt16();
            min.X = glyphStream.ReadInt16();
            min.Y = glyphStream.ReadInt16();
            max.X = glyphStream.ReadInt16();
            max.Y = glyphStream.ReadInt16();
            explicitBounds = true;
        }
        glyph = new SimpleGlyph();
        glyph.ContourCount = contourCount;
        glyph.EndPoints = new ushort[contourCount];
        pointCount = 0;
        byte[] flagBytes;
        // End points are running sums of 255UInt16 steps. For example, steps 3 and 4 give end
        // points 3 and 7, and the increment below turns this into a point count of 8.
        for (int i = 0; i < contourCount; i++)
        {
            ushort step = read255UInt16(glyphStream);
            pointCount += step;
            glyph.EndPoints[i] = pointCount;
        }
        // Turns the last point index into a count; a glyph with no contours gets no points.
        if (pointCount > 0 || contourCount > 0)
        {
            pointCount++;
        }
        // Data receives one flag byte per point, which holds only the on-curve bit.
        glyph.Data = new byte[pointCount];
        glyph.XCoords = new short[pointCount];
        glyph.YCoords = new short[pointCount];
        // All flag bytes come first in the glyph stream, and the triplet bytes read by
        // decodeTriplet follow them.
        flagBytes = new byte[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            flagBytes[i] = glyphStream.ReadByte();
        }
        position = default(Point16);
        for (int i = 0; i < pointCount; i++)
        {
            byte onCurve;
            // The deltas are stored as they are; absolute positions are accumulated only to
            // compute the bounds.
            delta = decodeTriplet(flagBytes[i], out onCurve);
            glyph.Data[i] = onCurve;
            glyph.XCoords[i] = delta.X;
            glyph.YCoords[i] = delta.Y;
            position.X += delta.X;
            position.Y += delta.Y;
            // An explicit bounding box from the escape form overrides any bounds computed from the
            // points.
            if (!explicitBounds)
            {
                if (min.X > position.X)
                {
                    min.X = position.X;
                }
                if (min.Y > position.Y)
                {
                    min.Y = position.Y;
                }
                if (max.X < position.X)
                {
                    max.X = position.X;
                }
                if (max.Y < position.Y)
                {
                    max.Y = position.Y;
                }
            }
        }
        // With zero points the bounds keep their starting values, XMin and YMin 32767 and XMax and
        // YMax -32768.
        glyph.XMin = min.X;
        glyph.YMin = min.Y;
        glyph.XMax = max.X;
        glyph.YMax = max.Y;
        // Glyphs without contours read no instruction counts, so their stream bytes are never
        // consumed for them.
        if (contourCount > 0)
        {
            readInstructions(glyph);
        }
        return glyph;
    }

    private void readInstructions(GlyphBase glyph)
    {
        byte[] instructions;
        // Both counts come from the glyph stream, while the push values and instruction bytes come
        // from the other two streams.
        ushort pushCount = read255UInt16(glyphStream);
        ushort codeSize = read255UInt16(glyphStream);
        if (pushCount > 0)
        {
            // The decoded push values are turned back into push opcodes and placed before the
            // codeSize bytes taken from the instruction stream.
            byte[] pushCode = encodePushes(readPushValues(pushCount));
            instructions = new byte[pushCode.Length + codeSize];
            int i = 0;
            for (; i < pushCode.Length; i++)
            {
                instructions[i] = pushCode[i];
            }
            for (; i < instructions.Length; i++)
            {
                instructions[i] = instructionStream.ReadByte();
            }
        }
        else
        {
            instructions = new byte[codeSize];
            for (int i = 0; i < codeSize; i++)
            {
                instructions[i] = instructionStream.ReadByte();
            }
        }
        glyph.Instructions = instructions;
    }

    private byte[] encodePushes(short[] values)
    {
        int index = 0;
        List<byte> code = new List<byte>();
        while (index < values.Length)
        {
            // Each encodePushRun call consumes at least one value, so this loop always advances.
            code.AddRange(encodePushRun(ref index, values));
        }
        return code.ToArray();
    }

    /// <summary>
    /// Groups consecutive values into one push instruction, a byte run while values fit 0..255 and
    /// a word run while they do not. Runs of 1–8 use opcodes 176+n-1 (bytes) or 184+n-1 (words);
    /// longer runs use 64 or 65 followed by a count byte. For example, values 1, 2, 300 become 177,
    /// 1, 2, then 184, 1, 44.
    /// </summary>
    private byte[] encodePushRun(ref int index, short[] values)
    {
        bool words = false;
        int start = index;
        List<byte> code = new List<byte>(values.Length * 2);
        while (index < values.Length)
        {
            // Runs stop at 255 values because the long form's count is a single byte.
            if (index - start == 255)
            {
                break;
            }
            if (!words)
            {
                if (values[index] < 0 || values[index] > 255)
                {
                    // A word value ends a byte run that already holds values, and it starts its
                    // own run on the next call.
                    if (start != index)
                    {
                        break;
                    }
                    words = true;
                    addValue(code, values[index]);
                }
                else
                {
                    addValue(code, (byte)values[index]);
                }
            }
            else
            {
                // A word run ends at the first value that fits in a byte.
                if (values[index] >= 0 && values[index] <= 255)
                {
                    break;
                }
                addValue(code, values[index]);
            }
            index = index + 1;
        }
        // count is at least 1 here, so the 1–8 opcode forms never underflow.
        byte count = (byte)(index - start);
        byte opcode;
        if (words)
        {
            opcode = count <= 8 ? (byte)(184 + count - 1) : (byte)65;
        }
        else
        {
            opcode = count <= 8 ? (byte)(176 + count - 1) : (byte)64;
        }
        code.Insert(0, opcode);
        if (count > 8)
        {
            code.Insert(1, count);
        }
        return code.ToArray();
    }

    private static void addValue(List<byte> code, byte value)
    {
        code.Add(value);
    }

    private static void addValue(List<byte> code, short value)
    {
        // Words are written big-endian, high byte first.
        code.Add((byte)(value >> 8));
        code.Add((byte)value);
    }

    /// <summary>
    /// Reads push values from the push stream.
    /// </summary>
    /// <param name="len">Number of values to read.</param>
    /// <returns>The values read</returns>
    private short[] readPushValues(int len)
    {
        short[] values = new short[len];
        int i = 0;
        while (i < len)
        {
            short val;
            int currentPos;
            // The code peeks at the next byte through the raw array without advancing the reader;
            // only ordinary values and the code bytes get consumed.
            if (pushStream.GetPosition() >= pushStreamData.Length)
            {
                throw new InvalidOperationException("Invalid push stream data.");
            }
            byte b3 = pushStreamData[pushStream.GetPosition()];
            // Code 251 repeats the value two positions back around one new value. For example,
            // with …, 5, 7 already read and a new value of 9, it appends 5, 9, 5, which requires
            // two earlier values and room for three.
            if (b3 == 251)
            {
                if (i < 2 || i + 3 > len)
                {
                    throw new InvalidOperationException("Invalid push stream data.");
                }
                val = values[i - 2];
                currentPos = pushStream.GetPosition();
                pushStream.SetPosition(currentPos + 1);
                values[i++] = val;
                values[i++] = read255Int16(pushStream);
                values[i++] = val;
            }
            else if (b3 == 252)
            {
                // Code 252 works the same way with two new values, A, B, A, C, A, which needs room
                // for five.
                if (i < 2 || i + 5 > len)
                {
                    throw new InvalidOperationException("Invalid push stream data.");
                }
                val = values[i - 2];
                currentPos = pushStream.GetPosition();
                pushStream.SetPosition(currentPos + 1);
                values[i++] = val;
                values[i++] = read255Int16(pushStream);
                values[i++] = val;
                values[i++] = read255Int16(pushStream);
                values[i++] = val;
            }
            else
            {
                // Any other byte starts an ordinary signed value.
                values[i++] = read255Int16(pushStream);
            }
        }
        return values;
    }

    private Point16 decodeTriplet(byte flag, out byte onCurve)
    {
        // A clear bit 7 marks the point as on-curve, so onCurve ends up 1 or 0.
        onCurve = 0;
        if ((flag & 128) == 0)
        {
            onCurve = (byte)(onCurve | 1);
        }
        // The low 7 bits select a table entry; cesr minus 1 payload bytes are read, since cesr
        // counts the flag byte too.
        BlockSizeTable.BlockInfo info = BlockSizeTable.GetBlockInfo(flag & 127);
        int dx;
        int dy;
        int bits;
        byte len = (byte)(info.cesr - 1);
        bits = 0;
        for (int i = 0; i < len; i++)
        {
            bits <<= 8;
            bits |= glyphStream.ReadByte();
        }
        // dx takes the top cess bits and dy the next cest bits, and then offsets and signs are
        // applied. For example, with 2 bytes and 8-bit fields, dx is the first byte and dy the
        // second.
        dx = bits >> len * 8 - info.cess;
        dx &= (1 << info.cess) - 1;
        dy = bits >> len * 8 - info.cess - info.cest;
        dy &= (1 << info.cest) - 1;
        dx += info.cesu;
        dy += info.cesv;
        if (info.cesw)
        {
            dx = -dx;
        }
        if (info.cesx)
        {
            dy = -dy;
        }
        return new Point16((short)dx, (short)dy);
    }

    /// <summary>
    /// Variable-length unsigned value: byte 253 is followed by a big-endian word, 255 adds the next
    /// byte to 253, 254 adds it to 506, and 0..252 stand for themselves. For example, 254 followed
    /// by 10 gives 516.
    /// </summary>
    private static ushort read255UInt16(BigEndianReader2 buff)
    {
        ushort val = 0;
        byte b0 = buff.ReadByte();
        if (b0 == 253)
        {
            val = buff.ReadByte();
            val = (ushort)(val << 8);
            val = (ushort)(val | buff.ReadByte());
        }
        else if (b0 == 255)
        {
            val = (ushort)(buff.ReadByte() + 253);
        }
        else if (b0 == 254)
        {
            val = (ushort)(buff.ReadByte() + 506);
        }
        else
        {
            val = (ushort)b0;
        }
        return val;
    }

    /// <summary>
    /// Signed variant: a 250 prefix negates, 255 adds the next byte to 250, 254 adds it to 500, and
    /// 253 reads a big-endian word with no sign step. For example, 250, 255, 4 gives -254.
    /// </summary>
    private static short read255Int16(BigEndianReader2 buff)
    {
        short num = 0;
        byte b = buff.ReadByte();
        if (b == 253)
        {
            num = buff.ReadByte();
            num <<= 8;
            num |= buff.ReadByte();
            return (short)num;
        }
        else
        {
            sbyte sign = 1;

            if (b == 250)
            {
                sign = -1;
                b = buff.ReadByte();
            }
            if (b == 255)
            {
                num = (short)(buff.ReadByte() + 250);
            }
            else if (b == 254)
            {
                num = (short)(buff.ReadByte() + 500);
            }
            else
            {
                num = (short)b;
            }
            num *= sign;
        }
        return num;
    }
    #endregion

    #region nested classes
    private struct Point16
    {
        public short X { get; set; }
        public short Y { get; set; }

        public Point16(short x, short y)
        {
            X = x;
            Y = y;
        }
    }

    private sealed class SimpleGlyph : GlyphBase
    {
        public ushort[] EndPoints;
        public short[] XCoords;
        public short[] YCoords;

        /// <summary>
        /// Counts a 10-byte header, 2 bytes per end point, 2 for the instruction length, the
        /// instructions, one flag byte per point and 2 bytes per x and per y. For example, 1
        /// contour, 4 points and 5 instruction bytes total 39, padded to 40.
        /// </summary>
        public override int GetByteLength()
        {
            if (ContourCount <= 0)
            {
                return 0;
            }
            return 10 + EndPoints.Length * 2 + 2 + Instructions.Length + Data.Length + XCoords.Length * 2 + YCoords.Length * 2;
        }

        public override void WriteTo(BufferWriter writer)
        {
            // Glyphs with no contours write nothing, matching their length of 0, so consecutive
            // offsets come out equal.
            if (ContourCount > 0)
            {
                writer.WriteInt16(ContourCount);
                writer.WriteInt16(XMin);
                writer.WriteInt16(YMin);
                writer.WriteInt16(XMax);
                writer.WriteInt16(YMax);
                for (int i = 0; i < EndPoints.Length; i++)
                {
                    writer.WriteUInt16(EndPoints[i]);
                }
                writer.WriteUInt16((ushort)Instructions.Length);
                for (int i = 0; i < Instructions.Length; i++)
                {
                    writer.WriteByte(Instructions[i]);
                }
                for (int i = 0; i < Data.Length; i++)
                {
                    writer.WriteByte(Data[i]);
                }
                // Coordinates are written as full 16-bit deltas, consistent with flag bytes that
                // carry only the on-curve bit.
                for (int i = 0; i < XCoords.Length; i++)
                {
                    writer.WriteInt16(XCoords[i]);
                }
                for (int i = 0; i < YCoords.Length; i++)
                {
                    writer.WriteInt16(YCoords[i]);
                }
            }
        }
    }

    private abstract class GlyphBase
    {
        public short ContourCount;
        public short XMin;
        public short YMin;
        public short XMax;
        public short YMax;
        public byte[] Data;
        public byte[] Instructions;

        public abstract void WriteTo(BufferWriter writer);

        protected GlyphBase()
        {
            // Defaults to a shared empty array so length calculations and writes need no null
            // check when no instructions are read.
            Instructions = EmptyInstructions;
        }

        private static byte[] EmptyInstructions = new byte[0];

        /// <summary>
        /// The base length covers composites: a 10-byte header, the copied component records, 2
        /// bytes for the instruction length, and the instructions.
        /// </summary>
        public virtual int GetByteLength()
        {
            return 10 + Data.Length + 2 + Instructions.Length;
        }
    }

    private sealed class CompositeGlyph : GlyphBase
    {
        public ushort ComponentCount;

        public CompositeGlyph()
        {
            // A contour count of -1 is written out, so readers of the rebuilt data see the glyph
            // as composite.
            ContourCount = -1;
        }

        public override void WriteTo(BufferWriter writer)
        {
            writer.WriteInt16(ContourCount);
            writer.WriteInt16(XMin);
            writer.WriteInt16(YMin);
            writer.WriteInt16(XMax);
            writer.WriteInt16(YMax);
            for (int i = 0; i < Data.Length; i++)
            {
                writer.WriteByte(Data[i]);
            }
            // The instruction length is always written, so it appears in the output even when it
            // is 0.
            writer.WriteUInt16((ushort)Instructions.Length);
            for (int i = 0; i < Instructions.Length; i++)
            {
                writer.WriteByte(Instructions[i]);
            }
        }
    }

    internal sealed class GlyphInfo
    {
        public byte[] Data;
        public bool UseLongOffsets;
        public byte[] Offsets;
        public short XMax;
        public short YMax;
        public short XMin;
        public short YMin;
        public ushort MaxInstructionLength;
        public ushort ComponentCount;
        public short MinLeftBearing;
        public short MinRightBearing;
        public ushort MaxLeftBearing;
        public short MaxRightBearing;
    }

    #endregion

    #endregion
}
