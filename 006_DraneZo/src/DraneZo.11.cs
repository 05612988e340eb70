/// <summary>
/// This class maps named entries to settings. For some of them it also appends the value plus a
/// config offset, followed by a marker, to an in-memory stream.
/// </summary>
internal sealed class CommandWriter : ReaderBase, IMemoryBuffer
{
    private System.IO.MemoryStream stream;

    private System.Collections.Generic.List<int> offsets;

    private bool isDirty;

    private bool writeOutput;

    private SlotBlock config;

    private ScanSettings settings;

    public CommandWriter(IDocumentPartFactory factory, ScanSettings settings, bool writeOutput) : base(factory)
    {
        this.settings = settings;
        stream = new System.IO.MemoryStream();
        offsets = new System.Collections.Generic.List<int>();
        this.writeOutput = writeOutput;
    }

    public System.IO.MemoryStream Stream
    {
        get { return stream; }
    }

    public System.Collections.Generic.List<int> Offsets
    {
        get { return offsets; }
    }

    public bool IsDirty
    {
        get { return isDirty; }
        set { isDirty = value; }
    }

    /// <summary>
    /// A null name, or a name that matches none of the keys, is ignored and reads nothing. Each
    /// handler reads the exact number of operands for its key, so operand consumption depends on
    /// this dispatch.
    /// </summary>
    public override void Process(string name, SequenceCursor cursor)
    {
        if (name == null)
        {
            return;
        }

        if (name == StringDecoder2.GetString(1580670036))
        {
            ApplyLayerVisible();
        }
        else if (name == StringDecoder2.GetString(1580571682))
        {
            ApplyLayerLocked();
        }
        else if (name == StringDecoder2.GetString(1580571844))
        {
            ApplyLayerOrder();
        }
        else if (name == StringDecoder2.GetString(1580571839))
        {
            ApplyLayerClip();
        }
        else if (name == StringDecoder2.GetString(1580571697))
        {
            ApplyLayerBlend();
        }
        else if (name == StringDecoder2.GetString(1580571861))
        {
            ApplyViewport();
        }
        else if (name == StringDecoder2.GetString(1580571899))
        {
            ApplyLayerOpacity();
        }
        else if (name == StringDecoder2.GetString(1580572520))
        {
            ApplyLayerName();
        }
        else if (name == StringDecoder2.GetString(1580725533))
        {
            WriteLayerHeader();
        }
        else if (name == StringDecoder2.GetString(1580571784))
        {
            WriteLayerFooter();
        }
        else if (name == StringDecoder2.GetString(1580572541))
        {
            WriteLayerMask();
        }
        else if (name == StringDecoder2.GetString(1580571656))
        {
            WriteLayerBounds();
        }
        else if (name == StringDecoder2.GetString(1580572469))
        {
            ApplyLayerTint();
        }
        else if (name == StringDecoder2.GetString(1580572629))
        {
            ApplyLayerHidden();
        }
        else if (name == StringDecoder2.GetString(1580572431))
        {
            ApplyLayerLink();
        }
        else if (name == StringDecoder2.GetString(1580572659))
        {
            ApplyLayerFlags();
        }
        else if (name == StringDecoder2.GetString(1580572571))
        {
            ApplyLayerPath();
        }
        else if (name == StringDecoder2.GetString(1580572613))
        {
            ApplyLayerMode();
        }
        else if (name == StringDecoder2.GetString(1580572578))
        {
            ApplyLayerStyle();
        }
        else if (name == StringDecoder2.GetString(1580572494))
        {
            ApplyTransform();
        }
        else if (name == StringDecoder2.GetString(1580572441))
        {
            ApplyLayerSpacing();
        }
        else if (name == StringDecoder2.GetString(1580572244))
        {
            ApplyLayerGuide();
        }
        else if (name == StringDecoder2.GetString(1580572505))
        {
            ApplyLayerCrop();
        }
        else if (name == StringDecoder2.GetString(1580572646))
        {
            ApplyLayerSmoothing();
        }
        else if (name == StringDecoder2.GetString(1580572256))
        {
            NoOperation();
        }
        else if (name == StringDecoder2.GetString(1580572172))
        {
            ApplyCanvasSize();
        }
        else if (name == StringDecoder2.GetString(1580572233))
        {
            ApplyLayerDepth();
        }
        else if (name == StringDecoder2.GetString(1580572166))
        {
            ApplyLayerAlpha();
        }
        else if (name == StringDecoder2.GetString(1580572459))
        {
            ApplyLayerPosition();
        }
        else if (name == StringDecoder2.GetString(1580571801))
        {
            ApplyLayerScale();
        }
        else if (name == StringDecoder2.GetString(1580571678))
        {
            ApplyLayerRotation();
        }
        else if (name == StringDecoder2.GetString(1580571692))
        {
            WriteTextBlock();
        }
        else if (name == StringDecoder2.GetString(1580571822))
        {
            WriteImageBlock();
        }
        else if (name == StringDecoder2.GetString(1580571882))
        {
            ApplyLayerMarker();
        }
    }

