/*
 * Builds ColorState2 values from small big-endian byte blocks and creates the colour tables they
 * use. Parse reads a six-byte header, then anchor-specific parameters, and finally attaches a
 * table from CreateCodec or CreateGrid as the state's emitter. The Load methods each fill one
 * further part of an existing state from a separate block, leaving the state unchanged when the
 * block has the wrong size. CreateFromBytes, CreateRamp, CreateForSize and CopyTable build or copy
 * tables on their own.
 */
using System;
using System.IO;

internal sealed class ProfileParser
{
    /// <summary>
    /// Only kinds -3 and 3 set an emitter and anchor; any other kind leaves both as the new state
    /// has them, and the phase is then read from that emitter.
    /// </summary>
    public static ColorState2 CreateFromKind(int kind)
    {
        ColorState2 result = new ColorState2(true);

        if (kind == -3)
        {
            result.SetEmitter(new DefaultPalette());
            result.SetAnchor(PixelFormat3.Srgb);
        }
        else if (kind == 3)
        {
            result.SetEmitter(new ColorPalette5());
            result.SetAnchor(PixelFormat3.Rgb);
        }

        // The phase becomes the number of items in the chosen palette.
        result.SetPhase(result.GetEmitter().GetCount());
        return result;
    }

    public static ColorState2 Parse(byte[] data)
    {
        ColorState2 result = new ColorState2(false);

        // Null input returns null rather than an empty state.
        if (data == null)
            return null;

        ReaderAdapter reader = new ReaderAdapter(new MemoryStream(data));

        PixelFormat3 anchor;
        ArrayHolder table;
        int phase, step;
        // Header bytes are anchor, finish, phase, step and two check bytes that must both equal
        // step; for example 8, 4, 4, 4 in bytes 2 to 5 passes, while a last byte of 5 throws.
        int format = reader.ReadByte() & 255;
        result.SetAnchor((PixelFormat3)format);
        int finish = reader.ReadByte() & 255;
        result.SetFinish((ColorType2)finish);
        phase = reader.ReadByte() & 255;
        result.SetPhase(phase);
        step = reader.ReadByte() & 255;
        result.SetStep(step);
        int check1 = reader.ReadByte() & 255;
        int check2 = reader.ReadByte() & 255;

        if (step != check1 || step != check2)
            throw new SystemException(StringDecoder2.GetString(1581242561));

        // Each parameter reader compares the total stream length with 6, the header size, to tell
        // a header-only block from one carrying parameters; anchors other than these four read
        // nothing further.
        anchor = result.GetAnchor();
        if (anchor == PixelFormat3.Rgb || anchor == PixelFormat3.Srgb)
        {
            ReadLinearParams(result, reader);
        }
        else if (anchor == PixelFormat3.Lab)
        {
            ReadDefaultParams(result, reader);
        }
        else if (anchor == PixelFormat3.CalGray)
        {
            ReadTableParams(result, reader);
        }
        else if (anchor == PixelFormat3.CalRgb)
        {
            ReadCurveParams(result, reader);
        }

        table = null;
        anchor = result.GetAnchor();
        // Rgb and Srgb with a phase of at most 8 get a fixed palette; everything else gets a grid
        // over the bounds, which stays unfilled unless the phase is at least 8.
        if ((anchor == PixelFormat3.Rgb || anchor == PixelFormat3.Srgb) && phase <= 8)
            table = CreateCodec(phase, result.GetAnchor());
        else
            table = CreateGrid(phase, result.GetMinX(), result.GetMaxX(), result.GetMinY(), result.GetMaxY(), result.GetMinZ(), result.GetMaxZ());

        // Indexed and Default finishes use the phase as offset; others use three times the step,
        // so step 4 gives 12.
        if (result.GetFinish() == ColorType2.Indexed || result.GetFinish() == ColorType2.Default)
            table.SetOffset(result.GetPhase());
        else
            table.SetOffset(3 * result.GetStep());

        result.SetEmitter(table);
        return result;
    }

