/*
 * Encodes a pixel layer into a bit stream, the way a lossless image coder does. PaletteEncoder
 * first analyses the colours and picks its transforms: palette indexing, subtract-green, spatial
 * prediction and cross-colour. It then clusters per-tile symbol histograms and writes code
 * lengths, then tokens, through a BitWriter3. Start owns its writer and frames the result with a
 * tag, a size and padding, while StartWithCoder appends one block to a writer the caller supplies.
 * DuplicateResourceRule reports elements that share a source or link target but differ in
 * alternate text, and MessageText returns one decoded message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Holds per-image state that EncodeBlock rebuilds on each call; Analyze must run before the
/// buffer, table and palette fields hold anything meaningful.
/// </summary>
internal sealed class PaletteEncoder : DisposableBase4
{
    /// <summary>
    /// Either 0 or 10 when EncodeImageData starts, but Transformer.exjk may change it through its
    /// ref parameter, so later NodeBuffers use the value it returns.
    /// </summary>
    private int cacheBits;
    private RenderSettings9 settings;
    private int stride;
    private int histogramBits;
    private bool fastMode;
    private int[] palette;
    private int paletteSize;
    private PixelLayer image;
    private Stream output;
    private bool useCrossColor;
    private bool usePalette;
    private bool useSpatial;
    private bool useSubtractGreen;
    private LosslessPredictorEncoder predictorEncoder;
    private bool ownsCoder;
    private LargeArray buffer;
    private BitWriter3 coder;
    private ContextModel model;
    /// <summary>
    /// Clamped by CodingCostEstimator.ClampLimit from the histogram bits; InitBuffers derives the
    /// tile size 1 &lt;&lt; tableBits from it.
    /// </summary>
    private int tableBits;

    /// <summary>
    /// Two token writers of equal chunk size, created fresh by each Analyze call and shared with
    /// the transform and Deflate helpers.
    /// </summary>
    public readonly ChunkedWriter[] tables = new ChunkedWriter[2];

    public PaletteEncoder(Stream stream, RenderSettings9 renderSettings)
    {
        Initialize(stream, renderSettings);
    }

    internal LargeArray GetBuffer()
    {
        return buffer;
    }

    private void SetBuffer(LargeArray value)
    {
        buffer = value;
    }

    internal BitWriter3 GetCoder()
    {
        return coder;
    }

    private void SetCoder(BitWriter3 value)
    {
        coder = value;
    }

    internal ContextModel GetModel()
    {
        return model;
    }

    private void SetModel(ContextModel value)
    {
        model = value;
    }

    internal int GetTableBits()
    {
        return tableBits;
    }

    private void SetTableBits(int value)
    {
        tableBits = value;
    }

    internal int GetWidth()
    {
        return image.GetWidth();
    }

    internal int GetHeight()
    {
        return image.GetHeight();
    }

    /// <summary>
    /// Owning entry point: the writer is created here and disposed with the encoder, and the steps
    /// must run in order, size, alpha and version, block, then header, because each writes bits
    /// after the previous one.
    /// </summary>
    public void Start(PixelLayer layer, int width, int height)
    {
        image = layer;
        // Graph images get width*height units of writer capacity and all others twice that; for
        // example, a 100x50 non-graph image gets 10000.
        int capacity = settings.gpty == ImageKind.Graph ? width * height : width * height * 2;
        SetCoder(new BitWriter3(capacity));
        ownsCoder = true;
        WriteSize();
        WriteAlphaAndVersion(image.HasTransparency());
        EncodeBlock(true);
        WriteHeader();
    }

    /// <summary>
    /// Borrows the caller's writer, so OnDisposing leaves it open; it writes no size, alpha bit or
    /// framing and always returns true.
    /// </summary>
    public bool StartWithCoder(PixelLayer layer, BitWriter3 writer)
    {
        image = layer;
        SetCoder(writer);
        ownsCoder = false;
        EncodeBlock(false);
        return true;
    }

    /// <summary>
    /// Every earlier transform flag is recomputed by Analyze, so a second call on the same layer
    /// re-decides the encoding.
    /// </summary>
    public void EncodeBlock(bool useCache)
    {
        int quality = (int)settings.gpuh;
        fastMode = settings.gpua == 0;
        long startLength = GetCoder().GetLength();

        Analyze();

        // The filter runs on the source pixels only for non-palette images whose gpub is below
        // 100.
        if (!usePalette && settings.gpub < 100)
        {
            ImageFilter3.ProcessImage(GetWidth(), GetHeight(), settings.gpub, image.GetPixels());
        }

        if (usePalette)
        {
            EncodePalette();
        }

        // EncodePalette already creates and fills the buffer with packed indices, so this copy of
        // raw pixels happens only when no palette was applied.
        if (GetBuffer() == null)
        {
            InitBuffers(GetWidth());
            LargeArray.CopyTo((IIndexedValues)image.GetPixels(), 0L, (IIndexedValues)GetBuffer(), 0L, (long)GetBuffer().GetLength());
            stride = GetWidth();
        }

        if (useSubtractGreen)
        {
            predictorEncoder.WriteRawPixels();
        }

        if (useSpatial)
        {
            predictorEncoder.EncodeImageFast(quality, fastMode);
        }

        if (useCrossColor)
        {
            predictorEncoder.EncodeImage(stride, GetHeight(), quality);
        }

        // A single 0 bit follows the transforms written above and precedes the entropy-coded data.
        GetCoder().WriteBits(0, 1);
        EncodeImageData(quality, fastMode, useCache, startLength, out int headerSize, out int dataSize);
    }

    /// <summary>
    /// Allocates a pixel buffer of width*height entries and a predictor encoder sized from the
    /// table-bit tiles; width is passed in because palette packing shrinks it.
    /// </summary>
    public void InitBuffers(int width)
    {
        int tileSize = 1 << GetTableBits();
        int pixelCount = width * GetHeight();
        // Scratch space is one tile height of rows plus one row; with tableBits 3 and width 100 it
        // is 8*100+100 = 900.
        long scratchSize = tileSize * width + width;
        int tileCount = BitPairTables.AlignUp(width, GetTableBits()) * BitPairTables.AlignUp(GetHeight(), GetTableBits());

        SetBuffer(new LargeArray((long)pixelCount));
        predictorEncoder = new LosslessPredictorEncoder(tileCount, scratchSize, this);
        stride = width;
    }

    /// <summary>
    /// The coder is disposed only when Start created it; the model is always disposed when present.
    /// </summary>
    protected override void OnDisposing()
    {
        IDisposable disposable;
        if (ownsCoder)
        {
            disposable = GetCoder();
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        disposable = GetModel();
        if (disposable != null)
        {
            disposable.Dispose();
        }

        base.OnDisposing();
    }

    /// <summary>
    /// Collects up to 256 distinct colours in a 1024-slot open-addressing table and gives up as
    /// soon as a 257th appears.
    /// </summary>
    private bool AnalyzePalette()
    {
        int count = 0;
        byte[] used = new byte[1024];
        int[] colors = new int[1024];
        uint multiplier = 506832829u;
        int offset = 0;
        int width = GetWidth();
        int height = GetHeight();
        // Starting from the complement of the first pixel guarantees that pixel differs from it
        // and is inserted; after that, runs of an identical colour skip the hash lookup.
        uint last = (uint)~image.GetPixels()[offset];

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (image.GetPixels()[offset + x] == (int)last)
                {
                    continue;
                }

                last = (uint)image.GetPixels()[offset + x];
                // The unsigned product keeps 32 bits and the shift leaves its top 10, so the slot
                // is always 0..1023; collisions probe forward and wrap with the 1023 mask.
                uint slot = multiplier * last >> 22;
                while (true)
                {
                    if (used[(int)slot] == 0)
                    {
                        colors[(int)slot] = (int)last;
                        used[(int)slot] = 1;
                        count++;
                        // The 257th distinct colour makes the method return false, leaving palette
                        // and paletteSize unchanged.
                        if (count <= 256)
                        {
                            break;
                        }

                        return false;
                    }

                    if (colors[(int)slot] == (int)last)
                    {
                        break;
                    }

                    slot++;
                    slot &= 1023u;
                }
            }

            offset += image.GetWidth();
        }

        // Compacts the occupied slots to the front, then sorts the first paletteSize entries
        // ascending before the optional cost-based reordering.
        count = 0;
        palette = new int[colors.Length];
        for (int i = 0; i < used.Length; i++)
        {
            if (used[i] != 0)
            {
                palette[count] = colors[i];
                count++;
            }
        }

        paletteSize = count;
        Array.Sort<int>(palette, 0, paletteSize);

        if (!fastMode && CodingCostEstimator.HasOverlappingBits(palette, count))
        {
            SortPalette(palette, count);
        }

        return true;
    }

    /// <summary>
    /// Decides which transforms to use and allocates the model and token tables for this block.
    /// </summary>
    private void Analyze()
    {
        int pixelCount = GetWidth() * GetHeight();
        // Ceiling of pixelCount/16: 100 pixels give 99/16+1 = 7.
        int tableSize = (pixelCount - 1) / 16 + 1;

        useCrossColor = false;
        useSpatial = false;
        useSubtractGreen = false;
        usePalette = AnalyzePalette();
        histogramBits = ComputeHistogramBits();
        SetTableBits(CodingCostEstimator.ClampLimit(settings.gpua, histogramBits));

        // Fast mode skips the cost search: without a palette it turns on spatial and
        // subtract-green, and with a palette it turns on neither.
        if (fastMode)
        {
            useSpatial = !usePalette;
            useSubtractGreen = !usePalette;
            useCrossColor = false;
        }
        else
        {
            if (!CodingCostEstimator.SelectBestEncoding(GetWidth(), GetHeight(), image.GetPixels(), usePalette, out PaletteKind kind, out int transformCost))
            {
                // When selection fails, the flags keep their earlier values.
            }
            else
            {
                usePalette = kind == PaletteKind.Palette;
                useSubtractGreen = kind == PaletteKind.SubtractGreen || kind == PaletteKind.SpatialSubtractGreen;
                useSpatial = kind == PaletteKind.Spatial || kind == PaletteKind.SpatialSubtractGreen;
                // Cross-colour is enabled only together with spatial prediction and only when the
                // reported transform cost is zero.
                useCrossColor = transformCost == 0 && useSpatial;
            }
        }

        SetModel(new ContextModel(pixelCount));

        if (usePalette)
        {
            // Palette images get token tables half as large, so 7 becomes 3 by integer division.
            tableSize /= 2;
        }

        tables[0] = new ChunkedWriter(tableSize);
        tables[1] = new ChunkedWriter(tableSize);
    }

    /// <summary>
    /// Maps each pixel to its palette index row by row, then packs the indices into the target,
    /// which advances by stride per row while the source advances by the image width.
    /// </summary>
    private void ApplyPalette(IIndexedValues source, int sourceOffset, IIndexedValues target, int targetOffset, int bits, byte[] row)
    {
        bool greenOnly = true;
        for (int i = 0; i < paletteSize; i++)
        {
            if ((palette[i] & 0xFFFF00FFL) != 0L)
            {
                greenOnly = false;
                break;
            }
        }

        // When every palette entry has nonzero bits only in the green byte, the green byte alone
        // identifies the colour, so a 256-entry lookup replaces the search.
        if (greenOnly)
        {
            byte[] lookup = new byte[256];
            for (int i = 0; i < paletteSize; i++)
            {
                int green = palette[i] >> 8 & 255;
                lookup[green] = (byte)i;
            }

            for (int y = 0; y < GetHeight(); y++)
            {
                for (int x = 0; x < GetWidth(); x++)
                {
                    int green = source[sourceOffset + x] >> 8 & 255;
                    row[x] = lookup[green];
                }

                PackRow(row, bits, target, targetOffset);
                sourceOffset += GetWidth();
                targetOffset += stride;
            }

            return;
        }

        // The last colour and index carry over between rows, so a run that spans a row boundary
        // still needs no search.
        int lastColor = palette[0];
        int lastIndex = 0;
        for (int y = 0; y < GetHeight(); y++)
        {
            MapRowToPalette(ref lastColor, ref lastIndex, source, sourceOffset, row);
            PackRow(row, bits, target, targetOffset);
            sourceOffset += GetWidth();
            targetOffset += stride;
        }
    }

    /// <summary>
    /// With bits &gt; 0, 1 &lt;&lt; bits indices share one output word, each 8 &gt;&gt; bits wide,
    /// placed from bit 8 upward over a constant 0xFF alpha byte.
    /// </summary>
    private void PackRow(byte[] row, int bits, IIndexedValues target, int offset)
    {
        if (bits > 0)
        {
            // Gives the field width per index: bits 3, 2 and 1 yield 1, 2 and 4 bits.
            int shift = 1 << 3 - bits;
            int mask = (1 << bits) - 1;
            long packed = 0xFF000000L;
            for (int x = 0; x < GetWidth(); x++)
            {
                int position = x & mask;
                if (position == 0)
                {
                    packed = 0xFF000000L;
                }

                // For bits 2 and x 5, position is 1, so the index shifts by 10 into word x >> 2 =
                // 1; each partial word is rewritten until the group completes.
                packed |= row[x] << 8 + shift * position;
                target[offset + (x >> bits)] = (int)packed;
            }

            return;
        }

        for (int x = 0; x < GetWidth(); x++)
        {
            target[offset + x] = (int)(0xFF000000L | row[x] << 8);
        }
    }

    /// <summary>
    /// Writes the cache flag, the optional entropy image, every code-length table and then the
    /// tokens; headerSize and dataSize are bit-writer lengths measured from startLength.
    /// </summary>
    private void EncodeImageData(int quality, bool fast, bool useCache, long startLength, out int headerSize, out int dataSize)
    {
        long histogramCount = 0xFFFFFFFFL & BitPairTables.AlignUp(stride, histogramBits) * BitPairTables.AlignUp(GetHeight(), histogramBits);
        short[] symbols = new short[histogramCount];
        ChunkedWriter tokens = new ChunkedWriter(tables[0].GetChunkSize());

        cacheBits = useCache ? 10 : 0;

        ChunkedWriter transformed = Transformer.exjk(stride, GetHeight(), GetBuffer(), quality, fast, ref cacheBits, GetModel(), tables);
        tokens.CopyFrom(transformed);

        NodeBuffer histograms = new NodeBuffer((int)histogramCount, cacheBits);
        NodeBuffer scratch = new NodeBuffer(2, cacheBits);
        ClusterHistograms(stride, GetHeight(), tokens, quality, fast, histograms, scratch, symbols);

        int groupCount = histograms.GetCount();
        // Each histogram group needs five code tables, so 3 groups need 15 encoders.
        CodeLengthEncoder[] codes = new CodeLengthEncoder[(long)(5 * groupCount)];
        for (int i = 0; i < codes.Length; i++)
        {
            codes[i] = new CodeLengthEncoder();
        }

        DeflateEncoder2.ComputeCodeLengths(histograms, codes);

        // One flag bit, followed by a 4-bit cache size only when the cache survived the transform
        // step.
        if (cacheBits > 0)
        {
            GetCoder().WriteBits(1, 1);
            GetCoder().WriteBits(cacheBits, 4);
        }
        else
        {
            GetCoder().WriteBits(0, 1);
        }

        // The entropy image is written only when clustering left more than one histogram group.
        int writeImage = Convert.ToInt32(groupCount > 1);
        GetCoder().WriteBits(writeImage, 1);

        if (writeImage != 0)
        {
            int[] entropyImage = new int[histogramCount];
            int maxIndex = 0;
            for (int i = 0; i < histogramCount; i++)
            {
                // The group id goes in bits 8 and up, and groupCount becomes the highest id plus
                // one, so only ids actually used get tables written below.
                int index = symbols[i] & 65535;
                entropyImage[i] = index << 8;
                if (index >= maxIndex)
                {
                    maxIndex = index + 1;
                }
            }

            groupCount = maxIndex;
            // Histogram bits are kept in 2..9, so subtracting 2 fits the 3-bit field.
            GetCoder().WriteBits(histogramBits - 2, 3);
            DeflateEncoder2.EncodeBlock(entropyImage, GetModel(), tables, BitPairTables.AlignUp(stride, histogramBits), BitPairTables.AlignUp(GetHeight(), histogramBits), quality, GetCoder());
        }

        int maxSymbols = 0;
        HuffmanNode[] nodes = new HuffmanNode[57];
        MathHelpers.Fill<HuffmanNode>(nodes, default(HuffmanNode), false);

        // A first pass finds the largest symbol count so one pair buffer can serve every table in
        // the second pass.
        for (int i = 0; i < 5 * groupCount; i++)
        {
            CodeLengthEncoder code = codes[i];
            if (maxSymbols < code.GetSymbolCount())
            {
                maxSymbols = code.GetSymbolCount();
            }
        }

        BytePair2[] pairs = new BytePair2[maxSymbols];
        MathHelpers.Fill<BytePair2>(pairs, default(BytePair2));

        for (int i = 0; i < 5 * groupCount; i++)
        {
            CodeLengthEncoder code = codes[i];
            DeflateEncoder2.WriteRunLengths(nodes, pairs, code, GetCoder());
            DeflateEncoder2.TrimSingleSymbolTable(code);
        }

        // Header size covers every bit written since startLength, including the transforms written
        // by EncodeBlock.
        headerSize = (int)(GetCoder().GetLength() - startLength);
        DeflateEncoder2.WriteTokens(stride, histogramBits, tokens, symbols, codes, GetCoder());
        dataSize = (int)(GetCoder().GetLength() - startLength - headerSize);
    }

    /// <summary>
    /// Chooses the packing density from the palette size, writes the packed indices to the buffer,
    /// then writes the palette itself.
    /// </summary>
    private void EncodePalette()
    {
        IIndexedValues pixels = image.GetPixels();
        int bits;
        // Two or fewer colours get bits 3, up to four get 2, up to sixteen get 1, and larger
        // palettes get 0, meaning one index per word.
        if (paletteSize <= 4)
        {
            bits = paletteSize <= 2 ? 3 : 2;
        }
        else
        {
            bits = paletteSize <= 16 ? 1 : 0;
        }

        InitBuffers(BitPairTables.AlignUp(GetWidth(), bits));
        IIndexedValues target = GetBuffer().GetStorage();
        byte[] row = new byte[GetWidth()];
        ApplyPalette(pixels, 0, target, 0, bits, row);

        // A transform-present bit, a 2-bit transform id of 3 and the palette size minus one in 8
        // bits.
        GetCoder().WriteBits(1, 1);
        GetCoder().WriteBits(3, 2);
        GetCoder().WriteBits(paletteSize - 1, 8);

        // Walking backwards keeps palette[i - 1] unchanged when entry i is blended; this must
        // follow ApplyPalette, which matches pixels against the unblended colours.
        for (int i = paletteSize - 1; i >= 1; i--)
        {
            palette[i] = BitPairTables.BlendAlternateBytes(palette[i], palette[i - 1]);
        }

        DeflateEncoder2.EncodeBlock(palette, GetModel(), tables, paletteSize, 1, 20, GetCoder());
    }

    /// <summary>
    /// Starts from 9 for palette images or 7 otherwise, minus gpua, grows until the tile grid is at
    /// most 2600, and is then clamped to 2..9.
    /// </summary>
    private int ComputeHistogramBits()
    {
        int bits = (usePalette ? 9 : 7) - settings.gpua;
        while (BitPairTables.AlignUp(GetWidth(), bits) * BitPairTables.AlignUp(GetHeight(), bits) > 2600)
        {
            bits++;
        }

        // A result of 1 becomes 2 and a result of 11 becomes 9.
        if (bits >= 2)
        {
            if (bits <= 9)
            {
                return bits;
            }

            return 9;
        }

        return 2;
    }

    /// <summary>
    /// Builds one histogram per tile from the tokens, reduces them to fewer groups, and writes each
    /// tile's chosen group into symbols.
    /// </summary>
    private void ClusterHistograms(int width, int height, ChunkedWriter tokens, int quality, bool fast, NodeBuffer histograms, NodeBuffer scratch, short[] symbols)
    {
        int tilesX = histogramBits != 0 ? BitPairTables.AlignUp(width, histogramBits) : 1;
        int tilesY = histogramBits != 0 ? BitPairTables.AlignUp(height, histogramBits) : 1;
        int tileCount = tilesX * tilesY;
        int binCount = fast ? 4 : 64;
        int binStride = tileCount + 1;
        short[] bins = null;

        NodeBuffer original = new NodeBuffer(tileCount, cacheBits);
        // Binning is used only when there are more than twice as many tile histograms as bins and
        // quality is below 100.
        bool useBins = original.GetCount() > binCount * 2 && quality < 100;
        if (useBins)
        {
            bins = new short[binStride * binCount];
        }

        original.Fill(width, histogramBits, tokens);
        histograms.CopyFrom(original);
        ColorHistogram current = scratch.GetNodes()[1];

        if (useBins)
        {
            double threshold = ColorHistogram.GetThreshold(tileCount, quality);
            original.BuildIndex(bins, fast);
            current = histograms.Relax(current, bins, binStride, binCount, threshold, fast);
        }

        // The optimisation pass is skipped only in fast mode when binning already ran.
        if (!fast || !useBins)
        {
            // The group limit grows with the cube of quality: quality 50 gives 1 + 0.125*99,
            // truncated to 13, and quality 100 gives 100.
            double ratio = quality / 100d;
            int limit = (int)(1d + ratio * ratio * ratio * 99d);
            current = histograms.Optimize(scratch.GetNodes()[0], current, quality, limit);
            if (histograms.GetCount() <= limit)
            {
                histograms.Merge(current);
            }
        }

        // Every tile in the original set is mapped to its nearest remaining group, filling
        // symbols.
        histograms.AssignNearest(original, symbols);
    }

    /// <summary>
    /// Greedy ordering: starting with 0 as the previous colour, each position takes the remaining
    /// entry with the lowest weighted cost against the colour placed just before it.
    /// </summary>
    private void SortPalette(int[] colors, int count)
    {
        int previous = 0;
        for (int i = 0; i < count; i++)
        {
            int best = i;
            // Starts at the largest int and is replaced only by a lower cost, so the cheapest
            // remaining entry is chosen as the swap target.
            int bestCost = int.MaxValue;
            for (int j = i; j < count; j++)
            {
                int cost = CodingCostEstimator.WeightedCost(colors[j], previous);
                if (bestCost > cost)
                {
                    bestCost = cost;
                    best = j;
                }
            }

            MathHelpers.Swap(ref palette[best], ref palette[i]);
            previous = colors[i];
        }
    }

    /// <summary>
    /// For a pixel equal to the previous one the previous index is reused; otherwise the palette is
    /// searched linearly.
    /// </summary>
    private void MapRowToPalette(ref int lastColor, ref int lastIndex, IIndexedValues source, int offset, byte[] row)
    {
        int index = lastIndex;
        int color = lastColor;
        for (int x = 0; x < GetWidth(); x++)
        {
            int pixel = source[offset + x];
            // When a colour is not found, index and color keep their earlier values, so the row
            // byte repeats the previous index.
            if (pixel != color)
            {
                for (int i = 0; i < paletteSize; i++)
                {
                    if (pixel == palette[i])
                    {
                        index = i;
                        color = pixel;
                        break;
                    }
                }
            }

            row[x] = (byte)index;
        }

        lastIndex = index;
        lastColor = color;
    }

    private void Initialize(Stream stream, RenderSettings9 renderSettings)
    {
        settings = renderSettings;
        output = stream;
    }

    /// <summary>
    /// Flushes the writer, then frames its bytes as a 4-byte big-endian tag, a little-endian size,
    /// a 0x2F byte, the payload and one pad byte when the size is odd; nothing is written when
    /// output is null.
    /// </summary>
    private void WriteHeader()
    {
        GetCoder().WriteBytes();
        int length = GetCoder().GetLength();
        // The extra 1 counts the 0x2F byte; for example, a 9-byte payload gives size 10 and no
        // padding.
        int chunkSize = 1 + length;
        int padding = chunkSize & 1;

        if (output != null)
        {
            output.Write(ByteConversions.ToBytesBigEndian(0x5650384C), 0, 4);
            byte[] sizeBytes = ByteConversions.ToBytesLittleEndian(chunkSize);
            output.Write(sizeBytes, 0, sizeBytes.Length);
            output.Write(new byte[] { 0x2F }, 0, 1);
            GetCoder().WriteTo(output);
            if (padding != 0)
            {
                byte[] pad = new byte[1];
                output.Write(pad, 0, 1);
            }
        }
    }

    /// <summary>
    /// Stores width-1 and height-1 in 14 bits each, which covers dimensions from 1 to 16384.
    /// </summary>
    private void WriteSize()
    {
        int width = GetWidth() - 1;
        int height = GetHeight() - 1;
        GetCoder().WriteBits(width, 14);
        GetCoder().WriteBits(height, 14);
    }

    /// <summary>
    /// One alpha bit followed by three zero bits.
    /// </summary>
    private void WriteAlphaAndVersion(bool hasAlpha)
    {
        GetCoder().WriteBits(Convert.ToInt32(hasAlpha), 1);
        GetCoder().WriteBits(0, 3);
    }
}

/// <summary>
/// For each configured tag, selects matching elements, keeps only those whose source or link target
/// occurs more than once, and reports each one whose group contains a different alternate text.
/// </summary>
internal sealed class DuplicateResourceRule : ProviderBase3, IHtmlRule
{
    public DuplicateResourceRule() : base(StringDecoder2.GetString(1580443567), StringDecoder2.GetString(1580443552))
    {
        SetTitle(StringDecoder2.GetString(1580443208));
        SetTags(new string[] { StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580669134) });
    }

    internal override IList<EncodingSource> GetChildren(Document8 a)
    {
        var b = new List<EncodingSource>();
        foreach (string d in GetTags())
        {
            if (d == StringDecoder2.GetString(1580669134))
            {
                IEnumerable<HtmlImageElement> e = ((IEnumerable<Node4>)a.QuerySelectorAll(d)).Select(ad => (HtmlImageElement)ad);
                var f = from g in e
                        group g by g.Src into h
                        where h.Count() > 1
                        select h;
                // This query is deferred, so every Any call below regroups the selection and
                // checks each element against the whole set.
                var images = f.SelectMany(g => g);
                foreach (var m in images)
                {
                    if (images.Any(p => p.Src == m.Src && !p.AlternateText.Equals(m.AlternateText)))
                    {
                        b.Add(new EncodingSource(this, StringDecoder2.GetString(1580443170), new ContentWrapper2(m)));
                    }
                }

                var n = from q in ((IEnumerable<Node4>)a.QuerySelectorAll(StringDecoder2.GetString(1580489462))).Select(node => (HtmlInputElement)node)
                        group q by q.Src into s
                        where s.Count() > 1
                        select s;
                var inputs = n.SelectMany(q => q);
                foreach (HtmlInputElement o in inputs)
                {
                    if (inputs.Any(r => r.Src == o.Src && r.Alt != o.Alt))
                    {
                        b.Add(new EncodingSource(this, StringDecoder2.GetString(1580443170), new ContentWrapper2(o)));
                    }
                }

                continue;
            }

            if (d != StringDecoder2.GetString(1580565531))
            {
                continue;
            }

            // Links use the same grouping, keyed by Href and compared by ElementHelper.GetAltText,
            // and produce their own message.
            var k = from link in ((IEnumerable<Node4>)a.QuerySelectorAll(d)).Select(node => (AnchorElement)node)
                    group link by link.Href into l
                    where l.Count() > 1
                    select l;
            var links = k.SelectMany(l => l);
            foreach (var link in links)
            {
                if (links.Any(an => an.Href == link.Href && ElementHelper.GetAltText(an) != ElementHelper.GetAltText(link)))
                {
                    b.Add(new EncodingSource(this, StringDecoder2.GetString(1580443338), new ContentWrapper2(link)));
                }
            }
        }

        return b;
    }
}

/// <summary>
/// Returns a single message decoded from a fixed id.
/// </summary>
internal sealed class MessageText
{
    public static string Text()
    {
        return StringDecoder2.GetString(1580579672);
    }
}