    public void ApplyLayerVisible()
    {
        settings.SetStartRow(ReadInt());
    }

    public void ApplyLayerLocked()
    {
        settings.SetEndRow(ReadInt());
    }

    public void ApplyLayerOrder()
    {
        settings.SetEndColumn(ReadInt());
    }

    public void ApplyLayerClip()
    {
        settings.SetStartChannel(ReadInt());
    }

    public void ApplyLayerBlend()
    {
        settings.SetEndChannel(ReadInt());
    }

    /// <summary>
    /// Four doubles are read and passed to the box in reverse order, so the last value read becomes
    /// the first argument. Changing the read order changes which edge each value sets.
    /// </summary>
    public void ApplyViewport()
    {
        double a = GetNode().ehbt();
        double b = GetNode().ehbt();
        double c = GetNode().ehbt();
        double d = GetNode().ehbt();
        settings.SetPalette(new BoundingBox2(d, c, b, a));
    }

    public void ApplyLayerOpacity()
    {
        settings.SetMode(ReadInt());
    }

    public void ApplyLayerName()
    {
        settings.SetWeights(ReadDoubles());
    }

    /// <summary>
    /// When writeOutput is set, GetConfig must already return a block, because its offset field is
    /// dereferenced. The value stored in settings is the raw one, while the bytes written are the
    /// value plus the config offset, followed by a one-byte marker.
    /// </summary>
    public void WriteLayerHeader()
    {
        long a = ReadInt();
        settings.SetStartTicks(a);
        if (writeOutput)
        {
            byte[] b = CborReader.EncodeInt((int)a + GetConfig().cutc);
            Stream.Write(b, 0, b.Length);
            Stream.WriteByte(15);
            IsDirty = true;
        }
    }

    public void WriteLayerFooter()
    {
        long a = ReadInt();
        settings.SetEndTicks(a);
        if (writeOutput)
        {
            byte[] b = CborReader.EncodeInt((int)a + GetConfig().cutb);
            Stream.Write(b, 0, b.Length);
            Stream.WriteByte(16);
            IsDirty = true;
        }
    }

