/*
 * Decodes a prefix-coded lossless ARGB image from a BitStreamReader3 into FrameBuffer2 planes, and
 * in ReadPixels fills an alpha plane from raw or lossless-coded bytes. DecodeImage reads the image
 * size (or takes it from the DeviceState), then up to four transform headers, then the main
 * entropy-coded image, and last undoes the transforms in the reverse of their reading order. Five
 * GridBuilders share the reader and hold the main image plus the meta, predictor, cross-color and
 * palette sub-images, all filled by ReadEntropyImage from literals, backward copies and
 * color-cache hits. Transform headers must be read before the main image because they set
 * packedWidth and the block depths that later passes use. Each pixel is four bytes in the order
 * alpha, red, green, blue, with green at offset 2 coded first.
 */
using System;
using System.IO;

internal sealed class LosslessDecoder
{
    private BitStreamReader3 reader;

    /// <summary>
    /// Indexed by Cursor2 value: 0 main image, 1 meta image of prefix-code groups, 2 predictor
    /// modes, 3 cross-color multipliers, 4 palette; Initialize creates all five before any decode.
    /// </summary>
    private readonly GridBuilder[] grids = new GridBuilder[5];

    private int height;

    private int width;

    /// <summary>
    /// Decides whether DecodeImage reads the size from the stream or from the state, and which
    /// alpha compression and filter ReadPixels applies.
    /// </summary>
    private DeviceState state;

    /// <summary>
    /// Number of prefix-code groups found in the meta image; set by ReadMetaPrefixCodes, which
    /// ReadEntropyImage calls only for the main image.
    /// </summary>
    private int groupCount;

    /// <summary>
    /// Row width of the main image in packed pixels once a color-indexing transform with several
    /// indexes per pixel was read; 0 means rows use the full width.
    /// </summary>
    private int packedWidth;

    /// <summary>
    /// Transforms in reading order, at most four; DecodeImage replaces the array on each call and
    /// walks it backwards to undo them.
    /// </summary>
    private RenderState6[] transforms;

    public LosslessDecoder(Stream stream, DeviceState deviceState)
    {
        BitStreamReader3 bitReader = new BitStreamReader3(stream);
        Initialize(bitReader, deviceState);
    }

    public LosslessDecoder(BitStreamReader3 bitReader, DeviceState deviceState)
    {
        Initialize(bitReader, deviceState);
    }

    /// <summary>
    /// Multiplies two signed bytes and divides the product by 32 with an arithmetic shift, so the
    /// sign survives: multiplier 64 and color -3 give -192 &gt;&gt; 5 = -6; the cast back to sbyte
    /// wraps any result outside -128 to 127.
    /// </summary>
    public static sbyte ColorTransformDelta(sbyte multiplier, sbyte color)
    {
        return (sbyte)((short)multiplier * (short)color >> 5);
    }

    public void DecodeImage()
    {
        DecodeImage(null);
    }

    /// <summary>
    /// Leaves the result in grids[0]; a non-null target becomes that grid's writer, so the pixels
    /// land in the caller's buffer.
    /// </summary>
    public void DecodeImage(FrameBuffer2 target)
    {
        DeviceState deviceState = state;
        BitStreamReader3 bitReader = reader;
        // Reads a stream header unless the state is active and not ready; in that case the size
        // comes from the state's GetWidth and GetIndex values.
        if (!deviceState.IsActive() || deviceState.IsReady())
        {
            // Each dimension is stored minus one in 14 bits, so sizes run from 1 to 16384: stored
            // 99 means 100 pixels.
            width = bitReader.ReadBitsAsInt(14) + 1;
            height = bitReader.ReadBitsAsInt(14) + 1;
            // The single bit and the 3-bit field after the size are consumed only to advance the
            // stream; their values are not used.
            bitReader.ReadBit();
            bitReader.ReadBitsAsInt(3);
        }
        else
        {
            width = deviceState.GetWidth();
            height = deviceState.GetIndex();
        }

        transforms = new RenderState6[4];
        int count;
        // Each transform is announced by a 1 bit and the list ends at the first 0 bit, so count
        // ends as the number of transforms read.
        for (count = 0; bitReader.ReadBit(); count++)
        {
            // A fifth announced transform throws before the four-slot array could overflow.
            if (count >= transforms.Length)
            {
                throw new DecoderException("Invalid number of transforms.");
            }

            var transform = new RenderState6();
            // The 2-bit type selects which payload follows; SubtractGreen has none, so no case
            // reads for it.
            transform.SetSource((TransformType)bitReader.ReadBitsAsInt(2));
            transforms[count] = transform;
            switch (transforms[count].GetSource())
            {
                case TransformType.Predictor:
                    ReadPredictorTransform(transforms[count]);
                    break;
                case TransformType.CrossColor:
                    ReadCrossColorTransform(transforms[count]);
                    break;
                case TransformType.ColorIndexing:
                    ReadColorIndexingTransform();
                    break;
            }
        }

        GridBuilder main = grids[0];
        // Without a target the grid keeps the FrameBuffer2 that Initialize created, so repeated
        // calls reuse it.
        if (target != null)
        {
            main.SetWriter(target);
        }

        main.WriteCell(width, height);
        // SetRowCount(1) makes ReadEntropyImage skip its own WriteCell call for the main grid,
        // which it only makes while the row count is 0.
        if (deviceState.IsActive())
        {
            grids[0].SetRowCount(1);
        }

        // The main image is read after every transform header, because color indexing sets
        // packedWidth and the transform sub-images come first in the stream.
        ReadEntropyImage(Cursor2.Main, width, height);
        // Transforms are undone last-read first: if a predictor was read before subtract-green,
        // green is added back before the predictor runs.
        for (int index = count - 1; index >= 0; index--)
        {
            switch (transforms[index].GetSource())
            {
                case TransformType.Predictor:
                    ApplyPredictor();
                    break;
                case TransformType.CrossColor:
                    ApplyCrossColor();
                    break;
                case TransformType.SubtractGreen:
                    AddGreen();
                    break;
                case TransformType.ColorIndexing:
                    ApplyColorIndexing();
                    break;
            }
        }
    }

    /// <summary>
    /// Returns null without decoding when the first byte is not the signature; that byte is
    /// consumed either way.
    /// </summary>
    public FrameBuffer2 DecodeFrame(FrameBuffer2 target)
    {
        if (!HasSignature())
        {
            return null;
        }

        DecodeImage(target);
        // Grid 0's writer is the target itself here, because DecodeImage installed it.
        return grids[0].GetWriter();
    }

