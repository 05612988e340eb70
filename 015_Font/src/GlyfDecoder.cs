/// <summary>
/// Decodes transformed glyph data into glyf and loca tables
/// </summary>
internal sealed class GlyfDecoder
{
    /// <summary>
    /// Stream with glyph data
    /// </summary>
    private byte[] glyphBytes;

    /// <summary>
    /// Stream with push values
    /// </summary>
    private byte[] pushBytes;

    /// <summary>
    /// Stream with instructions
    /// </summary>
    private byte[] instructionBytes;

    /// <summary>
    /// Reader of glyph data
    /// </summary>
    private BigEndianReader glyphReader;

    /// <summary>
    /// Reader of push values
    /// </summary>
    private BigEndianReader pushReader;

    /// <summary>
    /// Reader of instructions
    /// </summary>
    private BigEndianReader instructionReader;

    /// <summary>
    /// Initializes a new instance of the GlyfDecoder.
    /// </summary>
    public GlyfDecoder(byte[] nglyfDataStream, byte[] nglyfPushStream, byte[] nglyfByteCodeStream)
    {
        glyphBytes = nglyfDataStream;
        pushBytes = nglyfPushStream;
        instructionBytes = nglyfByteCodeStream;
        glyphReader = new BigEndianReader(nglyfDataStream);
        pushReader = new BigEndianReader(nglyfPushStream);
        instructionReader = new BigEndianReader(nglyfByteCodeStream);
    }

    /// <summary>
    /// Decodes glyphs and builds glyph table
    /// </summary>
    /// <param name="numOfGlyphs">
    /// Count of Glyphs
    /// </param>
    /// <param name="table">
    /// Horizontal metrics
    /// </param>
    /// <returns>
    /// Glyph table
    /// </returns>
    public GlyphTableResult DecodeGlyphs(int numOfGlyphs, HorizontalMetricsTable table)
    {
        GlyphBase[] headers = ReadGlyphs(numOfGlyphs);

        uint totalLength = 0;
        bool longLoca = false;
        for (int gIndex = 0; gIndex < numOfGlyphs; gIndex++)
        {
            totalLength += (uint)((headers[gIndex].ComputeSize() + 4 - 1) & -4);

            if (totalLength / 2 > (uint)ushort.MaxValue)
            {
                longLoca = true;
                break;
            }
        }

        return BuildResult(headers, longLoca, table);
    }