    public void WriteLayerMask()
    {
        long a = ReadInt();
        settings.SetLowerBound(a);
        if (writeOutput)
        {
            byte[] b = CborReader.EncodeInt((int)a + GetConfig().cute);
            Stream.Write(b, 0, b.Length);
            Stream.WriteByte(17);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Two ints are read. The first is kept as the previous value and is the one re-emitted with
    /// its offset. The second only sets the upper bound.
    /// </summary>
    public void WriteLayerBounds()
    {
        uint a = (uint)ReadInt();
        long b = ReadInt();
        settings.SetUpperBound(b);
        settings.SetPreviousValue(a);
        if (writeOutput)
        {
            byte[] c = CborReader.EncodeInt((int)a + GetConfig().cutg);
            Stream.Write(c, 0, c.Length);
            Stream.WriteByte(18);
            IsDirty = true;
        }
    }

    public void ApplyLayerTint()
    {
        settings.SetStartColumn(ReadInt());
    }

    public void ApplyLayerHidden()
    {
        double a = GetNode().ehbt();
        settings.SetIsEnabled(System.Convert.ToBoolean(a));
    }

    public void ApplyLayerLink()
    {
        settings.SetPosition(ReadInt());
    }

    public void ApplyLayerFlags()
    {
        settings.SetMinimumTime(ReadInt());
    }

    public void ApplyLayerPath()
    {
        settings.SetMaximumTime(ReadInt());
    }

    public void ApplyLayerMode()
    {
        settings.SetFrameCount(ReadInt());
    }

    public void ApplyLayerStyle()
    {
        settings.SetLevel(ReadInt());
    }

    /// <summary>
    /// Six doubles are read and stored in reverse order, so the first value read ends up as the
    /// last matrix element.
    /// </summary>
    public void ApplyTransform()
    {
        double a = GetNode().ehbt();
        double b = GetNode().ehbt();
        double c = GetNode().ehbt();
        double d = GetNode().ehbt();
        double e = GetNode().ehbt();
        double f = GetNode().ehbt();
        settings.SetSource(new AffineMatrix6(new double[] { f, e, d, c, b, a }));
    }

    public void ApplyLayerSpacing()
    {
        settings.SetRowCount(ReadInt());
    }

    public void ApplyLayerGuide()
    {
        settings.SetLastValue(ReadInt());
    }

    public void ApplyLayerCrop()
    {
        settings.SetRowOffset(ReadInt());
    }

    public void ApplyLayerSmoothing()
    {
        settings.SetFormat(ReadInt());
    }

    public void NoOperation()
    {
    }

    /// <summary>
    /// Values are assigned in reverse read order: the third value read sets the column offset and
    /// the first sets the tile index. The settings are then marked as initialized.
    /// </summary>
    public void ApplyCanvasSize()
    {
        int a = ReadInt();
        int b = ReadInt();
        int c = ReadInt();
        settings.SetColumnOffset(c);
        settings.SetFrameIndex(b);
        settings.SetTileIndex(a);
        settings.SetIsInitialized(true);
    }

    public void ApplyLayerDepth()
    {
        settings.SetColumnIndex(ReadInt());
    }

    public void ApplyLayerAlpha()
    {
        settings.SetChannelCount(ReadInt());
    }

    public void ApplyLayerPosition()
    {
        settings.SetBitDepth(ReadInt());
    }

    public void ApplyLayerScale()
    {
        settings.SetBufferSize(ReadInt());
    }

    public void ApplyLayerRotation()
    {
        settings.SetPriority(ReadInt());
    }

    /// <summary>
    /// This write is followed by a two-byte marker, unlike the single-byte markers used by the
    /// header, footer, mask and bounds writes.
    /// </summary>
    public void WriteTextBlock()
    {
        int a = ReadInt();
        settings.SetMinimumValue(a);
        if (writeOutput)
        {
            byte[] b = CborReader.EncodeInt(a + GetConfig().cutf);
            Stream.Write(b, 0, b.Length);
            Stream.WriteByte(12);
            Stream.WriteByte(36);
            IsDirty = true;
        }
    }

    public void WriteImageBlock()
    {
        int a = ReadInt();
        settings.SetMaximumValue(a);
        if (writeOutput)
        {
            byte[] b = CborReader.EncodeInt(a + GetConfig().cutd);
            Stream.Write(b, 0, b.Length);
            Stream.WriteByte(12);
            Stream.WriteByte(37);
            IsDirty = true;
        }
    }

    public void ApplyLayerMarker()
    {
        settings.SetTimeout(ReadInt());
    }

    public SlotBlock GetConfig()
    {
        return config;
    }

    public void SetConfig(SlotBlock a)
    {
        config = a;
    }
}

internal sealed class FloatOption : FlaggedTextBase
{
    private float value;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197675);
    }

    public float GetValue()
    {
        return value;
    }

    public void SetValue(float a)
    {
        value = a;
    }