    public static void LoadTables(byte[] data, ColorState2 state)
    {
        // Blocks shorter than 7 or longer than 32768 bytes are ignored. After a skipped first
        // byte, byte 1 gives the chunk count, and each chunk is a big-endian width and height
        // followed by width times height sample bytes.
        if (data == null || data.Length < 7 || data.Length > 32768)
            return;

        ReaderAdapter reader = new ReaderAdapter(new MemoryStream(data));

        reader.ReadByte();
        int i;
        byte[] samples;
        int count = reader.ReadByte() & 255;
        Chunk[] chunks = new Chunk[count];
        try
        {
            for (i = 0; i < count; ++i)
            {
                int width = reader.ReadBigEndianUInt16();
                int height = reader.ReadBigEndianUInt16();
                // The product is taken as long so two 16-bit sizes cannot overflow int; a chunk
                // larger than the whole block, say 200 by 200 = 40000 against at most 32768 bytes,
                // throws EndOfStreamException, which the catch below wraps.
                if ((long)width * height > data.Length)
                    throw new EndOfStreamException();
                samples = new byte[width * height];
                reader.ReadInto(samples, 0, samples.Length);
                chunks[i] = new Chunk(width, height, samples);
            }
        }
        catch (IOException ex)
        {
            throw new SystemException(ex.Message, ex);
        }

        // Chunks are stored only after all were read, so any failure leaves the state's children
        // unchanged.
        state.SetChildren(chunks);
    }

    public static void LoadRange(byte[] data, ColorState2 state)
    {
        // Only an exactly eight-byte block is used: two big-endian floats, radius first, then
        // spread.
        if (data == null || data.Length != 8)
            return;

        ReaderAdapter reader = new ReaderAdapter(new MemoryStream(data));
        state.SetRadius(reader.ReadBigEndianSingle());
        state.SetSpread(reader.ReadBigEndianSingle());
    }

    public static void LoadPalette(byte[] data, ColorState2 state)
    {
        // Blocks of any length other than 0 or 770 are ignored; null or empty resets the bounds to
        // a default EncodedValue2.
        if (data != null && data.Length != 0 && data.Length != 770)
            return;

        if (data == null || data.Length == 0)
        {
            state.SetBounds(new EncodedValue2());
            return;
        }

        ReaderAdapter reader = new ReaderAdapter(new MemoryStream(data));

        // A 770-byte block is a format byte, one skipped byte and 768 entry bytes.
        int format = reader.ReadByte() & 255;
        reader.ReadByte();

        byte[] entries = new byte[768];
        try
        {
            reader.ReadInto(entries, 0, entries.Length);
        }
        catch (IOException ex)
        {
            throw new SystemException(ex.Message, ex);
        }

        state.SetBounds(new EncodedValue2((PixelFormat3)format, entries));
    }

    public static void LoadTypedValue(byte[] data, ColorState2 state)
    {
        // Needs at least three bytes: the first is skipped, the second picks the setter and the
        // third is the value; further bytes are ignored.
        if (data == null || data.Length < 3)
            return;

        ReaderAdapter reader = new ReaderAdapter(new MemoryStream(data));

        reader.ReadByte();
        int kind = reader.ReadByte() & 255;
        int value = reader.ReadByte();

        switch (kind)
        {
            case 0:
                state.SetCount(value);
                break;
            case 1:
                state.SetRank(value);
                break;
            case 3:
                state.SetPolicy((IndexKind)value);
                break;
            case 4:
                state.SetSource((RecordKind)value);
                break;
            // Kind 2 and any kind above 4 change nothing.
            default:
                break;
        }
    }

    internal static void ReadLinearParams(ColorState2 state, ReaderAdapter reader)
    {
        // A block of at most six bytes holds only the header, so the bounds keep their earlier
        // values; otherwise six big-endian 16-bit integers follow.
        if (reader.GetBaseStream().Length <= 6L)
            return;

        state.SetMinX(reader.ReadBigEndianInt16());
        state.SetMaxX(reader.ReadBigEndianInt16());
        state.SetMinY(reader.ReadBigEndianInt16());
        state.SetMaxY(reader.ReadBigEndianInt16());
        state.SetMinZ(reader.ReadBigEndianInt16());
        state.SetMaxZ(reader.ReadBigEndianInt16());
    }