    /// <summary>
    /// Initializes Glyph table
    /// </summary>
    /// <param name="glyphs">
    /// Glyphs
    /// </param>
    /// <param name="longLoca">
    /// True for long Loca table
    /// </param>
    /// <param name="table">
    /// Horizontal metrics
    /// </param>
    /// <returns>
    /// Glyph table
    /// </returns>
    private GlyphTableResult BuildResult(GlyphBase[] glyphs, bool longLoca, HorizontalMetricsTable table)
    {
        GlyphTableResult glyfTable;
        GlyphBase prevGlyph = glyphs[0];

        glyfTable = new GlyphTableResult();
        glyfTable.glyfData = BuildGlyfData(glyphs);
        glyfTable.useLongOffsets = longLoca;
        glyfTable.locaData = BuildLocaData(longLoca, glyphs);

        glyfTable.maxX = prevGlyph.maxX;
        glyfTable.maxY = prevGlyph.maxY;
        glyfTable.minX = prevGlyph.minX;
        glyfTable.minY = prevGlyph.minY;
        glyfTable.maxInstructionLength = (ushort)prevGlyph.instructions.Length;
        if (prevGlyph is SimpleGlyph)
        {
            glyfTable.maxContourCount = ((SimpleGlyph)prevGlyph).ContourCount;
        }

        short xmin = table.GetLeftSideBearing(0);
        ushort xmax = table.GetAdvanceWidth(0);
        short lsb = (short)(xmax - xmin - (prevGlyph.maxX - prevGlyph.minX));
        short rsb = (short)(xmin + (prevGlyph.maxX - prevGlyph.minX));
        glyfTable.minLeftSideBearing = xmin;
        glyfTable.minExtent = rsb;
        glyfTable.minRightSideBearing = lsb;
        glyfTable.maxAdvance = xmax;

        for (int gIndex = 1; gIndex < glyphs.Length; gIndex++)
        {
            prevGlyph = glyphs[gIndex];
            if (prevGlyph.maxX > glyfTable.maxX)
            {
                glyfTable.maxX = prevGlyph.maxX;
            }

            if (prevGlyph.maxY > glyfTable.maxY)
            {
                glyfTable.maxY = prevGlyph.maxY;
            }

            if (prevGlyph.minX < glyfTable.minX)
            {
                glyfTable.minX = prevGlyph.minX;
            }

            if (prevGlyph.minY < glyfTable.minY)
            {
                glyfTable.minY = prevGlyph.minY;
            }

            if (glyfTable.maxInstructionLength < prevGlyph.instructions.Length)
            {
                glyfTable.maxInstructionLength = (ushort)prevGlyph.instructions.Length;
            }

            if (prevGlyph is SimpleGlyph && ((SimpleGlyph)prevGlyph).ContourCount > glyfTable.maxContourCount)
            {
                glyfTable.maxContourCount = ((SimpleGlyph)prevGlyph).ContourCount;
            }

            xmin = table.GetLeftSideBearing(gIndex);
            xmax = table.GetAdvanceWidth(gIndex);
            lsb = (short)(xmax - xmin - (prevGlyph.maxX - prevGlyph.minX));
            rsb = (short)(xmin + (prevGlyph.maxX - prevGlyph.minX));
            if (xmin < glyfTable.minLeftSideBearing)
            {
                glyfTable.minLeftSideBearing = xmin;
            }

            if (lsb < glyfTable.minRightSideBearing)
            {
                glyfTable.minRightSideBearing = lsb;
            }

            if (xmax > glyfTable.maxAdvance)
            {
                glyfTable.maxAdvance = xmax;
            }

            if (rsb > glyfTable.minExtent)
            {
                glyfTable.minExtent = rsb;
            }
        }

        return glyfTable;
    }

    /// <summary>
    /// Init glyph table byte array
    /// </summary>
    /// <param name="glyphs">
    /// Glyphs
    /// </param>
    /// <returns>
    /// Glyph table data
    /// </returns>
    private static byte[] BuildGlyfData(GlyphBase[] glyphs)
    {
        int totalLength = 0;
        foreach (GlyphBase glyf in glyphs)
        {
            totalLength += (glyf.ComputeSize() + 4 - 1) & -4;
        }

        byte[] result = new byte[totalLength];
        BigEndianWriter2 w = new BigEndianWriter2(result);
        foreach (GlyphBase glyf in glyphs)
        {
            glyf.Serialize(w);
            int pad = ((glyf.ComputeSize() + 4 - 1) & -4) - glyf.ComputeSize();
            w.SetPosition(w.GetPosition() + pad);
        }

        return result;
    }

    /// <summary>
    /// Init loca table byte array
    /// </summary>
    /// <param name="longLoca">
    /// True for long Loca table
    /// </param>
    /// <param name="glyphs">
    /// Glyph info
    /// </param>
    /// <returns>
    /// Array of bytes
    /// </returns>
    private static byte[] BuildLocaData(bool longLoca, GlyphBase[] glyphs)
    {
        byte[] loca = new byte[(glyphs.Length + 1) * (longLoca ? 4 : 2)];

        BigEndianWriter2 w = new BigEndianWriter2(loca);
        uint offset = 0;
        for (int gIndex = 0; gIndex <= glyphs.Length; gIndex++)
        {
            if (longLoca)
            {
                w.Write(offset);
            }
            else
            {
                w.WriteUInt16((ushort)(offset / 2));
            }

            offset += (uint)(gIndex < glyphs.Length ? (glyphs[gIndex].ComputeSize() + 4 - 1) & -4 : 0);
        }

        return loca;
    }