    public FrameBuffer2 DecodeFrame()
    {
        if (!HasSignature())
        {
            return null;
        }

        DecodeImage();
        return grids[0].GetWriter();
    }

    /// <summary>
    /// Writes alpha into plane 3 of target, one byte per pixel starting each row at the row number
    /// times that plane's stride, and always returns 0.
    /// </summary>
    public int ReadPixels(FrameBuffer2 target)
    {
        switch (state.GetKind())
        {
            // Uncompressed alpha: each row is GetWidth raw bytes read straight from the stream.
            case AlphaCompression.None:
                {
                    for (int j = 0; j < target.GetHeight(); j++)
                    {
                        byte[] sourceArray = reader.ReadBytes(target.GetWidth());
                        MemoryBuffer.CopyBlock(sourceArray, 0L, target.GetPlanes()[3], j * target.GetStrides()[3], sourceArray.Length);
                    }

                    break;
                }
            case AlphaCompression.Lossless:
                {
                    // Lossless alpha is stored as a full image whose green byte (offset 2 in each
                    // 4-byte pixel) carries the alpha value, hence the step of 4.
                    DecodeImage();
                    FrameBuffer2 decoded = grids[0].GetWriter();
                    for (int i = 0; i < target.GetHeight(); i++)
                    {
                        int sourceOffset = decoded.GetPixelOffset(0, i) + 2;
                        int targetOffset = target.GetStrides()[3] * i;
                        for (int k = 0; k < target.GetWidth(); k++)
                        {
                            target.GetPlanes()[3][targetOffset] = decoded.GetPlanes()[0][sourceOffset];
                            targetOffset++;
                            sourceOffset += 4;
                        }
                    }

                    break;
                }
        }

        // A nonzero filter mode means the plane holds differences that AccumulateDeltas turns back
        // into values.
        if (state.GetMode() != 0)
        {
            AccumulateDeltas(target);
        }

        return 0;
    }

    /// <summary>
    /// Undoes the alpha filter in plane 3 in place, with byte arithmetic wrapping modulo 256. The
    /// first row and the first column are rebuilt from their left and upper neighbours whatever the
    /// mode; the switch then handles the inner pixels.
    /// </summary>
    public void AccumulateDeltas(FrameBuffer2 frame)
    {
        int offset = 1;
        // Running sum along row 0: stored 10, 5, 250 becomes 10, 15, 9 after wrapping.
        for (int i = 1; i < frame.GetWidth(); i++)
        {
            frame.GetPlanes()[3][i] += frame.GetPlanes()[3][i - 1];
        }

        offset = frame.GetStrides()[3];
        // Column 0 of each later row adds the byte one stride above it.
        for (int j = 1; j < frame.GetHeight(); j++)
        {
            frame.GetPlanes()[3][offset] += frame.GetPlanes()[3][offset - frame.GetStrides()[3]];
            offset += frame.GetStrides()[3];
        }

        switch (state.GetMode())
        {
            // Each inner pixel adds its already rebuilt left neighbour.
            case AlphaFilter.Horizontal:
                for (int l = 1; l < frame.GetHeight(); l++)
                {
                    offset = l * frame.GetStrides()[3] + 1;
                    for (int n = 1; n < frame.GetWidth(); n++)
                    {
                        frame.GetPlanes()[3][offset] += frame.GetPlanes()[3][offset - 1];
                        offset++;
                    }
                }

                break;
            // Each inner pixel adds the rebuilt pixel one row up.
            case AlphaFilter.Vertical:
                for (int m = 1; m < frame.GetHeight(); m++)
                {
                    offset = m * frame.GetStrides()[3] + 1;
                    for (int column = 1; column < frame.GetWidth(); column++)
                    {
                        frame.GetPlanes()[3][offset] += frame.GetPlanes()[3][offset - frame.GetStrides()[3]];
                        offset++;
                    }
                }

                break;
            // Predicts left + top - top-left through ByteConversions.ClampToByte; left 10, top 20
            // and top-left 5 give 25, which is added to the stored byte.
            case AlphaFilter.Gradient:
                {
                    for (int k = 1; k < frame.GetHeight(); k++)
                    {
                        offset = k * frame.GetStrides()[3] + 1;
                        for (int column = 1; column < frame.GetWidth(); column++)
                        {
                            frame.GetPlanes()[3][offset] += ByteConversions.ClampToByte(frame.GetPlanes()[3][offset - 1] + frame.GetPlanes()[3][offset - frame.GetStrides()[3]] - frame.GetPlanes()[3][offset - frame.GetStrides()[3] - 1]);
                            offset++;
                        }
                    }

                    break;
                }
            // Any other mode leaves the plane as the first row and column pass left it.
            default:
                return;
        }
    }