    /// <summary>
    /// The parsed text skips the first two characters and the last character. For a text of length
    /// 7, the four characters starting at index 2 are parsed.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string a)
    {
        ParseFlag(a);
        value = float.Parse(a.Substring(2, a.Length - 1 - 2), NumberFormatterBase.bbsu);
        return 0;
    }

    /// <summary>
    /// The size is applied only within 0.1 to 576 inclusive, and a value outside that range is
    /// skipped silently. Anti-aliasing is set from the enabled flag either way.
    /// </summary>
    public override void Accept(IGraphicsContext3 a)
    {
        if (value >= 0.1f && value <= 576f)
        {
            a.GetFontState().__ncb573bc125c447ef96c21ca6(value, GetEnabled());
        }

        a.SetAntiAlias(GetEnabled());
    }

    public override string ToString()
    {
        string a = FormatNumber(value, NumberFormatterBase.TwoDigitFormat);
        string b = string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581197693).Replace(StringDecoder2.GetString(1580711850), a));
        return __n0cecd2443fe30c25c69e0bfa(b);
    }
}

internal sealed class DataBlock3 : BinaryRecord10
{
    internal ChunkRecord2 layout;

    internal TableBlock palette;

    internal BinaryFormat glyphs;

    internal FileRecord fileRecord;

    internal RecordParser table;

    internal RecordSequence extra;

    internal PackedHeader3 header = new PackedHeader3();

    public DataBlock3()
    {
    }

    public static RecordFilter CreateHeader()
    {
        RecordFilter a = new RecordFilter();
        a.SetSecondShort(15);
        a.SetFirstShort(0);
        a.SetInt(61442);
        return a;
    }

    /// <summary>
    /// The container must open with its own header or reading fails. After that, each optional
    /// sub-record is read only if its header matches at the current position, in this fixed order.
    /// A sub-record that is absent stays null.
    /// </summary>
    protected override void ReadContent(System.IO.BinaryReader a)
    {
        if (!RecordFilter.Matches(CreateHeader(), a))
        {
            throw new System.FormatException(StringDecoder2.GetString(1579472298));
        }

        header.ReadFrom(a);
        if (RecordFilter.Matches(ChunkRecord2.CreateDefaultHeader(), a))
        {
            layout = new ChunkRecord2();
            layout.ReadFrom(a);
        }

        if (RecordFilter.Matches(TableBlock.CreateHeader3(), a))
        {
            palette = new TableBlock();
            palette.ReadFrom(a);
        }

        if (RecordFilter.Matches(BinaryFormat.CreateHeader2(), a))
        {
            glyphs = new BinaryFormat();
            glyphs.ReadFrom(a);
        }

        if (RecordFilter.Matches(FileRecord.CreateDefaultHeader(), a))
        {
            fileRecord = new FileRecord();
            fileRecord.ReadFrom(a);
        }

        if (RecordFilter.Matches(RecordParser.ReadRecord(a), a))
        {
            table = new RecordParser();
            table.ReadFrom(a);
        }

        if (RecordFilter.Matches(RecordSequence.CreateHeader(), a))
        {
            extra = new RecordSequence();
            extra.Read(a);
        }
    }

    /// <summary>
    /// The header is written once as a placeholder and patched after the body, because the body
    /// length is only known after every optional sub-record has been written.
    /// </summary>
    protected override void WriteContent(System.IO.BinaryWriter a)
    {
        // The header is rebuilt on each write, so any header that was read earlier is replaced
        // here.
        header = CreateHeader().Build();
        long b = a.BaseStream.Position;
        header.__nc8fb41e595cffe61f801d7f9(a);
        // Sub-records are written in the same order that ReadContent probes for them. Reordering
        // these blocks would make a written record unreadable, because each probe only checks at
        // the current position.
        if (layout != null)
        {
            layout.__nc8fb41e595cffe61f801d7f9(a);
        }

        if (palette != null)
        {
            palette.__nc8fb41e595cffe61f801d7f9(a);
        }

        if (glyphs != null)
        {
            glyphs.__nc8fb41e595cffe61f801d7f9(a);
        }

        if (fileRecord != null)
        {
            fileRecord.__nc8fb41e595cffe61f801d7f9(a);
        }

        if (table != null)
        {
            table.__nc8fb41e595cffe61f801d7f9(a);
        }

        if (extra != null)
        {
            extra.Write(a);
        }

        // The header is patched with the body length, which leaves out its own 8 bytes. If the
        // header starts at 100 and writing ends at 160, the stored length is 160 - 100 - 8 = 52.
        // The stream is then put back at the end, so later writes follow the record.
        long c = a.BaseStream.Position;
        a.BaseStream.Position = b;
        header.SetExtra(c - b - 8L);
        header.__nc8fb41e595cffe61f801d7f9(a);
        a.BaseStream.Position = c;
    }
}