    /// <summary>
    /// Read Glyphs from glyph data stream
    /// </summary>
    /// <param name="numOfGlyphs">Number of glyphs</param>
    /// <returns>Glyph header array</returns>
    private GlyphBase[] ReadGlyphs(int numOfGlyphs)
    {
        GlyphBase[] glyphs = new GlyphBase[numOfGlyphs];
        for (int gIndex = 0; gIndex < numOfGlyphs; gIndex++)
        {
            short nContours = this.glyphReader.ReadInt16();
            if (nContours >= 0)
            {
                glyphs[gIndex] = this.ReadSimpleGlyph(nContours);
            }
            else
            {
                glyphs[gIndex] = this.ReadCompositeGlyph();
            }
        }

        if (this.glyphReader.GetPosition() != this.glyphReader.GetLength())
        {
            throw new System.InvalidOperationException(StringDecoder.GetString(1905220319));
        }

        if (this.pushReader.GetPosition() != this.pushReader.GetLength())
        {
            throw new System.InvalidOperationException(StringDecoder.GetString(1905220356));
        }

        if (this.instructionReader.GetPosition() != this.instructionReader.GetLength())
        {
            throw new System.InvalidOperationException(StringDecoder.GetString(1905220406));
        }

        this.glyphReader.SetPosition(0);
        this.pushReader.SetPosition(0);
        this.instructionReader.SetPosition(0);
        return glyphs;
    }

    /// <summary>
    /// Reads complex glyph
    /// </summary>
    /// <returns>Read glyph</returns>
    private SimpleGlyph ReadCompositeGlyph()
    {
        SimpleGlyph cGlyph = new SimpleGlyph();
        cGlyph.minX = glyphReader.ReadInt16();
        cGlyph.minY = glyphReader.ReadInt16();
        cGlyph.maxX = glyphReader.ReadInt16();
        cGlyph.maxY = this.glyphReader.ReadInt16();

        int offset = this.glyphReader.GetPosition();

        // skip all component records
        ushort flagT;
        do
        {
            cGlyph.ContourCount++;
            flagT = this.glyphReader.ReadUInt16();
            this.glyphReader.SetPosition(this.glyphReader.GetPosition() + 2);

            // WORDS
            if ((flagT & (1 << 0)) == (1 << 0))
            {
                this.glyphReader.SetPosition(this.glyphReader.GetPosition() + 4);
            }
            else
            {
                this.glyphReader.SetPosition(this.glyphReader.GetPosition() + 2);
            }

            // Scale values
            if ((flagT & (1 << 3)) == (1 << 3))
            {
                this.glyphReader.SetPosition(this.glyphReader.GetPosition() + 2);
            }
            else if ((flagT & (1 << 6)) == (1 << 6))
            {
                this.glyphReader.SetPosition(this.glyphReader.GetPosition() + 4);
            }
            else if ((flagT & (1 << 7)) == (1 << 7))
            {
                this.glyphReader.SetPosition(this.glyphReader.GetPosition() + 8);
            }
        }
        while ((flagT & (1 << 5)) == (1 << 5));

        cGlyph.payload = new byte[this.glyphReader.GetPosition() - offset];

        System.Buffer.BlockCopy(glyphBytes, offset, cGlyph.payload, 0, cGlyph.payload.Length);

        if ((flagT & (1 << 8)) == (1 << 8))
        {
            this.ReadInstructions(cGlyph);
        }

        return cGlyph;
    }