    /// <summary>
    /// Replaces each main-image pixel by its palette entry. When the palette has 16 or fewer
    /// colors, the indexes are packed several to a green byte and are first spread out to one per
    /// pixel; then byte 2 of every pixel indexes the palette in grids[4].
    /// </summary>
    private void ApplyColorIndexing()
    {
        GridBuilder main = grids[0];
        GridBuilder palette = grids[4];
        IBinaryBuffer pixels = main.GetWriter().GetPlanes()[0];
        byte[] pixelBytes = StreamHelper.GetBytes(ref pixels);
        IBinaryBuffer colors = palette.GetWriter().GetPlanes()[0];
        byte[] colorBytes = StreamHelper.GetBytes(ref colors);
        FrameBuffer2 frame = main.GetWriter();
        FrameBuffer2 paletteFrame = palette.GetWriter();
        int rows = frame.GetHeight();
        int columns = frame.GetWidth();
        if (palette.GetDepth() > 0)
        {
            // Index width in bits: depth 1 gives 4 bits (2 per byte), depth 2 gives 2 bits (4 per
            // byte), depth 3 gives 1 bit (8 per byte).
            int bitsPerIndex = 8 >> palette.GetDepth();
            int stride = main.GetWriter().GetStrides()[0];
            // Each row is copied into this buffer first because unpacked indexes are written back
            // into the same row, over packed bytes that later indexes still have to be read from.
            byte[] buffer = new byte[stride];
            using MemoryStream input = new MemoryStream(buffer);
            if (pixelBytes != null)
            {
                for (int i = 0; i < rows; i++)
                {
                    int rowOffset = main.GetWriter().GetPixelOffset(0, i);
                    System.Array.Copy(pixelBytes, rowOffset, buffer, 0, stride);
                    input.Seek(0L, SeekOrigin.Begin);
                    BitStreamReader3 bitReader = new BitStreamReader3(input);
                    // Skips bytes 0 and 1 of the first packed pixel so reading starts at its green
                    // byte.
                    bitReader.ReadBits(16);
                    int packed = 0;
                    for (int j = 0; j < columns; j++)
                    {
                        pixelBytes[frame.GetPixelOffset(j, i) + 2] = (byte)bitReader.ReadBitsAsInt(bitsPerIndex);
                        packed++;
                        // After 1 << depth indexes the green byte is used up; skipping 24 bits
                        // passes its blue byte and the next pixel's alpha and red bytes, landing
                        // on the next green byte.
                        if (packed == 1 << palette.GetDepth())
                        {
                            bitReader.ReadBits(24);
                            packed = 0;
                        }
                    }
                }
            }
            else
            {
                for (int k = 0; k < rows; k++)
                {
                    int srcOffset = main.GetWriter().GetPixelOffset(0, k);
                    MemoryBuffer.CopyBlock(pixels, srcOffset, buffer, 0L, stride);
                    input.Seek(0L, SeekOrigin.Begin);
                    BitStreamReader3 bitReader = new BitStreamReader3(input);
                    bitReader.ReadBits(16);
                    int packed = 0;
                    for (int l = 0; l < columns; l++)
                    {
                        pixels[frame.GetPixelOffset(l, k) + 2] = (byte)bitReader.ReadBitsAsInt(bitsPerIndex);
                        packed++;
                        if (packed == 1 << palette.GetDepth())
                        {
                            bitReader.ReadBits(24);
                            packed = 0;
                        }
                    }
                }
            }
        }

        // Images of 300 pixels or fewer look each index up in the palette frame directly; larger
        // ones first copy the palette into a flat table.
        if (rows * columns <= 300)
        {
            if (pixelBytes != null && colorBytes != null)
            {
                for (int m = 0; m < rows; m++)
                {
                    for (int n = 0; n < columns; n++)
                    {
                        int offset = frame.GetPixelOffset(n, m);
                        byte index = pixelBytes[offset + 2];
                        ByteConversions.CopyFourBytes(pixelBytes, colorBytes, offset, paletteFrame.GetPixelOffset(index, 0));
                    }
                }
            }
            else
            {
                for (int row = 0; row < rows; row++)
                {
                    for (int column = 0; column < columns; column++)
                    {
                        int offset = frame.GetPixelOffset(column, row);
                        byte index = pixels[offset + 2];
                        MemoryBuffer.CopyBlock(colors, paletteFrame.GetPixelOffset(index, 0), pixels, offset, 4L);
                    }
                }
            }
        }
        else
        {
            // 256 entries of 4 bytes each make 1024, enough for the at most 256 colors
            // ReadColorIndexingTransform allows; entry i starts at i * 4.
            byte[] table = new byte[1024];
            int tableLength = paletteFrame.GetWidth() * 4;
            if (colorBytes != null)
            {
                System.Array.Copy(colorBytes, table, tableLength);
            }
            else
            {
                MemoryBuffer.CopyBlock(colors, 0L, table, 0L, tableLength);
            }

            if (pixelBytes != null)
            {
                for (int row = 0; row < rows; row++)
                {
                    for (int column = 0; column < columns; column++)
                    {
                        int offset = frame.GetPixelOffset(column, row);
                        byte index = pixels[offset + 2];
                        ByteConversions.CopyFourBytes(pixelBytes, table, offset, index * 4);
                    }
                }
            }
            else
            {
                for (int row = 0; row < rows; row++)
                {
                    for (int column = 0; column < columns; column++)
                    {
                        int offset = frame.GetPixelOffset(column, row);
                        byte index = pixels[offset + 2];
                        MemoryBuffer.CopyBlock(table, index * 4, pixels, offset, 4L);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Undoes the cross-color transform per pixel, using the multiplier bytes of the grids[3] block
    /// that covers the pixel.
    /// </summary>
    private void ApplyCrossColor()
    {
        byte[] pixel = new byte[4];
        byte[] multipliers = new byte[4];
        GridBuilder main = grids[0];
        GridBuilder crossColor = grids[3];
        IBinaryBuffer pixels = main.GetWriter().GetPlanes()[0];
        IBinaryBuffer factors = crossColor.GetWriter().GetPlanes()[0];
        byte[] pixelBytes = StreamHelper.GetBytes(ref pixels);
        byte[] factorBytes = StreamHelper.GetBytes(ref factors);
        int rows = main.GetWriter().GetHeight();
        int columns = main.GetWriter().GetWidth();
        if (pixelBytes != null && factorBytes != null)
        {
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // Blocks are 2^depth pixels wide, so with depth 3 column 17 uses block column
                    // 2.
                    int blockX = j >> crossColor.GetDepth();
                    int blockY = i >> crossColor.GetDepth();
                    ReadPixel(crossColor.GetWriter(), factorBytes, blockX, blockY, multipliers);
                    ReadPixel(main.GetWriter(), pixelBytes, j, i, pixel);
                    // Red gains the green-based delta from multiplier byte 3.
                    pixel[1] = (byte)(pixel[1] + ColorTransformDelta((sbyte)multipliers[3], (sbyte)pixel[2]));
                    // Blue gains deltas from green and from red, and that red is the value already
                    // updated on the line above, so the two lines cannot swap.
                    pixel[3] = (byte)(pixel[3] + (ColorTransformDelta((sbyte)multipliers[2], (sbyte)pixel[2]) + ColorTransformDelta((sbyte)multipliers[1], (sbyte)pixel[1])));
                    WritePixel(main.GetWriter(), pixelBytes, j, i, pixel);
                }
            }
        }
        else
        {
            for (int k = 0; k < rows; k++)
            {
                for (int l = 0; l < columns; l++)
                {
                    int blockX = l >> crossColor.GetDepth();
                    int blockY = k >> crossColor.GetDepth();
                    ReadPixel(crossColor.GetWriter(), blockX, blockY, multipliers);
                    ReadPixel(main.GetWriter(), l, k, pixel);
                    pixel[1] = (byte)(pixel[1] + ColorTransformDelta((sbyte)multipliers[3], (sbyte)pixel[2]));
                    pixel[3] = (byte)(pixel[3] + (ColorTransformDelta((sbyte)multipliers[2], (sbyte)pixel[2]) + ColorTransformDelta((sbyte)multipliers[1], (sbyte)pixel[1])));
                    WritePixel(main.GetWriter(), l, k, pixel);
                }
            }
        }
    }

    /// <summary>
    /// Undoes the predictor transform in raster order, so the left and upper neighbours a pixel is
    /// predicted from are already restored.
    /// </summary>
    private void ApplyPredictor()
    {
        GridBuilder main = grids[0];
        GridBuilder predictor = grids[2];
        IBinaryBuffer pixels = main.GetWriter().GetPlanes()[0];
        byte[] pixelBytes = StreamHelper.GetBytes(ref pixels);
        int rows = main.GetWriter().GetHeight();
        int columns = main.GetWriter().GetWidth();
        if (pixelBytes != null)
        {
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    int blockX = j >> predictor.GetDepth();
                    int blockY = i >> predictor.GetDepth();
                    // The mode is the green byte of the predictor block covering the pixel.
                    PredictorMode mode = (PredictorMode)GetChannel(predictor.GetWriter(), blockX, blockY, 2);
                    // Edge pixels ignore the block: (0,0) uses Black, the rest of column 0 uses
                    // Top and the rest of row 0 uses Left, since only those neighbours exist
                    // there.
                    if (j == 0)
                    {
                        mode = (i != 0) ? PredictorMode.Top : PredictorMode.Black;
                    }
                    else if (i == 0)
                    {
                        mode = PredictorMode.Left;
                    }

                    // Modes past ClampAddSubtractHalf, the last one Predict handles, throw a
                    // DecoderException.
                    if (mode > PredictorMode.ClampAddSubtractHalf)
                    {
                        throw new DecoderException(StringDecoder2.GetString(1580342321));
                    }

                    ApplyPredictorAt(main.GetWriter(), pixelBytes, mode, j, i);
                }
            }
        }
        else
        {
            for (int k = 0; k < rows; k++)
            {
                for (int l = 0; l < columns; l++)
                {
                    int blockX = l >> predictor.GetDepth();
                    int blockY = k >> predictor.GetDepth();
                    PredictorMode mode = (PredictorMode)GetChannel(predictor.GetWriter(), blockX, blockY, 2);
                    if (l == 0)
                    {
                        mode = (k != 0) ? PredictorMode.Top : PredictorMode.Black;
                    }
                    else if (k == 0)
                    {
                        mode = PredictorMode.Left;
                    }

                    if (mode > PredictorMode.ClampAddSubtractHalf)
                    {
                        throw new DecoderException(StringDecoder2.GetString(1580342321));
                    }

                    ApplyPredictorAt(main.GetWriter(), mode, l, k);
                }
            }
        }
    }

    /// <summary>
    /// Undoes subtract-green by adding the green byte to red and blue with wrapping: green 200 and
    /// red 100 give red 44.
    /// </summary>
    private void AddGreen()
    {
        GridBuilder main = grids[0];
        IBinaryBuffer pixels = main.GetWriter().GetPlanes()[0];
        for (int i = 0; i < main.GetWriter().GetHeight(); i++)
        {
            for (int j = 0; j < main.GetWriter().GetWidth(); j++)
            {
                int offset = main.GetWriter().GetPixelOffset(j, i);
                byte green = pixels[offset + 2];
                pixels[offset + 1] = (byte)(pixels[offset + 1] + green);
                pixels[offset + 3] = (byte)(pixels[offset + 3] + green);
            }
        }
    }

    /// <summary>
    /// Floor of the mean, computed in int so the sum cannot overflow a byte: 3 and 4 give 3.
    /// </summary>
    private byte Average(byte first, byte second)
    {
        return (byte)((uint)(first + second) >> 1);
    }

    private void AverageBytes(byte[] first, byte[] second, byte[] result)
    {
        for (int i = 0; i < 4; i++)
        {
            result[i] = Average(first[i], second[i]);
        }
    }

    /// <summary>
    /// Consumes 8 bits and compares them with 47, the signature byte expected before a lossless
    /// image.
    /// </summary>
    private bool HasSignature()
    {
        return reader.ReadBitsAsInt(8) == 47;
    }

    /// <summary>
    /// Left plus top minus top-left, passed to MathHelpers.ClampToByte.
    /// </summary>
    private byte ClampAddSubtractFull(int first, int second, int third)
    {
        return MathHelpers.ClampToByte(first + second - third);
    }

    /// <summary>
    /// Moves the average away from top-left by half their difference; C# division truncates toward
    /// zero, so average 100 with top-left 91 gives 104, and with top-left 105 gives 98.
    /// </summary>
    private byte ClampAddSubtractHalf(int first, int second)
    {
        return MathHelpers.ClampToByte(first + (first - second) / 2);
    }

    /// <summary>
    /// Multiplies the packed pixel by a constant, keeps the low 32 bits and shifts right by 32
    /// minus the cache bits, so 4 cache bits keep the top 4 bits, an index from 0 to 15. A later
    /// pixel with the same index replaces the earlier one.
    /// </summary>
    private void AddToColorCache(GridBuilder grid, int argb)
    {
        uint index = (uint)(((506832829L * argb) & 0xFFFFFFFFu) >> 32 - grid.GetCurrentIndex());
        grid.GetIndexes()[index] = argb;
    }

    /// <summary>
    /// Decodes one entropy-coded image of blockWidth by blockHeight into the grid chosen by kind
    /// and returns 0 on every path. The color cache and, for the main image only, the prefix-code
    /// groups are read first; then each symbol from code 0 is a literal pixel (below 256), a
    /// backward-copy length (256 to 279) or a cache index (280 and up).
    /// </summary>
    private int ReadEntropyImage(Cursor2 kind, int blockWidth, int blockHeight)
    {
        GridBuilder grid = grids[(int)kind];
        grid.SetCursor(kind);
        // The main grid is sized only if DecodeImage has not marked a row on it; sub-images are
        // always sized here.
        if (kind != Cursor2.Main || grid.GetRowCount() == 0)
        {
            grid.WriteCell(blockWidth, blockHeight);
        }

        if (reader.ReadBit())
        {
            // Cache size is 2^bits with bits from 1 to 11, so up to 2048 entries; any other value
            // throws.
            grid.SetCurrentIndex(reader.ReadBitsAsInt(4));
            if (grid.GetCurrentIndex() < 1 || grid.GetCurrentIndex() > 11)
            {
                throw new DecoderException(StringDecoder2.GetString(1580342520));
            }

            grid.SetIndexes(new int[1 << grid.GetCurrentIndex()]);
        }
        else
        {
            grid.SetCurrentIndex(0);
        }

        grid.SetColumnCount(1);
        // Only the main image may carry a meta image; it replaces the single group by groupCount
        // groups.
        if (kind == Cursor2.Main && reader.ReadBit())
        {
            ReadMetaPrefixCodes();
            grid.SetColumnCount(groupCount);
        }

        // Each group holds five prefix codes: code 0 for green, lengths and cache indexes, codes 1
        // to 3 for red, blue and alpha, code 4 for distances.
        grid.AllocateGrid(5);
        for (int k = 0; k < grid.GetColumnCount(); k++)
        {
            GridCell[] codes = grid.GetGrid()[k];
            for (int l = 0; l < 5; l++)
            {
                int alphabetSize = SoundData.AlphabetSizes[l];
                // Only code 0 grows by the cache size: 4 cache bits add 16 symbols to its
                // alphabet.
                if (l == 0 && grid.GetCurrentIndex() > 0)
                {
                    alphabetSize += 1 << grid.GetCurrentIndex();
                }

                // A set bit selects the simple-code form; otherwise the code-length form with the
                // alphabet size just computed.
                if (reader.ReadBit())
                {
                    codes[l].ReadSimpleCode();
                }
                else
                {
                    codes[l].ReadCodeLengths(alphabetSize);
                }
            }
        }

        int rowWidth = grid.GetWriter().GetWidth();
        // With packed color indexes the main image is decoded at its packed width, so rows wrap at
        // packedWidth rather than at the frame width.
        if (kind == Cursor2.Main && packedWidth > 0)
        {
            rowWidth = packedWidth;
        }

        int x = 0;
        int y = 0;
        byte[] copied = new byte[4];
        byte[] argb = new byte[4];
        IBinaryBuffer plane = grid.GetWriter().GetPlanes()[0];
        // When GetBytes gives an array, pixels go through it; when it is null the helpers use the
        // plane itself.
        byte[] planeBytes = StreamHelper.GetBytes(ref plane);
        while (y < grid.GetWriter().GetHeight())
        {
            // The group can change per pixel because GetCodeGroup looks it up from the meta-image
            // block holding (x, y).
            GridCell[] group = GetCodeGroup(grid, x, y);
            int symbol = group[0].ReadSymbol();
            if (symbol < 256)
            {
                argb[2] = (byte)symbol;
                argb[1] = (byte)group[1].ReadSymbol();
                argb[3] = (byte)group[2].ReadSymbol();
                argb[0] = (byte)group[3].ReadSymbol();
                WritePixelTo(grid.GetWriter(), planeBytes, x, y, argb);
                // Every decoded pixel, literal or copied, enters the cache while it is enabled, so
                // later cache symbols can refer to it.
                if (grid.GetCurrentIndex() != 0)
                {
                    AddToColorCache(grid, ByteConversions.ReadInt32BigEndian(argb));
                }

                x++;
                if (x == rowWidth)
                {
                    x = 0;
                    y++;
                }

                continue;
            }

            if (symbol < 280)
            {
                int code = symbol - 256;
                int length;
                // Length prefixes 0 to 3 mean lengths 1 to 4; larger ones add extra bits: prefix 5
                // has (5 - 2) >> 1 = 1 extra bit and gives (3 << 1) + bit + 1, so 7 or 8.
                if (code < 4)
                {
                    length = code + 1;
                }
                else
                {
                    int extraBits = (code - 2) >> 1;
                    length = (2 + (code & 1) << extraBits) + reader.ReadBitsAsInt(extraBits) + 1;
                }

                code = group[4].ReadSymbol();
                // Distance prefixes above 39 throw; the rest decode the same way as lengths.
                if (code > 39)
                {
                    throw new DecoderException(StringDecoder2.GetString(1580342434));
                }

                int distance;
                if (code < 4)
                {
                    distance = code + 1;
                }
                else
                {
                    int extraBits = (code - 2) >> 1;
                    distance = (2 + (code & 1) << extraBits) + reader.ReadBitsAsInt(extraBits) + 1;
                }

                // Distances up to 120 index StaticTables.DistanceMap, whose pair is combined as x
                // offset plus y offset times rowWidth and passed with 1 to MathHelpers.Min; larger
                // distances drop 120 and count pixels back in scan order, so 125 means 5 pixels
                // back.
                if (distance <= 120)
                {
                    int offsetX = StaticTables.DistanceMap[distance - 1, 0];
                    int offsetY = StaticTables.DistanceMap[distance - 1, 1];
                    distance = MathHelpers.Min(1, offsetX + offsetY * rowWidth);
                }
                else
                {
                    distance -= 120;
                }

                int sourceX = x;
                int sourceY = y;
                // Walks back distance pixels in rows of rowWidth: with rowWidth 10, position (3,
                // 5) and distance 25, x absorbs 3, two full rows take 20, and the remaining 2 give
                // source (8, 2), which lies 25 pixels earlier in scan order.
                if (distance <= x)
                {
                    sourceX -= distance;
                    distance = 0;
                }
                else
                {
                    sourceX = 0;
                    distance -= x;
                }

                while (distance >= rowWidth)
                {
                    sourceY--;
                    distance -= rowWidth;
                }

                if (distance > 0)
                {
                    sourceX = rowWidth - distance;
                    sourceY--;
                }

                sourceX = MathHelpers.Min(0, sourceX);
                sourceY = MathHelpers.Min(0, sourceY);
                int copiedCount = 0;
                // Pixels are copied one at a time, so a source overlapping the destination repeats
                // a pattern: distance 1 and length 5 write the previous pixel five times.
                while (copiedCount < length)
                {
                    if (grid.GetCurrentIndex() != 0)
                    {
                        ReadPixelFrom(grid.GetWriter(), planeBytes, sourceX, sourceY, copied);
                        WritePixelTo(grid.GetWriter(), planeBytes, x, y, copied);
                        AddToColorCache(grid, ByteConversions.ReadInt32BigEndian(copied));
                    }
                    else if (planeBytes != null)
                    {
                        ByteConversions.CopyFourBytes(planeBytes, planeBytes, grid.GetWriter().GetPixelOffset(x, y), grid.GetWriter().GetPixelOffset(sourceX, sourceY));
                    }
                    else
                    {
                        MemoryBuffer.CopyBlock(plane, grid.GetWriter().GetPixelOffset(sourceX, sourceY), plane, grid.GetWriter().GetPixelOffset(x, y), 4L);
                    }

                    x++;
                    sourceX++;
                    if (x == rowWidth)
                    {
                        x = 0;
                        y++;
                    }

                    if (sourceX == rowWidth)
                    {
                        sourceX = 0;
                        sourceY++;
                    }

                    // Copying stops once either position passes the last row, even if the length
                    // is not used up.
                    if (y == grid.GetWriter().GetHeight() || sourceY == grid.GetWriter().GetHeight())
                    {
                        break;
                    }

                    copiedCount++;
                }
            }
            else
            {
                // Cache symbols index the cache directly and throw when no cache was declared.
                int cacheIndex = symbol - 280;
                if (grid.GetCurrentIndex() == 0)
                {
                    throw new DecoderException(StringDecoder2.GetString(1580343138));
                }

                // An index beyond the cache ends decoding of this image at once, leaving the
                // remaining pixels as they were.
                if (cacheIndex >= 1 << grid.GetCurrentIndex())
                {
                    return 0;
                }

                ByteConversions.WriteInt32BigEndian(argb, grid.GetIndexes()[cacheIndex]);
                WritePixelTo(grid.GetWriter(), planeBytes, x, y, argb);
                x++;
                if (x == rowWidth)
                {
                    x = 0;
                    y++;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads the meta image that assigns a prefix-code group to each block of the main image, and
    /// sets groupCount from the group numbers in it.
    /// </summary>
    private void ReadMetaPrefixCodes()
    {
        int imageWidth = width;
        if (packedWidth > 0)
        {
            imageWidth = packedWidth;
        }

        // Block size is 2^bits with bits from 2 to 9; the meta image has one pixel per block, each
        // dimension passed through MathHelpers.AlignUp to that block size and shifted down.
        int bits = reader.ReadBitsAsInt(3) + 2;
        int sampledWidth = MathHelpers.AlignUp(imageWidth, 1 << bits) >> bits;
        int sampledHeight = MathHelpers.AlignUp(height, 1 << bits) >> bits;
        if (ReadEntropyImage(Cursor2.Meta, sampledWidth, sampledHeight) >= 0)
        {
            GridBuilder meta = grids[1];
            // The depth is set only after the meta image is read; GetCodeGroup uses it for the
            // main-image pixels decoded next.
            meta.SetDepth(bits);
            int maxGroup = 0;
            for (int i = 0; i < meta.GetWriter().GetHeight(); i++)
            {
                for (int j = 0; j < meta.GetWriter().GetWidth(); j++)
                {
                    int high = GetChannel(meta.GetWriter(), j, i, 1);
                    int low = GetChannel(meta.GetWriter(), j, i, 2);
                    // Red byte is the high part and green the low: red 1 and green 4 give group
                    // 260.
                    int group = (high << 8) | low;
                    maxGroup = MathHelpers.Min(maxGroup, group);
                }
            }

            // One more than the result, so group numbers 0 to maxGroup each get a slot.
            groupCount = maxGroup + 1;
        }
    }

    /// <summary>
    /// Picks the five codes for pixel (x, y): group 0 while the meta depth is 0, otherwise the
    /// group stored in the meta block covering the pixel.
    /// </summary>
    private GridCell[] GetCodeGroup(GridBuilder grid, int x, int y)
    {
        GridBuilder meta = grids[1];
        int group = 0;
        if (meta.GetDepth() > 0)
        {
            int blockX = x >> meta.GetDepth();
            int blockY = y >> meta.GetDepth();
            int high = GetChannel(meta.GetWriter(), blockX, blockY, 1);
            int low = GetChannel(meta.GetWriter(), blockX, blockY, 2);
            group = (high << 8) | low;
        }

        var codeGroups = grid.GetGrid();
        // A group number past the allocated groups throws instead of indexing out of range.
        if (group >= codeGroups.Length)
        {
            throw new DecoderException("Invalid prefix code group.");
        }

        return codeGroups[group];
    }

    /// <summary>
    /// Copies the four bytes at (x, y) from plane 0, or zeros when GetPixelOffset returns a
    /// negative offset; the overload below reads from the byte array instead.
    /// </summary>
    private void ReadPixel(FrameBuffer2 frame, int x, int y, byte[] pixel)
    {
        int offset = frame.GetPixelOffset(x, y);
        if (offset < 0)
        {
            for (int i = 0; i < 4; i++)
            {
                pixel[i] = 0;
            }

            return;
        }

        for (int j = 0; j < 4; j++)
        {
            pixel[j] = frame.GetPlanes()[0][offset + j];
        }
    }

    private void ReadPixel(FrameBuffer2 frame, byte[] bytes, int x, int y, byte[] pixel)
    {
        int offset = frame.GetPixelOffset(x, y);
        if (offset < 0)
        {
            for (int i = 0; i < 4; i++)
            {
                pixel[i] = 0;
            }

            return;
        }

        for (int j = 0; j < 4; j++)
        {
            pixel[j] = bytes[offset + j];
        }
    }

    /// <summary>
    /// Like ReadPixel but returns a new array on each call, which ApplyPredictorAt relies on when
    /// it changes the pixel before writing it back.
    /// </summary>
    private byte[] GetPixel(FrameBuffer2 frame, int x, int y)
    {
        byte[] pixel = new byte[4];
        int offset = frame.GetPixelOffset(x, y);
        if (offset < 0)
        {
            return pixel;
        }

        for (int i = 0; i < 4; i++)
        {
            pixel[i] = frame.GetPlanes()[0][offset + i];
        }

        return pixel;
    }

    private byte[] GetPixel(FrameBuffer2 frame, byte[] bytes, int x, int y)
    {
        byte[] pixel = new byte[4];
        int offset = frame.GetPixelOffset(x, y);
        if (offset < 0)
        {
            return pixel;
        }

        for (int i = 0; i < 4; i++)
        {
            pixel[i] = bytes[offset + i];
        }

        return pixel;
    }

    /// <summary>
    /// Reads through the byte array when there is one, otherwise through plane 0, so
    /// ReadEntropyImage can call it on either path.
    /// </summary>
    private void ReadPixelFrom(FrameBuffer2 frame, byte[] bytes, int x, int y, byte[] pixel)
    {
        int offset = frame.GetPixelOffset(x, y);
        if (offset < 0)
        {
            for (int i = 0; i < 4; i++)
            {
                pixel[i] = 0;
            }

            return;
        }

        if (bytes != null)
        {
            for (int j = 0; j < 4; j++)
            {
                pixel[j] = bytes[offset + j];
            }

            return;
        }

        for (int k = 0; k < 4; k++)
        {
            pixel[k] = frame.GetPlanes()[0][offset + k];
        }
    }

    /// <summary>
    /// Returns one byte of a pixel, or 0 when offset plus channel is negative; callers pass
    /// channels 1 and 2 for red and green.
    /// </summary>
    private int GetChannel(FrameBuffer2 frame, int x, int y, int channel)
    {
        int offset = frame.GetPixelOffset(x, y) + channel;
        if (offset < 0)
        {
            return 0;
        }

        return frame.GetPlanes()[0][offset];
    }

    /// <summary>
    /// Fills result with the prediction for one pixel from its four neighbours, byte by byte.
    /// </summary>
    private void Predict(PredictorMode mode, byte[] result, byte[] left, byte[] topLeft, byte[] top, byte[] topRight)
    {
        switch (mode)
        {
            // Unknown modes leave result as the zeros ApplyPredictorAt created, so the stored
            // bytes stay unchanged.
            default:
                return;
            // Opaque black: alpha 255 and all colors 0.
            case PredictorMode.Black:
                result[0] = byte.MaxValue;
                result[1] = 0;
                result[2] = 0;
                result[3] = 0;
                return;
            case PredictorMode.Left:
                ByteConversions.CopyFourBytesFromStart(result, left);
                return;
            case PredictorMode.Top:
                ByteConversions.CopyFourBytesFromStart(result, top);
                return;
            case PredictorMode.TopRight:
                ByteConversions.CopyFourBytesFromStart(result, topRight);
                return;
            case PredictorMode.TopLeft:
                ByteConversions.CopyFourBytesFromStart(result, topLeft);
                return;
            // Average of left and top-right, then averaged with top.
            case PredictorMode.AverageLeftTopRightTop:
                result[0] = Average(Average(left[0], topRight[0]), top[0]);
                result[1] = Average(Average(left[1], topRight[1]), top[1]);
                result[2] = Average(Average(left[2], topRight[2]), top[2]);
                result[3] = Average(Average(left[3], topRight[3]), top[3]);
                return;
            case PredictorMode.AverageLeftTopLeft:
                AverageBytes(left, topLeft, result);
                return;
            case PredictorMode.AverageLeftTop:
                AverageBytes(left, top, result);
                return;
            case PredictorMode.AverageTopLeftTop:
                AverageBytes(topLeft, top, result);
                return;
            case PredictorMode.AverageTopTopRight:
                AverageBytes(top, topRight, result);
                return;
            // Average of the left/top-left and top/top-right averages.
            case PredictorMode.AverageAll:
                result[0] = Average(Average(left[0], topLeft[0]), Average(top[0], topRight[0]));
                result[1] = Average(Average(left[1], topLeft[1]), Average(top[1], topRight[1]));
                result[2] = Average(Average(left[2], topLeft[2]), Average(top[2], topRight[2]));
                result[3] = Average(Average(left[3], topLeft[3]), Average(top[3], topRight[3]));
                return;
            case PredictorMode.Select:
                ByteConversions.CopyFourBytesFromStart(result, Select(left, top, topLeft));
                return;
            case PredictorMode.ClampAddSubtractFull:
                result[0] = ClampAddSubtractFull(left[0], top[0], topLeft[0]);
                result[1] = ClampAddSubtractFull(left[1], top[1], topLeft[1]);
                result[2] = ClampAddSubtractFull(left[2], top[2], topLeft[2]);
                result[3] = ClampAddSubtractFull(left[3], top[3], topLeft[3]);
                return;
            case PredictorMode.ClampAddSubtractHalf:
                result[0] = ClampAddSubtractHalf(Average(left[0], top[0]), topLeft[0]);
                result[1] = ClampAddSubtractHalf(Average(left[1], top[1]), topLeft[1]);
                result[2] = ClampAddSubtractHalf(Average(left[2], top[2]), topLeft[2]);
                result[3] = ClampAddSubtractHalf(Average(left[3], top[3]), topLeft[3]);
                return;
        }
    }

    /// <summary>
    /// Restores pixel (x, y) by adding the prediction to the stored residual; neighbours with a
    /// negative offset come back from GetPixel as zeros.
    /// </summary>
    private void ApplyPredictorAt(FrameBuffer2 frame, PredictorMode mode, int x, int y)
    {
        byte[] left = GetPixel(frame, x - 1, y);
        byte[] topLeft = GetPixel(frame, x - 1, y - 1);
        byte[] top = GetPixel(frame, x, y - 1);
        // In the last column the top-right neighbour is the first pixel of the current row, which
        // is already restored.
        byte[] topRight = x == frame.GetWidth() - 1 ? GetPixel(frame, 0, y) : GetPixel(frame, x + 1, y - 1);
        byte[] prediction = new byte[4];
        Predict(mode, prediction, left, topLeft, top, topRight);
        byte[] pixel = GetPixel(frame, x, y);
        // Byte additions wrap modulo 256: residual 250 plus prediction 10 gives 4.
        pixel[0] += prediction[0];
        pixel[1] += prediction[1];
        pixel[2] += prediction[2];
        pixel[3] += prediction[3];
        WritePixel(frame, x, y, pixel);
    }

    private void ApplyPredictorAt(FrameBuffer2 frame, byte[] bytes, PredictorMode mode, int x, int y)
    {
        byte[] left = GetPixel(frame, bytes, x - 1, y);
        byte[] topLeft = GetPixel(frame, bytes, x - 1, y - 1);
        byte[] top = GetPixel(frame, bytes, x, y - 1);
        byte[] topRight = x == frame.GetWidth() - 1 ? GetPixel(frame, bytes, 0, y) : GetPixel(frame, bytes, x + 1, y - 1);
        byte[] prediction = new byte[4];
        Predict(mode, prediction, left, topLeft, top, topRight);
        byte[] pixel = GetPixel(frame, bytes, x, y);
        pixel[0] += prediction[0];
        pixel[1] += prediction[1];
        pixel[2] += prediction[2];
        pixel[3] += prediction[3];
        WritePixel(frame, bytes, x, y, pixel);
    }

    /// <summary>
    /// Reads the block bits and the multiplier sub-image into grids[3]; the depth set afterwards
    /// lets ApplyCrossColor map pixels to blocks.
    /// </summary>
    private void ReadCrossColorTransform(RenderState6 transform)
    {
        ReadTransformSize(transform);
        // GetAnchorY and GetExtentX hold the block counts across and down that ReadTransformSize
        // computed.
        ReadEntropyImage(Cursor2.CrossColor, transform.GetAnchorY(), transform.GetExtentX());
        grids[3].SetDepth(transform.GetAnchorX());
    }

    /// <summary>
    /// Reads the palette and decides how many indexes share one main-image pixel; 8 bits give 1 to
    /// 256 colors.
    /// </summary>
    private void ReadColorIndexingTransform()
    {
        int colorCount = reader.ReadBitsAsInt(8) + 1;
        int depth = 0;
        // Two colors pack 8 per pixel (depth 3), 3 or 4 pack 4 (depth 2), 5 to 16 pack 2 (depth
        // 1), more take one pixel each (depth 0).
        if (colorCount <= 2)
        {
            depth = 3;
        }
        else if (colorCount <= 4)
        {
            depth = 2;
        }
        else if (colorCount <= 16)
        {
            depth = 1;
        }

        ReadEntropyImage(Cursor2.Palette, colorCount, 1);
        GridBuilder palette = grids[4];
        palette.SetDepth(depth);
        if (depth > 0)
        {
            // Packed width rounds up: width 10 at depth 2 gives (10 + 3) >> 2 = 3 pixels per row.
            packedWidth = (width + ((1 << depth) - 1)) >> depth;
        }

        // Palette entries are stored as differences from the entry before, so each byte adds the
        // byte four places back, wrapping: stored red 10 then 5 gives 10 and 15.
        for (int i = 4; i < palette.GetWriter().GetWidth() * 4; i++)
        {
            palette.GetWriter().GetPlanes()[0][i] += palette.GetWriter().GetPlanes()[0][i - 4];
        }
    }

    /// <summary>
    /// Same steps as ReadCrossColorTransform, but fills grids[2] with predictor modes.
    /// </summary>
    private void ReadPredictorTransform(RenderState6 transform)
    {
        ReadTransformSize(transform);
        ReadEntropyImage(Cursor2.Predictor, transform.GetAnchorY(), transform.GetExtentX());
        grids[2].SetDepth(transform.GetAnchorX());
    }

    /// <summary>
    /// Stores the block bits (2 to 9) in AnchorX, and in AnchorY and ExtentX the block counts
    /// across and down, each dimension passed through MathHelpers.AlignUp to 2^bits and shifted
    /// down.
    /// </summary>
    private void ReadTransformSize(RenderState6 transform)
    {
        transform.SetAnchorX(reader.ReadBitsAsInt(3) + 2);
        transform.SetAnchorY(MathHelpers.AlignUp(width, 1 << transform.GetAnchorX()) >> transform.GetAnchorX());
        transform.SetExtentX(MathHelpers.AlignUp(height, 1 << transform.GetAnchorX()) >> transform.GetAnchorX());
    }

    /// <summary>
    /// Estimates each byte as left + top - top-left and returns whichever of left or top is closer
    /// in summed absolute difference, top on a tie; with left 10, top 20 and top-left 10 in every
    /// byte the estimate is 20, so top wins.
    /// </summary>
    private byte[] Select(byte[] left, byte[] top, byte[] topLeft)
    {
        int estimate = left[0] + top[0] - topLeft[0];
        int estimate2 = left[1] + top[1] - topLeft[1];
        int estimate3 = left[2] + top[2] - topLeft[2];
        int estimate4 = left[3] + top[3] - topLeft[3];
        if (Math.Abs(estimate - left[0]) + Math.Abs(estimate2 - left[1]) + Math.Abs(estimate3 - left[2]) + Math.Abs(estimate4 - left[3]) < Math.Abs(estimate - top[0]) + Math.Abs(estimate2 - top[1]) + Math.Abs(estimate3 - top[2]) + Math.Abs(estimate4 - top[3]))
        {
            return left;
        }

        return top;
    }

    private void WritePixel(FrameBuffer2 frame, int x, int y, byte[] pixel)
    {
        int offset = frame.GetPixelOffset(x, y);
        for (int i = 0; i < 4; i++)
        {
            frame.GetPlanes()[0][offset + i] = pixel[i];
        }
    }

    private void WritePixel(FrameBuffer2 frame, byte[] bytes, int x, int y, byte[] pixel)
    {
        int offset = frame.GetPixelOffset(x, y);
        for (int i = 0; i < 4; i++)
        {
            bytes[offset + i] = pixel[i];
        }
    }

    /// <summary>
    /// Writes through the byte array when present, otherwise through plane 0, matching
    /// ReadPixelFrom.
    /// </summary>
    private void WritePixelTo(FrameBuffer2 frame, byte[] bytes, int x, int y, byte[] pixel)
    {
        int offset = frame.GetPixelOffset(x, y);
        if (bytes != null)
        {
            for (int i = 0; i < 4; i++)
            {
                bytes[offset + i] = pixel[i];
            }

            return;
        }

        for (int j = 0; j < 4; j++)
        {
            frame.GetPlanes()[0][offset + j] = pixel[j];
        }
    }

    /// <summary>
    /// Both constructors end here: the reader is shared with all five grids, and each grid gets its
    /// Cursor2 from its slot number and a new FrameBuffer2.
    /// </summary>
    private void Initialize(BitStreamReader3 bitReader, DeviceState deviceState)
    {
        reader = bitReader;
        state = deviceState;
        for (int i = 0; i < grids.Length; i++)
        {
            var grid = new GridBuilder(reader);
            grid.SetCursor((Cursor2)i);
            grid.SetWriter(new FrameBuffer2());
            grids[i] = grid;
        }
    }
}