internal sealed class TimedRecord : BinaryRecord10
{
    private long timestamp;

    private CacheEntry3 options = new CacheEntry3();

    public TimedRecord()
    {
    }

    public TimedRecord(long a, int b, bool c, bool d)
    {
        timestamp = a;
        options.SetValue(b);
        options.SetFlagA(c);
        options.SetFlagB(d);
    }

    public long GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(long a)
    {
        timestamp = a;
    }

    public CacheEntry3 GetOptions()
    {
        return options;
    }

    public void SetOptions(CacheEntry3 a)
    {
        options = a;
    }

    /// <summary>
    /// The timestamp is read as an unsigned 32-bit value after the options, and it is written back
    /// through a 32-bit write. A long that needs more than 32 bits does not round-trip.
    /// </summary>
    protected override void ReadContent(System.IO.BinaryReader a)
    {
        GetOptions().ReadFrom(a);
        SetTimestamp(BinaryHelper.ReadUInt32(a));
    }

    protected override void WriteContent(System.IO.BinaryWriter a)
    {
        GetOptions().__nc8fb41e595cffe61f801d7f9(a);
        BinaryHelper.WriteInt32(a, GetTimestamp());
    }
}

internal sealed class SpongeHasher
{
    private readonly int outputBits;

    private readonly int stateBits;

    private readonly int capacity;

    private readonly int rounds;

    private readonly int rate;

    private BitVector state;

    private readonly byte[] buffer;

    private int bufferedBits;

    private int totalBits;

    private KeccakPermutation permutation;

    /// <summary>
    /// The state is always 1600 bits, and the rate is 1600 minus the capacity. With a capacity of
    /// 512, the rate is 1088 bits and the buffer holds 136 bytes.
    /// </summary>
    internal SpongeHasher(int a, int b, int c)
    {
        outputBits = a;
        capacity = b;
        stateBits = 1600;
        rounds = c;
        rate = stateBits - b;
        buffer = new byte[rate / 8];
        state = new BitVector(stateBits);
        permutation = new KeccakPermutation(c);
    }

    private void Reset()
    {
        System.Array.Clear(buffer, 0, buffer.Length);
        bufferedBits = 0;
        totalBits = 0;
        state.ClearAll();
    }