    /// <summary>
    /// Reads simple glyph
    /// </summary>
    /// <param name="nContours">Count of contours</param>
    /// <returns>Read glyph</returns>
    private CompositeGlyph2 ReadSimpleGlyph(short nContours)
    {
        CompositeGlyph2 glyph;
        ushort numPoints;
        int i, j;
        PointDelta ttcBounds;
        ttcBounds = default(PointDelta);
        ttcBounds.X = short.MaxValue;
        ttcBounds.Y = short.MaxValue;

        PointDelta temp;
        temp = default(PointDelta);
        temp.X = short.MinValue;
        temp.Y = short.MinValue;

        bool needReadBox = false;

        if (nContours == short.MaxValue)
        {
            nContours = glyphReader.ReadInt16();
            ttcBounds.X = glyphReader.ReadInt16();
            ttcBounds.Y = glyphReader.ReadInt16();
            temp.X = glyphReader.ReadInt16();
            temp.Y = glyphReader.ReadInt16();
            needReadBox = true;
        }

        glyph = new CompositeGlyph2();
        glyph.contourCount = nContours;
        glyph.endPoints = new ushort[nContours];
        numPoints = 0;
        for (int cIndex = 0; cIndex < nContours; cIndex++)
        {
            ushort lastOffsetByte = ReadUInt255(glyphReader);
            numPoints += lastOffsetByte;
            glyph.endPoints[cIndex] = numPoints;
        }

        if (numPoints > 0 || nContours > 0)
        {
            numPoints++;
        }

        glyph.payload = new byte[numPoints];
        glyph.xDeltas = new short[numPoints];
        glyph.yDeltas = new short[numPoints];

        byte[] flagBytes = new byte[numPoints];
        for (i = 0; i < numPoints; i++)
        {
            flagBytes[i] = glyphReader.ReadByte();
        }

        PointDelta curPoint = default(PointDelta);
        for (j = 0; j < numPoints; j++)
        {
            byte calcFlag;

            // recompute X and Y
            PointDelta point = DecodeTriplet(flagBytes[j], out calcFlag);
            glyph.payload[j] = calcFlag;
            glyph.xDeltas[j] = point.X;
            glyph.yDeltas[j] = point.Y;
            curPoint.X += point.X;
            curPoint.Y += point.Y;
            if (!needReadBox)
            {
                if (ttcBounds.X > curPoint.X)
                {
                    ttcBounds.X = curPoint.X;
                }

                if (ttcBounds.Y > curPoint.Y)
                {
                    ttcBounds.Y = curPoint.Y;
                }

                if (temp.X < curPoint.X)
                {
                    temp.X = curPoint.X;
                }

                if (temp.Y < curPoint.Y)
                {
                    temp.Y = curPoint.Y;
                }
            }
        }

        glyph.minX = ttcBounds.X;
        glyph.minY = ttcBounds.Y;
        glyph.maxX = temp.X;
        glyph.maxY = temp.Y;

        if (nContours > 0)
        {
            this.ReadInstructions(glyph);
        }

        return glyph;
    }

    /// <summary>
    /// Reads instructions from byte stream
    /// </summary>
    /// <param name="glyph">Glyph info</param>
    /// <exception cref="System.IndexOutOfRangeException">Incorrect value of array</exception>
    private void ReadInstructions(GlyphBase glyph)
    {
        // 0 read lengths
        int i;
        byte[] inst;
        int insLen;
        ushort len = ReadUInt255(glyphReader);
        ushort ttcInsCount = ReadUInt255(glyphReader);

        // 1 read instructions data;
        if (len > 0)
        {
            byte[] ttcInst = EncodePushes(ReadPushValues(len));

            inst = new byte[ttcInst.Length + ttcInsCount];

            i = 0;
            for (; i < ttcInst.Length; i++)
            {
                inst[i] = ttcInst[i];
            }

            for (; i < inst.Length; i++)
            {
                inst[i] = instructionReader.ReadByte();
            }
        }
        else
        {
            inst = new byte[ttcInsCount];

            for (insLen = 0; insLen < ttcInsCount; insLen++)
            {
                inst[insLen] = instructionReader.ReadByte();
            }
        }

        glyph.instructions = inst;
    }

    /// <summary>
    /// Convert push values to push instructions
    /// </summary>
    /// <param name="array">Input array</param>
    /// <returns>Byte array</returns>
    private byte[] EncodePushes(short[] array)
    {
        int i = 0;
        System.Collections.Generic.List<byte> resultList = new System.Collections.Generic.List<byte>();
        while (i < array.Length)
        {
            resultList.AddRange(EncodePushRun(ref i, array));
        }

        return resultList.ToArray();
    }