    internal static void ReadDefaultParams(ColorState2 state, ReaderAdapter reader)
    {
        // A header-only block gets fixed bounds of 0 to 100 on X and -100 to 100 on Y and Z;
        // otherwise six big-endian floats are read.
        if (reader.GetBaseStream().Length == 6L)
        {
            state.SetMinX(0f);
            state.SetMaxX(100f);
            state.SetMinY(-100f);
            state.SetMaxY(100f);
            state.SetMinZ(-100f);
            state.SetMaxZ(100f);
        }
        else
        {
            state.SetMinX(reader.ReadBigEndianSingle());
            state.SetMaxX(reader.ReadBigEndianSingle());
            state.SetMinY(reader.ReadBigEndianSingle());
            state.SetMaxY(reader.ReadBigEndianSingle());
            state.SetMinZ(reader.ReadBigEndianSingle());
            state.SetMaxZ(reader.ReadBigEndianSingle());
        }
    }

    internal static void ReadTableParams(ColorState2 state, ReaderAdapter reader)
    {
        // A header-only block gets bounds of 0 to 1 on all three axes.
        if (reader.GetBaseStream().Length == 6L)
        {
            state.SetMinX(0f);
            state.SetMaxX(1f);
            state.SetMinY(0f);
            state.SetMaxY(1f);
            state.SetMinZ(0f);
            state.SetMaxZ(1f);
            return;
        }

        float[] coefficients = new float[4];
        float[] gains = new float[4];
        float[] samples = new float[3];
        float[] weights = new float[3];
        int i, i1;
        // Coefficient and gain values alternate in the data, as do sample and weight values below,
        // and six bounds follow: 20 floats, or 80 bytes, after the header.
        for (i = 0; i < 4; ++i)
        {
            coefficients[i] = reader.ReadBigEndianSingle();
            gains[i] = reader.ReadBigEndianSingle();
        }

        state.SetCoefficients(coefficients);
        state.SetGains(gains);
        for (i1 = 0; i1 < 3; ++i1)
        {
            samples[i1] = reader.ReadBigEndianSingle();
            weights[i1] = reader.ReadBigEndianSingle();
        }

        state.SetSamples(samples);
        state.SetWeights(weights);
        state.SetMinX(reader.ReadBigEndianSingle());
        state.SetMaxX(reader.ReadBigEndianSingle());
        state.SetMinY(reader.ReadBigEndianSingle());
        state.SetMaxY(reader.ReadBigEndianSingle());
        state.SetMinZ(reader.ReadBigEndianSingle());
        state.SetMaxZ(reader.ReadBigEndianSingle());
    }

    internal static void ReadCurveParams(ColorState2 state, ReaderAdapter reader)
    {
        if (reader.GetBaseStream().Length == 6L)
        {
            state.SetMinX(0f);
            state.SetMaxX(1f);
            state.SetMinY(-0.89f);
            state.SetMaxY(0.89f);
            state.SetMinZ(-0.7f);
            state.SetMaxZ(0.7f);
            return;
        }

        // After nine offsets and six bounds, four coefficient and gain pairs fill the first four
        // slots of five-element arrays, so the fifth slot of each stays 0f; three sample and
        // weight pairs end the block, 29 floats or 116 bytes in all.
        float[] offsets = new float[9];
        float[] coefficients = new float[5];
        float[] gains = new float[5];
        float[] samples = new float[3];
        float[] weights = new float[3];
        int i, i1, i2;
        for (i = 0; i < 9; ++i)
        {
            offsets[i] = reader.ReadBigEndianSingle();
        }

        state.SetOffsets(offsets);
        state.SetMinX(reader.ReadBigEndianSingle());
        state.SetMaxX(reader.ReadBigEndianSingle());
        state.SetMinY(reader.ReadBigEndianSingle());
        state.SetMaxY(reader.ReadBigEndianSingle());
        state.SetMinZ(reader.ReadBigEndianSingle());
        state.SetMaxZ(reader.ReadBigEndianSingle());
        for (i1 = 0; i1 < 4; ++i1)
        {
            coefficients[i1] = reader.ReadBigEndianSingle();
            gains[i1] = reader.ReadBigEndianSingle();
        }

        state.SetCoefficients(coefficients);
        state.SetGains(gains);
        for (i2 = 0; i2 < 3; ++i2)
        {
            samples[i2] = reader.ReadBigEndianSingle();
            weights[i2] = reader.ReadBigEndianSingle();
        }

        state.SetSamples(samples);
        state.Weights = weights;
    }