    /// <summary>
    /// Byte input is accepted only while the buffered bits are byte-aligned, which means it cannot
    /// follow an AbsorbBits call that left a partial byte.
    /// </summary>
    internal void Absorb(byte[] a, int b, int c)
    {
        if (bufferedBits % 8 != 0)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580949006));
        }

        int d;
        int e = bufferedBits / 8;
        int f = rate / 8;
        int g;
        int h = f - e;
        // Input that does not complete the current block is only buffered, and no permutation
        // runs.
        if (c < h)
        {
            System.Array.Copy(a, b, buffer, e, c);
            bufferedBits += c * 8;
            totalBits += c * 8;
            return;
        }

        d = 0;
        // This step completes the partly filled buffer and permutes it before any whole blocks are
        // taken straight from the input.
        if (e > 0)
        {
            System.Array.Copy(a, b, buffer, e, h);
            d += h;
            BitVector i = new BitVector(buffer);
            state.Xor(i);
            state = permutation.Permute(stateBits, rounds, state);
        }

        g = c - d;
        while (g >= f)
        {
            BitVector j = BitVector.FromBytes(a, b + d, f);
            state.Xor(j);
            state = permutation.Permute(stateBits, rounds, state);
            d += f;
            g = c - d;
        }

        // Whatever is left, always fewer bytes than one block, starts a fresh buffer at offset
        // zero.
        System.Array.Copy(a, b + d, buffer, 0, g);
        bufferedBits = g * 8;
        totalBits += c * 8;
    }

    /// <summary>
    /// The bit count is assumed to be at most 8, since only one byte slot is written on each side
    /// of a block boundary.
    /// </summary>
    internal void AbsorbBits(int a, int b)
    {
        int c, d, e;
        if (bufferedBits + b < rate)
        {
            int f = (1 << b) - 1;
            buffer[bufferedBits / 8] = (byte)(a & f);
            bufferedBits += b;
        }
        else if (bufferedBits + b == rate)
        {
            int g = (1 << b) - 1;
            buffer[bufferedBits / 8] = (byte)(a & g);
            BitVector h = new BitVector(buffer, rate, 0);
            state.Xor(h);
            state = permutation.Permute(stateBits, rounds, state);
            bufferedBits = 0;
        }
        else
        {
            c = rate - bufferedBits;
            e = b - c;
            d = (1 << c) - 1;
            buffer[bufferedBits / 8] = (byte)(a & d);
            BitVector i = new BitVector(buffer, rate, 0);
            state.Xor(i);
            state = permutation.Permute(stateBits, rounds, state);
            bufferedBits = 0;
            d = (1 << e) - 1;
            buffer[0] = (byte)(a >> c & d);
            bufferedBits += e;
        }

        totalBits += b;
    }

    /// <summary>
    /// This method pads the final block and permutes the state. When the padding does not fit in
    /// the current block, an extra block is permuted, and its last bit is set. Afterwards the state
    /// is reset, so the instance can hash again.
    /// </summary>
    internal byte[] Finish()
    {
        int a = CyclicMath.WrapIndex(totalBits, rate);
        BitVector b;
        if (a + bufferedBits == rate)
        {
            b = new BitVector(buffer, bufferedBits, a);
            b[bufferedBits] = true;
            b[b.GetLength() - 1] = true;
        }
        else
        {
            b = new BitVector(buffer, bufferedBits, 1);
            b[b.GetLength() - 1] = true;
            state.Xor(b);
            state = permutation.Permute(stateBits, rounds, state);
            b = new BitVector(rate);
            b[b.GetLength() - 1] = true;
        }

        state.Xor(b);
        state = permutation.Permute(stateBits, rounds, state);
        byte[] c = SqueezeOutput(state, stateBits, rounds, rate, outputBits, permutation).ToByteArray();
        Reset();
        return c;
    }

    /// <summary>
    /// The input is split into blocks whose size is the state size minus the capacity, and each
    /// block is absorbed into a zero state before output is squeezed.
    /// </summary>
    internal static BitVector Squeeze(BitVector a, int b, int c, int d, int e)
    {
        int f = c - d;
        int g;
        BitVector h;
        int i, j;
        KeccakPermutation k = new KeccakPermutation(e);
        BitVector l = CyclicMath.MarkWrappedEnds(a, f);
        j = l.GetLength() / f;
        BitVector[] m = new BitVector[j];
        for (g = 0; g < j; g++)
        {
            m[g] = l.Slice(g * f, f);
        }

        h = new BitVector(c);
        for (i = 0; i < j; i++)
        {
            h.Xor(m[i]);
            h = k.Permute(c, e, h);
        }

        return SqueezeOutput(h, c, e, f, b, k);
    }

    /// <summary>
    /// Rate-sized slices are concatenated, with a permutation between them, until enough bits
    /// exist. The result is then trimmed to the requested output length.
    /// </summary>
    private static BitVector SqueezeOutput(BitVector a, int b, int c, int d, int e, KeccakPermutation f)
    {
        BitVector g = new BitVector(0);
        while (true)
        {
            g = BitVector.Concat(g, a.Slice(0, d));
            if (e <= g.GetLength())
            {
                return g.Slice(0, e);
            }

            a = f.Permute(b, c, a);
        }
    }
}