    /// <summary>
    /// Encodes one run of byte or word push values
    /// </summary>
    /// <param name="i">Current index, moved past the run</param>
    /// <param name="array">Push values</param>
    /// <returns>Push instruction bytes</returns>
    private byte[] EncodePushRun(ref int i, short[] array)
    {
        bool isFlag = false;
        int oldIndex = i;
        System.Collections.Generic.List<byte> temp = new System.Collections.Generic.List<byte>(array.Length * 2);
        while (i < array.Length && i - oldIndex < 255)
        {
            if (!isFlag)
            {
                if (array[i] >= 0 && array[i] <= 255)
                {
                    Append(temp, (byte)array[i]);
                }
                else
                {
                    if (oldIndex != i)
                    {
                        break;
                    }

                    isFlag = true;
                    Append(temp, array[i]);
                }
            }
            else
            {
                if (array[i] < 0 || array[i] > 255)
                {
                    Append(temp, array[i]);
                }
                else
                {
                    break;
                }
            }

            i++;
        }

        byte len = (byte)(i - oldIndex);

        // a run of consecutive values of the same kind (bytes or words) was found
        byte head;
        if (isFlag)
        {
            head = len <= 8 ? (byte)(0xb8 + len - 1) : (byte)0x41;
        }
        else
        {
            head = len <= 8 ? (byte)(0xb0 + len - 1) : (byte)0x40;
        }

        temp.Insert(0, head);
        if (len > 8)
        {
            temp.Insert(1, len);
        }

        return temp.ToArray();
    }

    private static void Append(System.Collections.Generic.List<byte> array, byte input)
    {
        array.Add(input);
    }

    private static void Append(System.Collections.Generic.List<byte> array, short input)
    {
        array.Add((byte)(input >> 8));
        array.Add((byte)input);
    }

    /// <summary>
    /// Reads push values from the push stream
    /// </summary>
    /// <param name="length">Count of values</param>
    /// <returns>Push values</returns>
    private short[] ReadPushValues(int length)
    {
        int i;
        short[] resArray = new short[length];

        i = 0;
        while (i < length)
        {
            if (pushReader.GetPosition() >= pushBytes.Length)
            {
                throw new System.InvalidOperationException();
            }

            byte offs = pushBytes[pushReader.GetPosition()];
            if (offs == 251)
            {
                if (i < 2 || i + 3 > length)
                {
                    throw new System.InvalidOperationException();
                }

                short value = resArray[i - 2];
                int position;
                position = pushReader.GetPosition();
                pushReader.SetPosition(position + 1);
                resArray[i++] = value;
                resArray[i++] = Read255Int16(pushReader);
                resArray[i++] = value;
            }
            else if (offs == 252)
            {
                if (i < 2 || i + 5 > length)
                {
                    throw new System.InvalidOperationException();
                }

                short value = resArray[i - 2];
                int position;
                position = pushReader.GetPosition();
                pushReader.SetPosition(position + 1);
                resArray[i++] = value;
                resArray[i++] = Read255Int16(pushReader);
                resArray[i++] = value;
                resArray[i++] = Read255Int16(pushReader);
                resArray[i++] = value;
            }
            else
            {
                resArray[i++] = Read255Int16(pushReader);
            }
        }

        return resArray;
    }

    /// <summary>
    /// Decodes coordinate and returns its offset value
    /// </summary>
    /// <param name="flag">Flag</param>
    /// <param name="xy">On curve flag of the point</param>
    /// <returns>Offset value</returns>
    private PointDelta DecodeTriplet(byte flag, out byte xy)
    {
        xy = 0;
        if ((flag & (1 << 7)) == 0)
        {
            xy |= 1;
        }

        CodeTable.CodeEntry header = CodeTable.GetEntry(flag & 0x7f);

        byte k;

        int x;

        int y;

        k = (byte)(header.Level - 1);
        y = 0;

        for (int counterK = 0; counterK < k; counterK++)
        {
            y <<= 8;
            y |= this.glyphReader.ReadByte();
        }

        x = y >> (k * 8) - header.PrimaryBits;
        x &= (1 << header.PrimaryBits) - 1;

        y = y >> (k * 8) - header.PrimaryBits - header.SecondaryBits;
        y &= (1 << header.SecondaryBits) - 1;

        x += header.Start;
        y += header.Step;

        if (header.HasLowBit)
        {
            x = -x;
        }

        if (header.HasHighBit)
        {
            y = -y;
        }

        return new PointDelta((short)x, (short)y);
    }