    public static ArrayHolder CreateCodec(int bits, PixelFormat3 format)
    {
        ItemSequence4 sequence = null;
        // Bits 1 and 2 pick small palettes, and any other value picks the palette CreateFromKind
        // uses for that format; Parse only calls this with Rgb or Srgb, the only formats here that
        // assign a sequence.
        if (format == PixelFormat3.Rgb)
        {
            if (bits == 1)
            {
                sequence = new ColorPalette4();
            }
            else if (bits == 2)
            {
                sequence = new Palette();
            }
            else
            {
                sequence = new ColorPalette5();
            }
        }
        else if (format == PixelFormat3.Srgb)
        {
            if (bits == 1)
            {
                sequence = new ColorPalette4();
            }
            else if (bits == 2)
            {
                sequence = new ColorPaletteModel();
            }
            else
            {
                sequence = new DefaultPalette();
            }
        }

        return new ArrayHolder(sequence.GetItems());
    }

    public static ArrayHolder CreateFromBytes(int bits, PixelFormat3 format, byte[] data)
    {
        ColorValue8[] colors = null;
        if (format == PixelFormat3.Rgb)
        {
            // RGB takes three bytes per colour; trailing bytes short of a whole colour are ignored.
            colors = new ColorValue8[data.Length / LookupTables4.MapForward(PixelFormat3.Rgb)];
            for (int i = 0; i + 2 < data.Length; i = i + 3)
            {
                ColorValue8 c = new ColorValue8(data[i] & 255, data[i + 1] & 255, data[i + 2] & 255);
                colors[i / 3] = c;
            }
        }
        else if (format == PixelFormat3.Gray)
        {
            // Gray uses one byte per colour, copied into all three channels.
            colors = new ColorValue8[data.Length / LookupTables4.MapForward(PixelFormat3.Gray)];
            for (int j = 0; j < data.Length; ++j)
            {
                ColorValue8 c = new ColorValue8(data[j] & 255, data[j] & 255, data[j] & 255);
                colors[j] = c;
            }
        }
        else
        {
            // Formats other than Rgb and Gray are rejected.
            throw new NotSupportedException(StringDecoder2.GetString(1581242618));
        }

        ArrayHolder result = new ArrayHolder(colors);
        // The bits argument is stored as the holder's offset.
        result.SetOffset(bits);
        return result;
    }