    /// <summary>
    /// Reads word from input stream
    /// </summary>
    /// <param name="input">Input stream</param>
    /// <returns>Word</returns>
    private static ushort ReadUInt255(BigEndianReader input)
    {
        ushort result = 0;
        byte be = input.ReadByte();
        if (be == 253)
        {
            result = input.ReadByte();
            result <<= 8;
            result |= input.ReadByte();
        }
        else if (be == 255)
        {
            result = (ushort)(input.ReadByte() + 253);
        }
        else if (be == 254)
        {
            result = (ushort)(input.ReadByte() + 2 * 253);
        }
        else
        {
            result = be;
        }

        return result;
    }

    /// <summary>
    /// Reads signed value from byte stream
    /// </summary>
    /// <param name="input">Byte stream</param>
    /// <returns>Read short</returns>
    private static short Read255Int16(BigEndianReader input)
    {
        byte be = input.ReadByte();
        short result;
        if (be == 253)
        {
            result = (short)((ushort)(input.ReadByte() << 8) | input.ReadByte());
        }
        else
        {
            sbyte sign = 1;

            // SignedBytes
            if (be == 250)
            {
                sign = -1;
                be = input.ReadByte();
            }

            if (be == 255)
            {
                result = (short)(input.ReadByte() + 250);
            }
            else if (be == 254)
            {
                result = (short)(input.ReadByte() + 2 * 250);
            }
            else
            {
                result = be;
            }

            result *= sign;
        }

        return result;
    }

    /// <summary>
    /// Information about composite glyph
    /// </summary>
    private sealed class SimpleGlyph : GlyphBase
    {
        /// <summary>
        /// Count of components
        /// </summary>
        public ushort ContourCount;

        /// <summary>
        /// Initializes a new instance of the SimpleGlyph.
        /// </summary>
        public SimpleGlyph()
        {
            this.contourCount = -1;
        }

        /// <summary>
        /// Saves this information to stream
        /// </summary>
        /// <param name="output">Save to this stream</param>
        public override void Serialize(BigEndianWriter2 output)
        {
            output.Write(this.contourCount);
            output.Write(this.minX);
            output.Write(this.minY);
            output.Write(this.maxX);
            output.Write(this.maxY);

            for (int index = 0; index < this.payload.Length; index++)
            {
                output.Write(this.payload[index]);
            }

            output.WriteUInt16((ushort)this.instructions.Length);

            for (int index = 0; index < this.instructions.Length; index++)
            {
                output.Write(this.instructions[index]);
            }
        }
    }

    /// <summary>
    /// Basic information of glyph
    /// </summary>
    private abstract class GlyphBase
    {
        /// <summary>
        /// Number of contours (-1 for composite glyph)
        /// </summary>
        public short contourCount;

        /// <summary>
        /// Minimal x
        /// </summary>
        public short minX;

        /// <summary>
        /// Minimal y
        /// </summary>
        public short minY;

        /// <summary>
        /// Maximum x
        /// </summary>
        public short maxX;

        /// <summary>
        /// Maximum y
        /// </summary>
        public short maxY;

        /// <summary>
        /// Glyph data
        /// </summary>
        public byte[] payload;

        /// <summary>
        /// Glyph instructions
        /// </summary>
        public byte[] instructions;

        /// <summary>
        /// Saves Glyph to stream
        /// </summary>
        /// <param name="output">Save to this stream</param>
        public abstract void Serialize(BigEndianWriter2 output);

        /// <summary>
        /// Initializes a new instance of the GlyphBase.
        /// </summary>
        protected GlyphBase()
        {
            instructions = emptyInstructions;
        }

        /// <summary>
        /// Empty instructions
        /// </summary>
        private static byte[] emptyInstructions = new byte[0];

        /// <summary>
        /// Length of this glyph with correction (sizeof(Glyph header) = 10)
        /// </summary>
        /// <returns>Glyph byte length</returns>
        public virtual int ComputeSize()
        {
            return (10 + this.payload.Length) + 2 + this.instructions.Length;
        }
    }

    /// <summary>
    /// Glyph with contours
    /// </summary>
    private sealed class CompositeGlyph2 : GlyphBase
    {
        /// <summary>
        /// End point offsets
        /// </summary>
        public ushort[] endPoints;

        /// <summary>
        /// Array of X offset
        /// </summary>
        public short[] xDeltas;

        /// <summary>
        /// Array of Y offset
        /// </summary>
        public short[] yDeltas;

        /// <summary>
        /// Gets Length of point data
        /// </summary>
        /// <returns>Length of glyph data</returns>
        public override int ComputeSize()
        {
            if (this.contourCount <= 0)
            {
                return 0;
            }
            else
            {
                return (10 + (this.endPoints.Length * 2) + 2) + this.instructions.Length + this.payload.Length + (this.xDeltas.Length * 2) + (this.yDeltas.Length * 2);
            }
        }

        /// <summary>
        /// Save to stream
        /// </summary>
        /// <param name="output">Stream to save</param>
        public override void Serialize(BigEndianWriter2 output)
        {
            if (this.contourCount > 0)
            {
                output.Write(this.contourCount);
                output.Write(this.minX);
                output.Write(this.minY);
                output.Write(this.maxX);
                output.Write(this.maxY);

                for (int index = 0; index < this.endPoints.Length; index++)
                {
                    output.WriteUInt16(this.endPoints[index]);
                }

                output.WriteUInt16((ushort)this.instructions.Length);

                for (int index = 0; index < this.instructions.Length; index++)
                {
                    output.Write(this.instructions[index]);
                }

                for (int index = 0; index < this.payload.Length; index++)
                {
                    output.Write(this.payload[index]);
                }

                for (int index = 0; index < this.xDeltas.Length; index++)
                {
                    output.Write(this.xDeltas[index]);
                }

                for (int index = 0; index < this.yDeltas.Length; index++)
                {
                    output.Write(this.yDeltas[index]);
                }
            }
        }
    }

    /// <summary>
    /// Coordinates in glyph
    /// </summary>
    private struct PointDelta
    {
        /// <summary>
        /// X coordinate
        /// </summary>
        public short X;

        /// <summary>
        /// Y coordinate
        /// </summary>
        public short Y;

        /// <summary>
        /// Initializes a new instance of the PointDelta.
        /// </summary>
        public PointDelta(short x, short y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Written glyf table
    /// </summary>
    internal sealed class GlyphTableResult
    {
        /// <summary>
        /// Glyf table
        /// </summary>
        public byte[] glyfData;

        /// <summary>
        /// True if Loca table is long
        /// </summary>
        public bool useLongOffsets;

        /// <summary>
        /// Loca table
        /// </summary>
        public byte[] locaData;

        /// <summary>
        /// Max x-coordinate
        /// </summary>
        public short maxX;

        /// <summary>
        /// Max y-coordinate
        /// </summary>
        public short maxY;

        /// <summary>
        /// Minimal x-coordinate
        /// </summary>
        public short minX;

        /// <summary>
        /// Min y-coordinate
        /// </summary>
        public short minY;

        /// <summary>
        /// Max length of glyph instructions
        /// </summary>
        public ushort maxInstructionLength;

        /// <summary>
        /// Count of component glyphs
        /// </summary>
        public ushort maxContourCount;

        /// <summary>
        /// Min left side bearing
        /// </summary>
        public short minLeftSideBearing;

        /// <summary>
        /// Min right side bearing
        /// </summary>
        public short minRightSideBearing;

        /// <summary>
        /// Max advance width
        /// </summary>
        public ushort maxAdvance;

        /// <summary>
        /// Max extent
        /// </summary>
        public short minExtent;
    }
}