    public static ArrayHolder CreateGrid(int bits, float minX, float maxX, float minY, float maxY, float minZ, float maxZ)
    {
        // 2 to the power of bits is capped at 256; any smaller size, meaning bits below 8, returns
        // that many unfilled entries.
        int m = (int)Math.Pow(2.0, bits);
        if (m > 256)
            m = 256;
        else if (m < 256)
            return new ArrayHolder(new ColorValue8[m]);

        int i;
        ColorValue8[] colors = new ColorValue8[m];
        float x, y, z;
        int steps;
        float stepX = (maxX - minX) / (m - 1);
        float stepY = (maxY - minY) / (m - 1);
        float stepZ = (maxZ - minZ) / (m - 1);
        // With m fixed at 256, steps is round(cube root of 256) - 1 = 6 - 1 = 5 and each stride is
        // 256 / 5 = 51, so each axis advances by 51 * range / 255 = range / 5.
        steps = (int)Math.Round(Math.Pow(m, 1 / 3.0)) - 1;
        ColorValue8[] colors0;
        int strideX = m / steps;
        int strideY = m / steps;
        int strideZ = m / steps;

        i = 0;
        x = minX;
        // Each axis thus visits up to six values from min to max, with X outermost and Z
        // innermost, giving at most 216 colours; float accumulation can stop an axis one value
        // short of max.
        while (x <= maxX && i < m)
        {
            y = minY;
            while (y <= maxY && i < m)
            {
                z = minZ;
                while (z <= maxZ && i < m)
                {
                    colors[i++] = new ColorValue8(x, y, z);
                    z += strideZ * stepZ;
                }

                y += strideY * stepY;
            }

            x += strideX * stepX;
        }

        // A grid with fewer than 255 filled entries, such as the usual 216, is trimmed to its
        // filled length; a zero range on every axis keeps filling until all 256 are used.
        if (i < 255)
        {
            colors0 = new ColorValue8[i];
            Array.Copy(colors, colors0, i);
            colors = colors0;
        }

        return new ArrayHolder(colors);
    }

    public static ArrayHolder CreateRamp(int bits)
    {
        // 2 to the power of bits is capped at 256; sizes below 32, meaning bits below 5, return
        // unfilled entries.
        int n = (int)Math.Pow(2.0, bits);
        if (n > 256)
            n = 256;
        else if (n < 32)
            return new ArrayHolder(new ColorValue8[n]);

        int i, j;
        ColorValue8[] color = new ColorValue8[n];
        ColorValue8[] color0;
        // Grey levels run 0, step, 2 * step and on; bits 5 gives n = 32 and step 8, so levels 0 to
        // 248.
        int step = 256 / n;
        j = 0;
        i = 0;
        while (i < 256 && j < n)
        {
            color[j++] = new ColorValue8(i, i, i);
            i += step;
        }

        // Only n = 256 fills 255 or more entries; smaller ramps are copied into an array of the
        // same filled length.
        if (j < 255)
        {
            color0 = new ColorValue8[j];
            Array.Copy(color, color0, j);
            color = color0;
        }

        return new ArrayHolder(color);
    }

    public static ItemSequence4 CreateForSize(int size, float minX, float maxX, float minY, float maxY, float minZ, float maxZ)
    {
        // Sizes 2, 4 and 8 map to dedicated sequence types; all other sizes go to a grid.
        if (size == 2)
            return new IndexedPalette();
        if (size == 4)
            return new QuadCodec();
        if (size == 8)
            return new ColorPalette7();

        // Finds the smallest n of at least 1 with 2 to the n not below size: halving counts
        // floor(log2 size), then one is added if still short. For 100, halving gives 6 and 64 <
        // 100 makes it 7, a 128-entry unfilled grid; 256 gives 8 and a filled grid.
        int n = 1, nTmp = size;
        while ((nTmp = nTmp / 2) >= 2)
        {
            n++;
        }

        if (Math.Pow(2.0, n) < size)
            n++;

        return CreateGrid(n, minX, maxX, minY, maxY, minZ, maxZ);
    }

    public static ItemSequence4 CopyTable(ColorState2 state)
    {
        ItemSequence4 result = new ColorPalette7();
        ItemSequence4 source = state.GetEmitter();

        // Copies up to the shorter item array; slots beyond the source keep ColorPalette7's own
        // values, and extra source items are dropped.
        for (int i = 0; i < source.GetItems().Length && i < result.GetItems().Length; ++i)
        {
            result.GetItems()[i] = source.GetItems()[i];
        }

        return result;
    }

    [STAThread]
    public static void PrintStepCount(string[] args)
    {
        int i = 1;
        int n = 256;

        // Integer square roots of 256 give 16, 4, 2 and then 1, doubling i three times, so the
        // output is 8.
        while ((n = (int)Math.Sqrt(n)) >= 2)
        {
            i *= 2;
        }

        Console.Out.WriteLine(i);
    }
}
