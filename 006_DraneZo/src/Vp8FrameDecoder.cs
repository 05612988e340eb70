/*
 * Decodes one compressed video frame per DecodeFrame call from a BitStreamReader3 into a
 * FrameBuffer2. A header range decoder supplies segment ids, modes and motion vectors, and one to
 * eight partition range decoders supply coefficient tokens. DecodeFrame reads the header, picks
 * the output buffer and the four reference buffers, can run a separate header pass (DecodeModes),
 * and then lets DecodeRows handle each macroblock row in turn: header, residual tokens,
 * prediction, residual add and filter parameters for each macroblock, then loop filtering of the
 * finished row. Across calls the decoder keeps the reference slots, the above and left context
 * arrays, the per-segment quantizers and a motion-vector clamp window that moves 64 units per
 * macroblock step. The arrays ConfigureSize allocates must match the frame size before DecodeRows
 * indexes them.
 */
using System;
using System.Collections.Generic;

internal sealed partial class Vp8FrameDecoder : IDisposable
{
    #region Variables
    /// <summary>
    /// Used only by AddResiduals, which passes it coefficient blocks from macroblockState together
    /// with a plane, an offset and a stride.
    /// </summary>
    private readonly BlockWriter3 blockWriter;
    private BitStreamReader3 reader;
    /// <summary>
    /// DecodeFrame replaces this with the target buffer only after the reference slots are chosen,
    /// so references[0] and, when refreshLast is set, references[1] hold the buffer from before
    /// that assignment.
    /// </summary>
    private FrameBuffer2 currentFrame;
    /// <summary>
    /// Set once per frame in DecodeFrame; gates both SetFilterParameters inside DecodeRow and
    /// FilterRow after each row.
    /// </summary>
    private bool loopFilterEnabled;
    private int height;
    private DeviceState deviceState;
    /// <summary>
    /// Four context bytes per macroblock column (4 * macroblockColumns) used as the above context
    /// for key-frame sub-block modes in the single-partition layout; DecodeFrame sets every byte to
    /// 2 at the start of such a key frame.
    /// </summary>
    private byte[] aboveIntraModes;
    private bool isKeyFrame;
    private int lumaStride;
    /// <summary>
    /// Holds the same MacroblockInfo objects as macroblockStore, shifted down by one entry (see
    /// ConfigureSize), and is indexed by DecodeRow in the single-partition layout.
    /// </summary>
    private IList<MacroblockInfo> macroblocks;
    /// <summary>
    /// Sized (macroblockColumns + 2) * (macroblockRows + 2) when multiPartition is set, so every
    /// macroblock has border neighbours, otherwise macroblockColumns * (2 * macroblockRows + 1).
    /// </summary>
    private IList<MacroblockInfo> macroblockStore;
    private short macroblockRows;
    /// <summary>
    /// Fixed by ConfigureSize from partitionCount; it selects which of the two macroblock layouts
    /// and index formulas DecodeRow, DecodeInterModes and DecodeSplitMotionVectors use.
    /// </summary>
    private bool multiPartition;
    private bool skipEnabled;
    private short macroblockColumns;
    /// <summary>
    /// A power of two from 1 to 8. DecodeRow picks partitions[row &amp; (partitionCount - 1)], so
    /// rows take the partitions in turn; with 4 partitions row 5 uses partition 1.
    /// </summary>
    private int partitionCount;
    private BlockReconstructor reconstructor;
    private FrameBuffer2 previousFrame;
    private RangeDecoder2 headerDecoder;
    /// <summary>
    /// macroblockColumns + 1 buffers of 32 bytes; FilterRow stores column c's bottom pixel rows in
    /// entry c + 1: 16 luma bytes, then 8 bytes for each chroma plane.
    /// </summary>
    private byte[][] bottomEdges;
    /// <summary>
    /// Nine flags per macroblock column, each 0 or 1 and meaning that the block above had tokens:
    /// entries 0 to 3 for the luma block columns, 4 to 7 for the chroma blocks (plane table 4 at 4
    /// and 6, plane table 5 at 5 and 7), and 8 for the second-order block.
    /// </summary>
    private byte[][] aboveNonZero;
    /// <summary>
    /// A ReferenceMode value from ReadCopySource stored as an int; DecodeFrame uses it as an index
    /// into frames unless it is -1.
    /// </summary>
    private int altRefSource;
    private int goldenSource;
    /// <summary>
    /// Nonzero means references[1] becomes the buffer held in currentFrame rather than frames[1];
    /// it also takes part in the choice of PredictionMode.
    /// </summary>
    private int refreshLast;
    private int chromaStride;
    private int width;
    /// <summary>
    /// Per-row working state: the round count holds the row number shifted left by 16, the nonce
    /// bytes hold the left non-zero flags (same layout as aboveNonZero), the key table holds
    /// coefficient blocks, the block table holds token counts per block and the streams hold one
    /// ByteTriplet of filter parameters per column.
    /// </summary>
    private CipherState3 macroblockState;

    /// <summary>
    /// Token partitions
    /// </summary>
    private readonly RangeDecoder2[] partitions = new RangeDecoder2[8];
    private readonly LoopFilter loopFilter = new LoopFilter();

    /// <summary>
    /// Reference Frames
    /// </summary>
    private readonly FrameBuffer2[] frames = new FrameBuffer2[4];
    /// <summary>
    /// Five buffers for four slots, so GetFreeFrame can find one that no slot holds.
    /// </summary>
    private readonly FrameBuffer2[] framePool = new FrameBuffer2[5];
    /// <summary>
    /// Context for key-frame sub-block modes from the macroblock to the left; each row starts with
    /// all four bytes set to 2.
    /// </summary>
    private readonly byte[] leftIntraModes = new byte[4];
    /// <summary>
    /// The secondary block is indexed by the 0–3 value DecodeMacroblockHeader stores for each
    /// block, and the primary block by the macroblock mode; SetFilterParameters adds both when the
    /// deltas are initialized.
    /// </summary>
    private readonly KeyMaterial2 filterDeltas = new KeyMaterial2();
    private readonly FrameBuffer2[] references = new FrameBuffer2[4];
    private readonly StateTables[] probabilities = new StateTables[2];
    /// <summary>
    /// One TableSet per segment, filled by SetupDequantization: the first table for luma, the
    /// second for the second-order block, the third for chroma, each with entry 0 for coefficient
    /// position 0 and entry 1 for all later positions.
    /// </summary>
    private readonly TableSet[] quantizers = new TableSet[4];
    /// <summary>
    /// DecodeMacroblockHeader increments entry (reference - 1) for each inter macroblock;
    /// ExtendReferenceEdges compares these counts with the macroblock index.
    /// </summary>
    private readonly int[] referenceCounts = new int[3];
    /// <summary>
    /// When closed, segment ids are read per macroblock; when ready but not closed they are copied
    /// from the previous frame's map; when not dirty, segment values are added to the frame-level
    /// base values.
    /// </summary>
    private readonly CryptoState segmentation = new CryptoState();
    private readonly sbyte[] signBias = new sbyte[4];
    /// <summary>
    /// The clamp window for motion vectors. DecodeFrame and DecodeModes set one component to -64
    /// and (rows - 1) * 64 + 64 and move it down 64 per row, and DecodeRow does the same for the
    /// other component with the column count, so with 10 columns the maximum is 640 at column 0 and
    /// 448 at column 3.
    /// </summary>
    private MotionVector maxMotion = MotionVector.bxit();
    private MotionVector minMotion = MotionVector.bxit();
    #endregion

    /// <summary>
    /// currentFrame starts as an empty FrameBuffer2, so references[0] is non-null on the first
    /// DecodeFrame call.
    /// </summary>
    public Vp8FrameDecoder(BitStreamReader3 reader, DeviceState state)
    {
        blockWriter = new BlockWriter3();
        currentFrame = new FrameBuffer2();
        Initialize(state, reader);
    }

    /// <summary>
    /// Packs two components into one int so that vectors can be compared as a single value: the
    /// int's bytes 0–1 come from bxip() and bytes 2–3 from bxir(), in BitConverter's machine byte
    /// order. With bxip() = 3 and bxir() = -1 the bytes are 03 00 FF FF, which gives -65533.
    /// UnpackPoint reverses this.
    /// </summary>
    public static int PackPoint(MotionVector point)
    {
        byte[] x = BitConverter.GetBytes(point.bxip());
        byte[] y = BitConverter.GetBytes(point.bxir());
        x[2] = y[0];
        x[3] = y[1];
        return BitConverter.ToInt32(x, 0);
    }

    /// <summary>
    /// Arrays are not IDisposable, so the first two checks dispose nothing when the lists are the
    /// arrays created by CreateMacroblocks; only the first partitionCount decoders are disposed.
    /// </summary>
    public void Dispose()
    {
        if (macroblocks is IDisposable disposableBlocks)
            disposableBlocks.Dispose();

        if (macroblockStore is IDisposable disposableStore)
            disposableStore.Dispose();

        headerDecoder.Dispose();

        for (int i = 0; i < partitionCount; i++)
            partitions[i].Dispose();
    }

    /// <summary>
    /// Decompress a frame.
    /// </summary>
    /// <returns>The frame buffer that contains the decompressed image.</returns>
    public FrameBuffer2 DecodeFrame(long size, FrameBuffer2 output)
    {
        FrameBuffer2 target;

        // Without a size the frame runs to the end of the stream; with position 100 and size 500
        // the frame data ends at 600.
        long end = reader.GetStream().Length;
        if (size != 0L)
            end = reader.GetStream().Position + size;

        ReadFrameHeader(end);

        // Captured before frames[0] may be replaced, and stored into previousFrame after the
        // header pass so that the next frame's segment map copy reads this one.
        FrameBuffer2 previous = frames[0];
        // Partial is chosen only when refreshLast is zero and both copy sources are nonzero;
        // otherwise key frames get Intra and other frames Inter. The loop filter runs only when
        // the filter level is nonzero and the mode's integer value is above 1.
        PredictionMode mode = !(refreshLast != 0 || goldenSource == 0 || altRefSource == 0)
            ? PredictionMode.Partial
            : !isKeyFrame ? PredictionMode.Inter : PredictionMode.Intra;

        loopFilterEnabled = loopFilter.GetFilterLevel() != 0 && 1 < (int)mode;
        reconstructor.SetEnabled(loopFilterEnabled);

        // A caller buffer is used as is and does not enter the reference slots; otherwise a free
        // pool buffer becomes frames[0].
        if (output != null)
        {
            target = output;
        }
        else
        {
            FrameBuffer2 frame = GetFreeFrame();
            frames[0] = frame;
            target = frame;
        }

        // Strides are read from the target after Configure, and DecodeRow, FilterRow and the other
        // helpers use them for every plane offset.
        target.Configure(width, height, PlaneFlags.Yuv420);
        lumaStride = target.GetStrides()[0];
        chromaStride = target.GetStrides()[1];

        // Inter frames predict from the three other slots, so a missing one stops decoding with a
        // DecoderException.
        if (!isKeyFrame)
        {
            if (frames[1] == null || frames[2] == null || frames[3] == null)
                throw new DecoderException(StringDecoder2.GetString(1580339766));
        }

        // One byte per macroblock for segment ids, written by DecodeMacroblockHeader at row *
        // macroblockColumns + column; a 40 by 30 pixel frame has 3 by 2 macroblocks and gets 6
        // bytes.
        target.SetBuffer(new byte[macroblockColumns * macroblockRows]);

        // The slots are filled before currentFrame changes to the target.
        references[3] = altRefSource != -1 ? frames[altRefSource] : frames[3];
        references[2] = goldenSource != -1 ? frames[goldenSource] : frames[2];
        references[1] = refreshLast != 0 ? currentFrame : frames[1];
        references[0] = currentFrame;

        if (!multiPartition)
            MathHelpers.FillList<MacroblockInfo>(macroblocks, null, true, macroblockRows * 2 - 1, macroblockColumns);

        if (!multiPartition && isKeyFrame)
            MathHelpers.Fill<byte>(aboveIntraModes, 2);

        // Runs the header pass over macroblockStore with layout 1 ahead of reconstruction; it
        // needs a previous frame and segmentation that is ready but not closed.
        if (!multiPartition && previousFrame != null && segmentation.GetReady() && !segmentation.GetClosed())
            DecodeModes(target, previousFrame);

        currentFrame = target;
        previousFrame = previous;

        // The row component of the clamp window starts at the top row; DecodeRows moves it down
        // after each row.
        minMotion.bxis(-64);
        maxMotion.bxis(((macroblockRows - 1) << 6) + 64);

        DecodeRows();
        return currentFrame;
    }

    /// <summary>
    /// With refresh set the frame copies from the current frame; otherwise two bits pick the
    /// source: 1 gives Last, 2 gives the other of Golden and AltRef (Golden for the alternate
    /// frame, AltRef for the golden frame), and 0 or 3 gives None.
    /// </summary>
    private ReferenceMode ReadCopySource(int refresh, ReferenceMode target)
    {
        if (refresh != 0)
            return ReferenceMode.Current;

        int source = headerDecoder.DecodeBits(2);

        if (source == 1)
            return ReferenceMode.Last;

        if (source == 2)
            return target != ReferenceMode.Golden ? ReferenceMode.Golden : ReferenceMode.AltRef;

        return ReferenceMode.None;
    }

    private void SaveBottomRow(byte[] edge, int lumaOffset, int uOffset, int vOffset, bool lumaOnly)
    {
        // Copies pixel row 15 of the macroblock's luma, and rows 7 of the chroma planes, into one
        // 32-byte edge buffer; with lumaOnly the chroma offsets are never used, which is why
        // FilterRow can pass -1.
        MemoryBuffer.CopyBlock(currentFrame.GetPlanes()[0], lumaOffset + 15 * lumaStride, edge, 0, 16);
        if (lumaOnly)
            return;

        MemoryBuffer.CopyBlock(currentFrame.GetPlanes()[1], uOffset + 7 * chromaStride, edge, 16, 8);
        MemoryBuffer.CopyBlock(currentFrame.GetPlanes()[2], vOffset + 7 * chromaStride, edge, 24, 8);
    }

    private void ClampMotionVector(MotionVector target, MotionVector source)
    {
        // Each component is clamped between the matching components of minMotion and maxMotion and
        // written into target; source is only read.
        target.bxiq(MathHelpers.ClampToInt((double)source.bxip(), minMotion.bxip(), maxMotion.bxip()));
        target.bxis(MathHelpers.ClampToInt((double)source.bxir(), minMotion.bxir(), maxMotion.bxir()));
    }

    private int DecodeCoefficients(RangeDecoder2 decoder, short[] output, byte[][][] bands, int start, int context, short[] dequant, byte[] zigzag)
    {
        // Returns one past the position of the last decoded coefficient, or 0 when the first
        // end-of-block test with probs[0] ends the block; a block with only its DC at start 0
        // returns 1. The context is the sum of the two neighbour flags, 0 to 2.
        byte[] probs = bands[start][context];

        if (decoder.DecodeBoolean(probs[0]) != 0)
            return DecodeTokens(decoder, output, bands, start, probs, dequant, CodeTables2.CodeTable30);

        return 0;
    }

    private int DecodeTokens(RangeDecoder2 decoder, short[] output, byte[][][] bands, int position, byte[] probs, short[] dequant, byte[] zigzag)
    {
        // The first pass skips the end-of-block test because DecodeCoefficients has just read it;
        // later passes test probs[0] of the context DecodeToken left in probs.
        bool first = true;
        while (first || decoder.DecodeBoolean(probs[0]) != 0)
        {
            first = false;
            if (!DecodeToken(decoder, output, bands, ref position, ref probs, dequant, zigzag))
                break;

            // Position 16 ends the block even without an end-of-block token.
            if (++position >= 16)
                break;
        }

        return position;
    }

    /// <summary>
    /// Decodes one coefficient token.
    /// </summary>
    /// <param name="decoder">the bool decoder</param>
    /// <param name="output">the coefficients</param>
    /// <param name="bands">probabilities array</param>
    /// <param name="position">current coefficient position</param>
    /// <param name="probs">current probabilities</param>
    /// <param name="dequant">dequantization factors</param>
    /// <param name="zigzag">coefficient order</param>
    private bool DecodeToken(RangeDecoder2 decoder, short[] output, byte[][][] bands, ref int position, ref byte[] probs, short[] dequant, byte[] zigzag)
    {
        // Each zero token advances the position and switches to context 0 of the next band;
        // running off position 16 returns false and writes nothing.
        while (decoder.DecodeBoolean(probs[1]) == 0)
        {
            if (++position == 16)
                return false;

            probs = bands[position][0];
        }

        int value;

        if (decoder.DecodeBoolean(probs[2]) == 0)
        {
            value = 1;

            if (position < bands.Length - 1)
                probs = bands[position + 1][1];
        }
        else
        {
            if (decoder.DecodeBoolean(probs[3]) == 0)
            {
                // Values 2, 3 or 4: the first bit chooses 2 when zero, otherwise the second bit
                // gives 3 or 4.
                value = decoder.DecodeBoolean(probs[4]);

                if (value != 0)
                    value += decoder.DecodeBit(probs[5]);

                value += 2;
            }
            else if (decoder.DecodeBoolean(probs[6]) == 0)
            {
                // Values 5–6 take one bit and values 7–10 take two bits, all with fixed
                // probabilities from CodeTables2 rather than from probs.
                if (decoder.DecodeBoolean(probs[7]) == 0)
                    value = 5 + decoder.DecodeBit(CodeTables2.CodeTable32[0]);
                else
                {
                    value = 7;
                    value += decoder.DecodeBit(CodeTables2.CodeTable33[0]) << 1;
                    value += decoder.DecodeBit(CodeTables2.CodeTable33[1]);
                }
            }
            else
            {
                // Two bits form the category 0–3 and the base is 3 + (8 << category), giving 11,
                // 19, 35 or 67, to which DecodeBytes adds the extra bits from that category's
                // table; category 2 starts at 35.
                int high = decoder.DecodeBit(probs[8]);

                int category;

                int low = decoder.DecodeBit(probs[9 + high]);
                category = (high << 1) + low;
                value = 3 + (8 << category);
                value += decoder.DecodeBytes(CodeTables2.ctec[category]);
            }

            if (position < bands.Length - 1)
                probs = bands[position + 1][2];
        }

        // The sign bit is read with even probability, the value is scaled by dequant[0] at
        // position 0 and dequant[1] elsewhere, and the result is stored at zigzag[position].
        output[zigzag[position]] = (short)((decoder.DecodeEvenBit() != 0 ? -value : value) * dequant[Convert.ToInt16(position != 0)]);

        return true;
    }

    private void DecodeIntraSubModes(IList<MacroblockInfo> blocks, int index, int column, int layout)
    {
        int row, col;
        int position = 0;
        int i, offset;
        byte[] above, left;

        // In layout 1 rows are macroblockColumns + 1 entries apart, so index - macroblockColumns -
        // 1 is the macroblock directly above.
        if (layout == 1)
        {
            int u = index - macroblockColumns - 1;
            blocks[index].__n12b1087f42a6bcde82b6fd87(blocks[u]);
        }

        // Key frames use context: each of the 16 sub-block modes is decoded with probabilities
        // chosen by the above and left modes, and the decoded mode then becomes the left context
        // for the next column and the above context for the next row.
        if (isKeyFrame)
        {
            left = leftIntraModes;
            offset = 0;

            if (layout == 1)
            {
                above = blocks[index].__n903c67faacffcc7d663572c1();
            }
            else
            {
                offset = 4 * column;
                above = aboveIntraModes;
            }

            for (row = 0; row < 4; row++)
            {
                for (col = 0; col < 4; col++)
                {
                    byte[] probs = CodeTables2.CodeTable19[above[offset + col]][left[row]];
                    blocks[index].__nfb9eb313279ad7181c542320(position, (byte)headerDecoder.DecodeTree(CodeTables2.CodeTable20, probs));

                    // Writing both arrays in one step keeps the above context, at offset + col,
                    // and the left context, at row, in step with the mode just stored at position.
                    left[row] = above[offset + col] = blocks[index].__nf0cd1b2b9d20988b682cc6ec()[position];
                    position++;
                }
            }

            return;
        }

        // Other frames decode all 16 sub-block modes with the fixed CodeTable15 probabilities and
        // no neighbour context.
        for (i = 0; i < 16; i++)
            blocks[index].__nfb9eb313279ad7181c542320(i, (byte)headerDecoder.DecodeTree(CodeTables2.CodeTable20, CodeTables2.CodeTable15));
    }

    private void DecodeResiduals(RangeDecoder2 decoder, IList<MacroblockInfo> blocks, int index, byte[] above, byte[] left)
    {
        int tokens, plane, row, col, k, l, context;
        int firstCoefficient = 0;
        int type = 3;
        tokens = 0;
        int total = 0;
        int segment = blocks[index].__n31312f9f91f0d2d8d779c746();
        int dcOffset = 0;

        // Only macroblocks that are neither BPred nor SplitMv have a second-order block; its
        // tokens go into the state words and its inverse transform writes into the key table
        // blocks, with a DC-only variant when just one coefficient was decoded.
        if (blocks[index].__n6e8e7aa9db09c324b5fe1b81() != MacroblockMode.BPred)
        {
            if (blocks[index].__n6e8e7aa9db09c324b5fe1b81() != MacroblockMode.SplitMv)
            {
                // Entry 8 of both flag arrays is the neighbour context for the second-order block.
                context = above[8] + left[8];
                tokens = DecodeCoefficients(decoder, macroblockState.GetStateWords(), probabilities[0].GetGrid()[1], 0, context, quantizers[segment].GetSecondTable(), CodeTables2.CodeTable30);
                above[8] = left[8] = Convert.ToByte(tokens != 0);

                if (tokens != 0)
                {
                    total += tokens;
                    dcOffset = 1;

                    if (tokens == 1)
                        LoopFilter.InverseDcOnly(macroblockState.GetKeyTable(), macroblockState.GetStateWords());
                    else
                        LoopFilter.InverseWalshHadamard(macroblockState.GetKeyTable(), macroblockState.GetStateWords());
                }

                // After a second-order block the luma blocks start at coefficient 1 with type 0;
                // otherwise they start at 0 with type 3.
                firstCoefficient = 1;
                type = 0;
            }
        }

        for (row = 0; row < 4; row++)
        {
            for (col = 0; col < 4; col++)
            {
                context = left[row] + above[col];
                tokens = DecodeCoefficients(decoder, macroblockState.GetKeyTable()[row][col], probabilities[0].GetGrid()[type], firstCoefficient, context, quantizers[segment].GetFirstTable(), probabilities[0].GetScratch());
                // dcOffset adds 1 to every luma count once a second-order block had tokens, so a
                // luma block with no tokens of its own still gets count 1 and AddResiduals still
                // applies the DC value it received.
                macroblockState.GetBlockTable()[row][col] = (byte)(tokens + dcOffset);

                left[row] = Convert.ToByte(tokens != 0);
                above[col] = Convert.ToByte(tokens != 0);
                total += tokens;
            }
        }

        // same for U and V blocks
        for (plane = 4; plane < 6; plane++)
        {
            for (k = 0; k < 2; k++)
            {
                for (l = 0; l < 2; l++)
                {
                    // Chroma blocks are 2 by 2 per plane and use plane-specific flag entries, so
                    // the two planes never share context.
                    context = left[plane + 2 * k] + above[plane + 2 * l];
                    tokens = DecodeCoefficients(decoder, macroblockState.GetKeyTable()[plane][(k << 1) + l], probabilities[0].GetGrid()[2], 0, context, quantizers[segment].GetThirdTable(), probabilities[0].GetScratch());
                    macroblockState.GetBlockTable()[plane][(k << 1) + l] = (byte)tokens;

                    above[plane + 2 * l] = Convert.ToByte(tokens != 0);
                    left[plane + 2 * k] = Convert.ToByte(tokens != 0);
                    total += tokens;
                }
            }
        }

        // When no block had any token the macroblock gets the same setter that
        // DecodeMacroblockHeader uses for the skip bit.
        if (total == 0)
            blocks[index].__nf33d9d6419758789a8c0f426(true);
    }

    private void DecodeMacroblockHeader(FrameBuffer2 frame, IList<MacroblockInfo> blocks, int index, int column, int row, int mapIndex, int previousMapIndex, int layout)
    {
        MacroblockInfo block;
        RangeDecoder2 decoder = headerDecoder;
        StateTables[] probs = probabilities;
        int mode;

        // A closed segmentation reads the id as a two-level tree: bit b with probability 0, then
        // probability 1 + b, giving 2b plus the second bit, so bits 1 then 0 give segment 2.
        if (segmentation.GetClosed())
        {
            byte bit = decoder.DecodeBit(probs[0].GetKey()[0]);
            frame.GetBuffer()[mapIndex] = (byte)(decoder.DecodeBit(probs[0].GetKey()[1 + bit]) + 2 * bit);
        }
        else if (segmentation.GetReady())
        {
            // Without a usable previous map (index -1, no previous frame or no buffer) the map
            // byte keeps its current value.
            frame.GetBuffer()[mapIndex] = previousMapIndex != -1 && previousFrame != null && previousFrame.GetBuffer() != null ? previousFrame.GetBuffer()[previousMapIndex] : frame.GetBuffer()[mapIndex];
        }

        block = blocks[index];
        block.__nce405a09084f1f397a3ac2db(frame.GetBuffer()[mapIndex]);

        int skip;
        // With skipping disabled no bit is read and every macroblock starts as not skipped.
        if (!skipEnabled)
            skip = 0;
        else
            skip = decoder.DecodeBit(probs[0].GetRound());

        block.__nf33d9d6419758789a8c0f426(skip != 0);

        // Key frames use fixed mode probabilities and always store reference 0.
        if (isKeyFrame)
        {
            block.__n54a03c5fa5ebbc21541c293e((MacroblockMode)decoder.DecodeTree(CodeTables2.ctdi, CodeTables2.CodeTable12));

            if (block.__n6e8e7aa9db09c324b5fe1b81() == MacroblockMode.BPred)
            {
                DecodeIntraSubModes(blocks, index, column, layout);
            }
            else
            {
                // Multiplying by 0x01010101 repeats the mapped byte in all four bytes, so a mapped
                // value of 1 becomes 0x01010101 and one write fills the four context entries.
                mode = CodeTables2.CodeTable21[(int)block.__n6e8e7aa9db09c324b5fe1b81()] * 0x01010101;

                // The multi-partition layout keeps the above context in the block itself, while
                // the single layout keeps it in aboveIntraModes at 4 * column.
                if (multiPartition)
                    block.__n08af3de3ed70c182163ffb5d(mode);
                else
                    ByteConversions.WriteInt32BigEndian(aboveIntraModes, mode, 4 * column);

                ByteConversions.WriteInt32BigEndian(leftIntraModes, mode, 0);
            }

            block.__n449cdf1ceffb1329af4859dd((byte)decoder.DecodeTree(CodeTables2.CodeTable22, CodeTables2.ctde));
            block.__n3e27156d6688decab6d67dce(0);

            return;
        }

        // The first bit marks an inter macroblock; the next bits pick reference 1, 2 or 3, which
        // is also counted in referenceCounts.
        if (decoder.DecodeBoolean(probs[0].GetCounter()) != 0)
        {
            if (decoder.DecodeBoolean(probs[0].GetMode()) != 0)
                block.__n3e27156d6688decab6d67dce(decoder.DecodeBit(probs[0].GetFlags()) != 0 ? (byte)3 : (byte)2);
            else
                block.__n3e27156d6688decab6d67dce(1);

            referenceCounts[block.__n6557482dc097ba945ef5a2ea() - 1]++;

            DecodeInterModes(blocks, index, column, row, layout);

            return;
        }

        // Intra macroblocks in other frames use the frame's mode probabilities (GetBuffer and
        // GetSeed, updated by ReadProbabilityUpdates), reference 0, no split and a zero vector in
        // slot 0.
        block.__n54a03c5fa5ebbc21541c293e((MacroblockMode)decoder.DecodeTree(CodeTables2.CodeTable23, probs[0].GetBuffer()));
        if (block.__n6e8e7aa9db09c324b5fe1b81() == MacroblockMode.BPred)
        {
            DecodeIntraSubModes(blocks, index, column, layout);
        }

        block.__n449cdf1ceffb1329af4859dd((byte)decoder.DecodeTree(CodeTables2.CodeTable22, probs[0].GetSeed()));
        block.__n3e27156d6688decab6d67dce(0);
        block.__n9021af17a0ca282c1f9574dc(IntraMode.None);
        block.__n350ac1dccd42eea67751fcd4(0, MotionVector.bxit());
    }

    /// <summary>
    /// Decodes one row of macroblocks.
    /// </summary>
    private void DecodeRow()
    {
        int column;
        // DecodeRows stores the row shifted left by 16; row 3 is stored as 196608 and read back as
        // 3.
        int row = macroblockState.GetRoundCount() >> 16;
        IList<MacroblockInfo> blocks;
        int[] offsets;
        int mapIndex = row * macroblockColumns;
        MacroblockInfo block;
        RangeDecoder2 decoder = partitions[row & (partitionCount - 1)];
        // Each macroblock row covers 16 luma pixel rows and 8 chroma pixel rows; the column loop
        // adds 16 and 8 per macroblock.
        offsets = new int[] { 16 * row * lumaStride, 8 * row * chromaStride, 8 * row * chromaStride };
        int index;

        if (multiPartition)
        {
            blocks = macroblockStore;
            // Skips the top border row and the left border entry of the (macroblockColumns +
            // 1)-wide grid; with 10 columns row 0 starts at index 12.
            index = (macroblockColumns + 1) * (row + 1) + 1;
        }
        else
        {
            blocks = macroblocks;
            // Rows start two entries apart, so for entry i the block above is i + 2, the one
            // above-left is i + 1 and the left one is i - 1. Column c of this row reuses the slot
            // of column c - 2 of the previous row, which no later block in this row reads.
            index = (macroblockRows - row - 1) * 2;

            // A fresh entry before column 0 serves as the left neighbour, so the first column
            // never sees data from another row.
            if (index > 0)
                blocks[index - 1] = new MacroblockInfo();

            ByteConversions.WriteInt32BigEndian(leftIntraModes, 0x02020202, 0);
        }

        // Clears the left non-zero flags and resets the column part of the clamp window for the
        // start of the row.
        MathHelpers.Fill<byte>(macroblockState.GetNonceBytes(), 0);
        minMotion.bxiq(-64);
        maxMotion.bxiq(((macroblockColumns - 1) << 6) + 64);

        for (column = 0; column < macroblockColumns; column++)
        {
            EdgeExtender.dpxv(currentFrame.GetPlanes()[0], lumaStride, 4, offsets[0] + (column & 3) * 4 * lumaStride + 64);
            EdgeExtender.dpxv(currentFrame.GetPlanes()[1], offsets[2] - offsets[1], 2, offsets[1] + (column & 7) * chromaStride + 64);

            if (!multiPartition)
                DecodeMacroblockHeader(currentFrame, blocks, index, column, row, mapIndex, mapIndex, 0);

            // ExtendReferenceEdges runs three times per macroblock, for Last, Golden and AltRef,
            // at different steps of the decode.
            ExtendReferenceEdges(blocks, index, column, row, mapIndex, ReferenceMode.Last);

            block = blocks[index];

            // Tokens are read only when the block's flag is false; a flagged block leaves the
            // coefficient state untouched.
            if (!block.__n6d90070dafddecd6b1e44cee())
                DecodeResiduals(decoder, blocks, index, aboveNonZero[column], macroblockState.GetNonceBytes());

            // Modes at or before BPred in the enum go through fvev and all later ones through
            // ReconstructBlock.
            if (block.__n6e8e7aa9db09c324b5fe1b81() <= MacroblockMode.BPred)
                reconstructor.fvev(currentFrame, offsets, blocks, index, column, row);
            else
                reconstructor.ReconstructBlock(currentFrame, offsets, blocks, index, column, row);

            ExtendReferenceEdges(blocks, index, column, row, mapIndex, ReferenceMode.Golden);

            // A flagged block has no residual, so its non-zero flags are cleared instead; entry 8
            // is cleared only for modes with a second-order block, so that context carries past
            // BPred and SplitMv macroblocks.
            if (!block.__n6d90070dafddecd6b1e44cee())
            {
                AddResiduals(offsets, blocks, index);
            }
            else
            {
                MathHelpers.Fill<byte>(macroblockState.GetNonceBytes(), 0, false, 0, 8);
                MathHelpers.Fill<byte>(aboveNonZero[column], 0, false, 0, 8);

                if (block.__n6e8e7aa9db09c324b5fe1b81() != MacroblockMode.BPred && block.__n6e8e7aa9db09c324b5fe1b81() != MacroblockMode.SplitMv)
                {
                    macroblockState.GetNonceBytes()[8] = 0;
                    aboveNonZero[column][8] = 0;
                }
            }

            // Filter parameters are stored per column in the streams and used by FilterRow once
            // the whole row is done.
            if (loopFilterEnabled)
                SetFilterParameters(blocks, index, macroblockState.GetStreams()[column]);

            ExtendReferenceEdges(blocks, index, column, row, mapIndex, ReferenceMode.AltRef);

            offsets[0] += 16;
            offsets[1] += 8;
            offsets[2] += 8;

            // Each column step moves the column part of the clamp window by 64, so vectors stay
            // within a fixed distance of the frame edges.
            minMotion.bxiq(minMotion.bxip() - 64);
            maxMotion.bxiq(maxMotion.bxip() - 64);

            mapIndex++;
            index++;
        }
    }

    private void DecodeRows()
    {
        for (int row = 0; row < macroblockRows; row++)
        {
            // The row is stored before DecodeRow and FilterRow, which both read it back; filtering
            // follows each row directly, before the next row is decoded.
            macroblockState.SetRoundCount(row << 16);
            DecodeRow();

            if (loopFilterEnabled)
                FilterRow();

            minMotion.bxis(minMotion.bxir() - 64);
            maxMotion.bxis(maxMotion.bxir() - 64);
        }
    }

    private void DecodeModes(FrameBuffer2 frame, FrameBuffer2 previous)
    {
        minMotion.bxis(-64);
        maxMotion.bxis(((macroblockRows - 1) << 6) + 64);

        int row, index, mapIndex;
        byte[] modes;
        int column;
        IList<MacroblockInfo> blocks = macroblockStore;

        for (row = 0; row < macroblockRows; row++)
        {
            // Uses the bordered grid formula of layout 1 even though it runs on the
            // single-partition path.
            index = (macroblockColumns + 1) * (row + 1) + 1;
            mapIndex = row * macroblockColumns;

            // Writes the bytes of 0x02020202 one by one into leftIntraModes, in BitConverter's
            // machine byte order.
            modes = BitConverter.GetBytes(0x02020202);
            leftIntraModes[0] = modes[0];
            leftIntraModes[1] = modes[1];
            leftIntraModes[2] = modes[2];
            leftIntraModes[3] = modes[3];

            minMotion.bxiq(-64);
            maxMotion.bxiq(((macroblockColumns - 1) << 6) + 64);

            for (column = 0; column < macroblockColumns; column++)
            {
                // The border entries above the first row get 0x02020202 through the same setter
                // used for key-frame intra context.
                if (row == 0)
                    blocks[index - macroblockColumns - 1].__n08af3de3ed70c182163ffb5d(0x02020202);

                // Without a previous frame the previous map index is -1, so segment ids copied
                // from the previous frame are not read.
                DecodeMacroblockHeader(frame, blocks, index, column, row, mapIndex, previous != null ? mapIndex : -1, 1);

                minMotion.bxiq(minMotion.bxip() - 64);
                maxMotion.bxiq(maxMotion.bxip() - 64);

                mapIndex++;
                index++;
            }

            minMotion.bxis(minMotion.bxir() - 64);
            maxMotion.bxis(maxMotion.bxir() - 64);
        }
    }

    private void DecodeInterModes(IList<MacroblockInfo> blocks, int index, int column, int row, int layout)
    {
        // Neighbours are ordered above, left, above-left; the weights in AddNeighborVector depend
        // on this order.
        MacroblockInfo[] neighbors = { null, blocks[index - 1], null };
        MotionVector[] vectors = new MotionVector[4];
        byte[] counts = new byte[4];
        int count = 0;
        int bias = signBias[blocks[index].__n6557482dc097ba945ef5a2ea()];
        sbyte[] biases = signBias;

        // In layout 0 the above and above-left blocks are i + 2 and i + 1 (see DecodeRow); in
        // layout 1 they are one grid row of macroblockColumns + 1 entries back.
        if (layout == 0)
        {
            neighbors[0] = blocks[index + 2];
            neighbors[2] = blocks[index + 1];
        }
        else
        {
            neighbors[0] = blocks[index - macroblockColumns - 1];
            neighbors[2] = blocks[index - macroblockColumns - 2];
        }

        vectors[0] = MotionVector.bxit();
        vectors[1] = MotionVector.bxit();
        vectors[2] = MotionVector.bxit();

        // counts[0] sums the weights of neighbours with zero vectors, and counts[1..3] sum the
        // weights of distinct non-zero candidates in vectors[1..3]. If above and left both carry
        // vector v and above-left has a zero vector, counts[1] is 4 and counts[0] is 1.
        AddNeighborVector(0, neighbors, bias, biases, vectors, ref count, counts);
        AddNeighborVector(1, neighbors, bias, biases, vectors, ref count, counts);
        AddNeighborVector(2, neighbors, bias, biases, vectors, ref count, counts);

        blocks[index].__n9021af17a0ca282c1f9574dc(IntraMode.None);

        // Each decision's probability is chosen by a weight, counts[0] here; a zero bit leaves a
        // zero vector in slot 0.
        if (headerDecoder.DecodeBoolean(CodeTables2.ctdo[counts[0]][0]) != 0)
        {
            blocks[index].__n54a03c5fa5ebbc21541c293e(MacroblockMode.NewMv);

            // A third candidate equal to the first adds one more to the first candidate's weight.
            if (counts[3] != 0 && vectors[1] == vectors[3])
                counts[1]++;

            // Swapping keeps the heavier candidate in slot 1 for the later decisions.
            if (counts[2] > counts[1])
            {
                MathHelpers.Swap(ref counts[1], ref counts[2]);
                MathHelpers.Swap(ref vectors[1], ref vectors[2]);
            }

            if (headerDecoder.DecodeBoolean(CodeTables2.ctdo[counts[1]][1]) != 0)
            {
                if (headerDecoder.DecodeBoolean(CodeTables2.ctdo[counts[1]][2]) != 0)
                {
                    // Chooses vectors[1] when counts[1] >= counts[0] and the zero vector in
                    // vectors[0] otherwise; with counts[1] = 2 and counts[0] = 3 the base is zero.
                    // The clamped result is the base for split or explicit vectors.
                    ClampMotionVector(blocks[index].__n4bab1651eee13d4a49deff1a(), vectors[Convert.ToInt32(counts[1] >= counts[0])]);

                    // The context is 2 * (left split + above split) + above-left split, so 0 to 5;
                    // left and above both split with above-left not split gives 4.
                    counts[3] = (byte)((Convert.ToInt32(neighbors[1].__n6e8e7aa9db09c324b5fe1b81() == MacroblockMode.SplitMv) + Convert.ToInt32(neighbors[0].__n6e8e7aa9db09c324b5fe1b81() == MacroblockMode.SplitMv)) * 2 + Convert.ToInt32(neighbors[2].__n6e8e7aa9db09c324b5fe1b81() == MacroblockMode.SplitMv));

                    if (headerDecoder.DecodeBoolean(CodeTables2.ctdo[counts[3]][3]) != 0)
                    {
                        blocks[index].__n54a03c5fa5ebbc21541c293e(MacroblockMode.SplitMv);
                        // A split macroblock takes the vector of its last partition as its own
                        // vector.
                        blocks[index].__nba89b118e13237b2f9c2580b(blocks[index].__nbf014341275ae08e17ef617c()[DecodeSplitMotionVectors(blocks, index, layout) - 1]);
                        return;
                    }

                    // The row component (component 0) is read before the column component, and
                    // each is added to the clamped base.
                    MotionVector best = blocks[index].__n4bab1651eee13d4a49deff1a();
                    int y = best.bxir() + ReadMotionComponent(0);
                    best = blocks[index].__n4bab1651eee13d4a49deff1a();
                    int x = best.bxip() + ReadMotionComponent(1);
                    blocks[index].__nba89b118e13237b2f9c2580b(new MotionVector(x, y));
                    blocks[index].__n350ac1dccd42eea67751fcd4(0, blocks[index].__n4bab1651eee13d4a49deff1a());
                    return;
                }

                // The two shorter outcomes store a clamped candidate as both the block vector and
                // slot 0, vectors[2] for a zero third bit and vectors[1] for a zero second bit.
                ClampMotionVector(blocks[index].__n4bab1651eee13d4a49deff1a(), vectors[2]);
                blocks[index].__n350ac1dccd42eea67751fcd4(0, blocks[index].__n4bab1651eee13d4a49deff1a());
                return;
            }

            ClampMotionVector(blocks[index].__n4bab1651eee13d4a49deff1a(), vectors[1]);
            blocks[index].__n350ac1dccd42eea67751fcd4(0, blocks[index].__n4bab1651eee13d4a49deff1a());
            return;
        }

        blocks[index].__n54a03c5fa5ebbc21541c293e(MacroblockMode.ZeroMv);
        blocks[index].__nba89b118e13237b2f9c2580b(MotionVector.bxit());
        blocks[index].__n350ac1dccd42eea67751fcd4(0, blocks[index].__n4bab1651eee13d4a49deff1a());
    }

    /// <summary>
    /// Decodes the motion vectors of a split macroblock.
    /// </summary>
    /// <returns>Number of partitions.</returns>
    private int DecodeSplitMotionVectors(IList<MacroblockInfo> blocks, int index, int layout)
    {
        int i;
        IntraMode split;
        int first;
        byte[] probs;
        MacroblockInfo left = blocks[index - 1];
        MotionVector[] vectors;
        MacroblockInfo above;
        int partitionTotal;
        byte[] splitMap;
        int leftPacked, abovePacked;

        // The left and above maps turn a sub-block number (0–15, row major) into that neighbour's
        // partition, so a neighbour's vector array can be read per sub-block whatever its split
        // type.
        byte[] leftMap = CodeTables2.CodeTable25[(int)left.__nada974c8d48110e1a971ec0c()];
        MotionVector[] leftVectors = left.__nbf014341275ae08e17ef617c();
        vectors = blocks[index].__nbf014341275ae08e17ef617c();

        above = layout == 0 ? blocks[index + 2] : blocks[index - macroblockColumns - 1];

        byte[] aboveMap = CodeTables2.CodeTable25[(int)above.__nada974c8d48110e1a971ec0c()];
        MotionVector[] aboveVectors = above.__nbf014341275ae08e17ef617c();

        // A zero first bit gives Split4x4, a zero second bit gives Split8x8, and otherwise one
        // more bit gives Split16x8 or the enum value that follows it.
        if (headerDecoder.DecodeBoolean(CodeTables2.CodeTable26[0]) != 0)
        {
            if (headerDecoder.DecodeBoolean(CodeTables2.CodeTable26[1]) != 0)
                split = (IntraMode)((int)IntraMode.Split16x8 + headerDecoder.DecodeBit(CodeTables2.CodeTable26[2]));
            else
                split = IntraMode.Split8x8;
        }
        else
        {
            split = IntraMode.Split4x4;
        }

        // The partition count, the sub-block to partition map and the first sub-block of each
        // partition all come from tables indexed by the split type.
        partitionTotal = CodeTables2.CodeTable27[(int)split];
        splitMap = CodeTables2.CodeTable25[(int)split];
        byte[] firstBlocks = CodeTables2.CodeTable28[(int)split];

        blocks[index].__n9021af17a0ca282c1f9574dc(split);

        for (i = 0; i < partitionTotal; i++)
        {
            first = firstBlocks[i];

            // A first sub-block in column 0 takes its left context from the left macroblock's
            // sub-block first + 3, otherwise from this block's partition at first - 1. One in the
            // top row takes its above context from sub-block first + 12 of the macroblock above,
            // otherwise from first - 4. For first = 5 both come from this block's own partitions.
            leftPacked = PackPoint((first & 3) == 0 ? leftVectors[leftMap[first + 3]] : vectors[splitMap[first - 1]]);
            abovePacked = PackPoint(first <= 3 ? aboveVectors[aboveMap[first + 12]] : vectors[splitMap[first - 4]]);

            probs = GetSubMvProbabilities(leftPacked, abovePacked);

            // A zero first bit copies the left vector, a zero second bit copies the above vector,
            // a zero third bit stores zero, and otherwise a new vector is read as an offset from
            // the block's current vector.
            if (headerDecoder.DecodeBoolean(probs[0]) != 0)
            {
                if (headerDecoder.DecodeBoolean(probs[1]) != 0)
                {
                    if (headerDecoder.DecodeBoolean(probs[2]) != 0)
                    {
                        MotionVector best = blocks[index].__n4bab1651eee13d4a49deff1a();
                        int y = best.bxir() + ReadMotionComponent(0);
                        best = blocks[index].__n4bab1651eee13d4a49deff1a();
                        int x = best.bxip() + ReadMotionComponent(1);
                        blocks[index].__n350ac1dccd42eea67751fcd4(i, new MotionVector(x, y));
                    }
                    else
                    {
                        blocks[index].__n350ac1dccd42eea67751fcd4(i, MotionVector.bxit());
                    }
                }
                else
                {
                    UnpackPoint(blocks[index].__nbf014341275ae08e17ef617c()[i], abovePacked);
                }
            }
            else
            {
                UnpackPoint(blocks[index].__nbf014341275ae08e17ef617c()[i], leftPacked);
            }
        }

        return partitionTotal;
    }

    /// <summary>
    /// Computes the loop filter parameters of a macroblock.
    /// </summary>
    private void SetFilterParameters(IList<MacroblockInfo> blocks, int index, ByteTriplet info)
    {
        int level;
        // With segmentation ready the segment's value is the level, added to the frame level
        // unless dirty; reference and mode deltas follow when initialized.
        if (segmentation.GetReady())
        {
            level = segmentation.GetSaltBuffer()[blocks[index].__n31312f9f91f0d2d8d779c746()];
            if (!segmentation.GetDirty())
                level += loopFilter.GetFilterLevel();
        }
        else
        {
            level = loopFilter.GetFilterLevel();
        }

        if (filterDeltas.GetIsInitialized())
        {
            level += filterDeltas.GetSecondaryBlock()[blocks[index].__n6557482dc097ba945ef5a2ea()];
            level += filterDeltas.GetPrimaryBlock()[(int)blocks[index].__n6e8e7aa9db09c324b5fe1b81()];
        }

        // The level is reduced with MaskLowBits to 6 bits before the interior value is derived
        // from it.
        level = (int)ByteConversions.MaskLowBits(level, 6);
        int interior = level;

        if (loopFilter.GetSharpness() != 0)
        {
            interior >>= (loopFilter.GetSharpness() + 3) >> 2;
            interior = MathHelpers.Max(interior, 9 - loopFilter.GetSharpness());
        }

        interior = MathHelpers.Min(interior, 1);

        info.SetFirst((byte)level);
        info.SetSecond((byte)interior);
        // The third byte is 1 when the block's flag is false or its mode is BPred or SplitMv.
        info.SetThird(Convert.ToByte(!blocks[index].__n6d90070dafddecd6b1e44cee() || blocks[index].__n6e8e7aa9db09c324b5fe1b81() == MacroblockMode.BPred || blocks[index].__n6e8e7aa9db09c324b5fe1b81() == MacroblockMode.SplitMv));
    }

    /// <summary>
    /// Applies the loop filter to the current row of macroblocks.
    /// </summary>
    private void FilterRow()
    {
        // Offsets are rebuilt from the row DecodeRows stored, in the same way DecodeRow computes
        // them.
        int row = macroblockState.GetRoundCount() >> 16;
        int[] offsets = { 16 * row * lumaStride, 8 * row * chromaStride, 8 * row * chromaStride };

        for (int column = 0; column < macroblockColumns; column++)
        {
            ByteTriplet info = macroblockState.GetStreams()[column];

            // Bottom rows are saved before the row is filtered, so bottomEdges hold the pixels as
            // they were before filtering; with GetFilterEnabled set only luma is saved and
            // filtered.
            if (loopFilter.GetFilterEnabled())
                SaveBottomRow(bottomEdges[column + 1], offsets[0], -1, -1, true);
            else
                SaveBottomRow(bottomEdges[column + 1], offsets[0], offsets[1], offsets[2], false);

            if (loopFilter.GetFilterEnabled())
                LoopFilter.FilterMacroblockEdges(currentFrame, offsets[0], info, column, row);
            else
                LoopFilter.exyt(currentFrame, offsets, info, column, row, isKeyFrame);

            offsets[0] += 16;
            offsets[1] += 8;
            offsets[2] += 8;
        }
    }

    /// <summary>
    /// Get a frame buffer that is not used as a reference.
    /// </summary>
    /// <returns>A free frame buffer.</returns>
    private FrameBuffer2 GetFreeFrame()
    {
        FrameBuffer2 frame = null;
        int i = 0;

        // Takes the first pool buffer that no reference slot holds; i reaches 5 only when every
        // pool buffer is in a slot.
        for (; i < 5; i++)
        {
            if (!ReferenceEquals(framePool[i], frames[0]) && !ReferenceEquals(framePool[i], frames[1]) && !ReferenceEquals(framePool[i], frames[2]) && !ReferenceEquals(framePool[i], frames[3]))
            {
                frame = framePool[i];
                break;
            }
        }

        if (i == 5) // not enough buffers for the reference frames
            throw new DecoderException(StringDecoder2.GetString(1580342653));

        return frame;
    }

    /// <summary>
    /// Sets up the dequantization factors of each segment.
    /// </summary>
    private void SetupDequantization()
    {
        int segment, q;
        // Reads a 7-bit base index and five 4-bit signed deltas, for luma DC, second-order DC and
        // AC, and chroma DC and AC.
        int baseIndex = headerDecoder.DecodeBits(7);
        int y1DcDelta = headerDecoder.DecodeSigned(4);
        int y2DcDelta = headerDecoder.DecodeSigned(4);
        int y2AcDelta = headerDecoder.DecodeSigned(4);
        int uvDcDelta = headerDecoder.DecodeSigned(4);
        int uvAcDelta = headerDecoder.DecodeSigned(4);

        // With segmentation ready each segment's value is its q, added to the base unless dirty;
        // every index passes through MaskLowBits with 7 bits before the table lookup.
        for (segment = 0; segment < 4; segment++)
        {
            if (segmentation.GetReady())
            {
                q = segmentation.GetKeyBuffer()[segment];
                if (!segmentation.GetDirty())
                    q += baseIndex;
            }
            else
            {
                q = baseIndex;
            }

            quantizers[segment].GetFirstTable()[0] = CodeTables2.CodeTable03[ByteConversions.MaskLowBits(q + y1DcDelta, 7)];
            quantizers[segment].GetFirstTable()[1] = CodeTables2.ctcu[ByteConversions.MaskLowBits(q, 7)];

            // The second-order DC factor is doubled, and the AC factor is scaled by 101581 /
            // 65536, about 1.55, so 100 becomes 155.
            quantizers[segment].GetSecondTable()[0] = (short)(CodeTables2.CodeTable03[ByteConversions.MaskLowBits(q + y2DcDelta, 7)] * 2);
            quantizers[segment].GetSecondTable()[1] = (short)(CodeTables2.ctcu[ByteConversions.MaskLowBits(q + y2AcDelta, 7)] * 101581 >> 16);

            quantizers[segment].GetThirdTable()[0] = CodeTables2.CodeTable03[ByteConversions.MaskLowBits(q + uvDcDelta, 7)];
            quantizers[segment].GetThirdTable()[1] = CodeTables2.ctcu[ByteConversions.MaskLowBits(q + uvAcDelta, 7)];

            quantizers[segment].GetSecondTable()[1] = (short)MathHelpers.Min(quantizers[segment].GetSecondTable()[1], 8);
            quantizers[segment].GetThirdTable()[0] = (short)MathHelpers.Max(quantizers[segment].GetThirdTable()[0], 132);
        }
    }

    private byte[] GetSubMvProbabilities(int a, int b)
    {
        int c = 0;
        // Compares the packed left (a) and above (b) vectors: equal and zero gives 3, equal and
        // non-zero gives 4, otherwise zero above gives 2, zero left gives 0 and anything else
        // gives 1.
        if (a == b)
            c = 4 - Convert.ToInt32(a == 0);
        else if (b == 0)
            c = 2;
        else
            c = 1 - Convert.ToInt32(a == 0);
        return CodeTables2.CodeTable29[c];
    }

    /// <summary>
    /// Adds the inverse transformed residuals to the predicted macroblock.
    /// </summary>
    private void AddResiduals(int[] offsets, IList<MacroblockInfo> blocks, int index)
    {
        int col, row, plane, lumaCounts, chromaCounts;

        // BPred macroblocks skip the luma part here and only their chroma is added.
        if (blocks[index].__n6e8e7aa9db09c324b5fe1b81() != MacroblockMode.BPred)
        {
            int offset = offsets[0];

            for (row = 0; row < 4; row++)
            {
                // Reads the four per-block counts of one luma row as one int, the first block in
                // the low byte.
                lumaCounts = ByteConversions.ReadInt32LittleEndian(macroblockState.GetBlockTable()[row]);
                if (lumaCounts != 0)
                {
                    // With every count 0 or 1 the row is written in one dknk call; otherwise each
                    // block goes to dkni for count 1 or dknh for more. For counts 1, 0, 3, 0 the
                    // int is 0x00030001, which leaves bits outside 0x01010101, so block 0 uses
                    // dkni, block 2 uses dknh, and the loop stops once the shifted value is zero.
                    if ((lumaCounts & ~0x01010101) != 0)
                    {
                        for (col = 0; col < 4; col++)
                        {
                            if ((byte)lumaCounts == 1)
                                blockWriter.dkni(currentFrame.GetPlanes()[0], offset + 4 * col, macroblockState.GetKeyTable()[row][col], lumaStride);
                            else if ((byte)lumaCounts > 1)
                                blockWriter.dknh(currentFrame.GetPlanes()[0], offset + 4 * col, macroblockState.GetKeyTable()[row][col], lumaStride);

                            lumaCounts >>= 8;
                            if (lumaCounts == 0)
                                break;
                        }
                    }
                    else
                    {
                        blockWriter.dknk(currentFrame.GetPlanes()[0], offset, macroblockState.GetKeyTable()[row], lumaStride);
                    }
                }

                offset += 4 * lumaStride;
            }
        }

        for (plane = 0; plane < 2; plane++)
        {
            int offset;
            bool done = false;
            // The two chroma planes use tables 4 and 5 with 2 by 2 blocks and the same count
            // scheme; done ends both loops once the remaining counts are zero.
            chromaCounts = ByteConversions.ReadInt32LittleEndian(macroblockState.GetBlockTable()[4 + plane]);
            if (chromaCounts != 0)
            {
                offset = offsets[1 + plane];
                if ((chromaCounts & ~0x01010101) != 0)
                {
                    for (row = 0; row < 2; row++)
                    {
                        for (col = 0; col < 2; col++)
                        {
                            if ((byte)chromaCounts == 1)
                                blockWriter.dkni(currentFrame.GetPlanes()[1 + plane], offset + 4 * col, macroblockState.GetKeyTable()[4 + plane][(row << 1) + col], chromaStride);
                            else if ((byte)chromaCounts > 1)
                                blockWriter.dknh(currentFrame.GetPlanes()[1 + plane], offset + 4 * col, macroblockState.GetKeyTable()[4 + plane][(row << 1) + col], chromaStride);

                            chromaCounts >>= 8;
                            if (chromaCounts == 0)
                            {
                                done = true;
                                break;
                            }
                        }

                        if (done)
                            break;

                        offset += 4 * chromaStride;
                    }
                }
                else
                {
                    blockWriter.dknj(currentFrame.GetPlanes()[1 + plane], offset, macroblockState.GetKeyTable()[4 + plane], chromaStride);
                }
            }
        }
    }

    private void AddNeighborVector(int position, MacroblockInfo[] neighbors, int bias, sbyte[] biases, MotionVector[] vectors, ref int count, byte[] weights)
    {
        MacroblockInfo neighbor = neighbors[position];
        // Neighbours with reference 0 add nothing.
        if (neighbor.__n6557482dc097ba945ef5a2ea() != 0)
        {
            MotionVector vector = neighbor.__n4bab1651eee13d4a49deff1a();
            if (vector != MotionVector.bxit())
            {
                // The above neighbour always opens a new candidate; later neighbours open one only
                // when their vector differs from the most recent candidate.
                if (position == 0 || vector != vectors[count])
                {
                    count++;
                    vectors[count] = vector;
                }

                // Above and left weigh 2, above-left weighs 1, added to the matching candidate or,
                // for a zero vector, to weights[0].
                weights[count] += (byte)(1 + Convert.ToByte(position != 2));
                return;
            }

            weights[0] += (byte)(1 + Convert.ToByte(position != 2));
        }
    }

    /// <summary>
    /// Reads the segmentation header.
    /// </summary>
    private void ReadSegmentation()
    {
        // The first bit sets whether segment ids are read per macroblock; the second bit says
        // whether segment values follow.
        segmentation.SetClosed(headerDecoder.DecodeEvenBit() != 0);
        int i;

        // Values are a dirty flag, four 7-bit signed quantizer values and four 6-bit signed filter
        // values, each stored as a byte.
        if (headerDecoder.DecodeEvenBit() != 0)
        {
            segmentation.SetDirty(headerDecoder.DecodeEvenBit() != 0);

            for (i = 0; i < 4; i++)
                segmentation.GetKeyBuffer()[i] = (byte)headerDecoder.DecodeSigned(7);

            for (i = 0; i < 4; i++)
                segmentation.GetSaltBuffer()[i] = (byte)headerDecoder.DecodeSigned(6);
        }

        // Each of the three segment-id tree probabilities is either read as 8 bits or set to 255.
        if (segmentation.GetClosed())
        {
            for (i = 0; i < 3; i++)
                probabilities[0].GetKey()[i] = (byte)(headerDecoder.DecodeEvenBit() != 0 ? headerDecoder.DecodeBits(8) : 255);
        }
    }

    private void ExtendReferenceEdges(IList<MacroblockInfo> blocks, int index, int column, int row, int mapIndex, ReferenceMode reference)
    {
        // Runs only while this reference's inter count exceeds the macroblock index divided by 32;
        // macroblock 70 needs a count above 2.
        if (referenceCounts[(int)reference - 1] > mapIndex >> 5)
        {
            IBinaryBuffer[] planes;
            int offset, top;
            int x = column << 4;
            int y = row << 4;
            // The block's vector components are shifted right by 2 and added to the macroblock's
            // pixel position. Column 2, row 1 and components (8, -4) give left 42 and top 15, so
            // the luma offset is 42 + 23 * lumaStride + 64.
            int left = (blocks[index].__n4bab1651eee13d4a49deff1a().bxip() >> 2) + x + 8;
            top = (blocks[index].__n4bab1651eee13d4a49deff1a().bxir() >> 2) + y;

            planes = frames[(int)reference].GetPlanes();

            offset = left + (top + (column & 3) * 4) * lumaStride + 64;
            EdgeExtender.dpxv(planes[0], lumaStride, 4, offset);

            offset = (left >> 1) + ((top >> 1) + (column & 7)) * chromaStride + 64;
            EdgeExtender.dpxv(planes[1], planes[2].GetLength() - planes[1].GetLength(), 2, offset);
        }
    }

    /// <summary>
    /// Reads one motion vector component.
    /// </summary>
    private int ReadMotionComponent(int component)
    {
        byte[] probs = probabilities[0].GetRows()[component];
        int value = 0;

        // The long form reads bits 0–2, then bits 9 down to 4, using probs[9 + bit]. Bit 3 (value
        // 8) is read with probs[12] only when the value is above 15 and is added without reading
        // otherwise, so a value of 5 becomes 13.
        if (headerDecoder.DecodeBoolean(probs[0]) != 0)
        {
            int bit = 0;
            for (; bit < 3; bit++)
                value += headerDecoder.DecodeBit(probs[9 + bit]) << bit;

            bit = 9;
            for (; bit > 3; bit--)
                value += headerDecoder.DecodeBit(probs[9 + bit]) << bit;

            if ((value & 0xFFF0) == 0 || headerDecoder.DecodeBit(probs[12]) != 0)
                value += 8;
        }
        else
        {
            // The short form is a three-level tree for values 0–7; bits 1, 0, 1 walk positions 2,
            // 6 and 7 and give 5.
            int position = 2;
            int bit = headerDecoder.DecodeBit(probs[position]);
            position += 1 + 3 * bit;
            value += 4 * bit;

            bit = headerDecoder.DecodeBit(probs[position]);
            position += 1 + bit;
            value += 2 * bit;

            value += headerDecoder.DecodeBit(probs[position]);
        }

        // A sign bit with probs[1] is read only for a non-zero value.
        if (value == 0 || headerDecoder.DecodeBit(probs[1]) == 0)
            return value;

        return -value;
    }

    private void ReadPartitions(long end)
    {
        // Two bits give 1, 2, 4 or 8 partitions; the header stores a size only for every partition
        // but the last.
        partitionCount = 1 << headerDecoder.DecodeBits(2);

        int[] sizes = new int[partitionCount - 1];
        int i;

        // Sizes are 3-byte little-endian values that follow the header, read before any partition
        // data.
        for (i = 0; i < sizes.Length; i++)
            sizes[i] = ByteConversions.ReadInt24LittleEndian(reader.ReadBytes(3));

        int part = 0;
        for (; part < partitionCount - 1; part++)
        {
            // Each size is checked against the bytes left before end, so a partition never reads
            // past the frame.
            if (sizes[part] < 0 || sizes[part] > end - reader.GetStream().Position)
                throw new DecoderException("Partition size exceeds the frame data.");

            byte[] data = reader.ReadBytes(sizes[part]);
            partitions[part] = new RangeDecoder2(data);
        }

        // the last partition takes the rest of the frame
        long rest = end - reader.GetStream().Position;
        // The last partition gets all remaining bytes; with end 1000, the data starting at 400 and
        // sizes 200, 100 and 150, it gets 50 bytes.
        if (rest < 0 || rest > int.MaxValue)
            throw new DecoderException("Partition size exceeds the frame data.");

        partitions[part] = new RangeDecoder2(reader.ReadBytes((int)rest));
    }

    // configure the data structures to match the number of macroblocks
    private void ConfigureSize(int newWidth, int newHeight)
    {
        // The width and height fields change only on a new size, while the macroblock counts and
        // arrays are rebuilt on every call.
        if (newWidth != width || newHeight != height)
        {
            width = newWidth;
            height = newHeight;
        }

        // Counts round up, so 17 pixels need 2 macroblocks.
        macroblockColumns = (short)((newWidth + 15) / 16);
        macroblockRows = (short)((newHeight + 15) / 16);
        // partitionCount must already hold the value for the frame, because the layout chosen here
        // decides every index formula used while decoding.
        multiPartition = MathHelpers.Max(partitionCount, 1) > 1;

        if (!multiPartition)
        {
            macroblockStore = CreateMacroblocks(macroblockColumns * ((macroblockRows * 2) + 1), true);
            aboveIntraModes = new byte[4 * macroblockColumns];
        }
        else
        {
            macroblockStore = CreateMacroblocks((macroblockColumns + 2) * (macroblockRows + 2), true);
        }

        // Nine flags per column, matching the nine entries DecodeResiduals writes.
        aboveNonZero = new byte[macroblockColumns][];
        for (int i = 0; i < aboveNonZero.Length; i++)
        {
            aboveNonZero[i] = new byte[9];
        }

        bottomEdges = new byte[macroblockColumns + 1][];
        for (int i = 0; i < bottomEdges.Length; i++)
        {
            bottomEdges[i] = new byte[32];
        }

        // A new CipherState3 holds one ByteTriplet per column for SetFilterParameters and
        // FilterRow.
        CipherState3 state = new CipherState3();
        state.SetStreams(new ByteTriplet[macroblockColumns]);
        macroblockState = state;

        MathHelpers.Fill<ByteTriplet>(macroblockState.GetStreams(), null, true);

        // macroblocks[i] refers to the same object as macroblockStore[i + 1], because only
        // references are copied; the casts work because CreateMacroblocks returns arrays.
        macroblocks = CreateMacroblocks(macroblockStore.Count - 1, false);
        Array.Copy(macroblockStore as MacroblockInfo[], 1, macroblocks as MacroblockInfo[], 0, macroblockStore.Count - 1);
    }

    private IList<MacroblockInfo> CreateMacroblocks(int length, bool initialize)
    {
        IList<MacroblockInfo> result;
        try
        {
            MacroblockInfo[] blocks = new MacroblockInfo[length];
            // With initialize true the array passes through MathHelpers.Fill before it is
            // returned; without it every entry starts null.
            if (initialize)
                MathHelpers.Fill<MacroblockInfo>(blocks, null, true);

            result = blocks;
        }
        catch (OutOfMemoryException) { throw new OutOfMemoryException(); }

        return result;
    }

    /// <summary>
    /// Reads the loop filter deltas.
    /// </summary>
    private void ReadFilterDeltas()
    {
        // Each of the four reference deltas and the mode deltas, stored in primary entries 4 to 7,
        // is read only when its flag bit is set, as a 6-bit magnitude with a sign bit and stored
        // as a byte, so -5 becomes 251.
        for (int i = 0; i < 4; i++)
        {
            if (headerDecoder.DecodeEvenBit() != 0)
            {
                filterDeltas.GetSecondaryBlock()[i] = (byte)headerDecoder.DecodeBits(6);
                if (headerDecoder.DecodeEvenBit() != 0)
                    filterDeltas.GetSecondaryBlock()[i] = (byte)-filterDeltas.GetSecondaryBlock()[i];
            }
        }

        for (int i = 4; i <= 7; i++)
        {
            if (headerDecoder.DecodeEvenBit() != 0)
            {
                filterDeltas.GetPrimaryBlock()[i] = (byte)headerDecoder.DecodeBits(6);
                if (headerDecoder.DecodeEvenBit() != 0)
                    filterDeltas.GetPrimaryBlock()[i] = (byte)-filterDeltas.GetPrimaryBlock()[i];
            }
        }
    }

    /// <summary>
    /// Reads the mode and motion vector probability updates.
    /// </summary>
    /// <param name="count">The number of motion vector probabilities per component.</param>
    private void ReadProbabilityUpdates(int count)
    {
        int i;
        // Four probabilities for the intra mode tree and three for the tree decoded with GetSeed,
        // each group only when its flag bit is set.
        if (headerDecoder.DecodeEvenBit() != 0)
        {
            for (i = 0; i < 4; i++)
                probabilities[0].GetBuffer()[i] = (byte)headerDecoder.DecodeBits(8);
        }

        if (headerDecoder.DecodeEvenBit() != 0)
        {
            for (i = 0; i < 3; i++)
                probabilities[0].GetSeed()[i] = (byte)headerDecoder.DecodeBits(8);
        }

        // Each of the count probabilities per motion vector component is replaced only when a bit
        // with its update probability from ctcy is set.
        for (i = 0; i < 2; i++)
            for (int j = 0; j < count; j++)
                if (headerDecoder.DecodeBoolean(CodeTables2.ctcy[i][j]) != 0)
                {
                    probabilities[0].GetRows()[i][j] = (byte)headerDecoder.DecodeNumber();
                }
    }

    /// <summary>
    /// Reads the coefficient probability updates.
    /// </summary>
    private void ReadCoefficientUpdates()
    {
        int i, j, z, k;

        // Covers 4 block types, 8 bands, 3 contexts and 11 probabilities. An update is written to
        // every coefficient position CodeTable07 lists for the band, up to its negative end
        // marker, so the grid can be indexed by position as DecodeToken does.
        for (i = 0; i < 4; i++)
        {
            for (j = 0; j < 8; j++)
            {
                for (z = 0; z < 3; z++)
                {
                    for (k = 0; k < 11; k++)
                    {
                        if (headerDecoder.DecodeBoolean(CodeTables2.CodeTable06[i][j][z][k]) != 0)
                        {
                            int u = headerDecoder.DecodeBits(8);
                            for (int l = 0; CodeTables2.CodeTable07[j][l] >= 0; l++)
                                probabilities[0].GetGrid()[i][CodeTables2.CodeTable07[j][l]][z][k] = (byte)u;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads which frames the golden and alternate reference frames are copied from.
    /// </summary>
    private void ReadReferenceUpdates()
    {
        // Both refresh bits come before either copy source, and each source is read only when its
        // refresh bit is zero.
        int refreshGolden = headerDecoder.DecodeEvenBit();
        int refreshAltRef = headerDecoder.DecodeEvenBit();
        goldenSource = (int)ReadCopySource(refreshGolden, ReferenceMode.Golden);
        altRefSource = (int)ReadCopySource(refreshAltRef, ReferenceMode.AltRef);
    }

    private void UnpackPoint(MotionVector target, int packed)
    {
        // Reverses PackPoint: the low two bytes go to bxiq and the high two to bxis, each as a
        // signed 16-bit value, so -65533 gives 3 and -1.
        byte[] bytes = BitConverter.GetBytes(packed);
        target.bxiq(BitConverter.ToInt16(new byte[] { bytes[0], bytes[1] }, 0));
        target.bxis(BitConverter.ToInt16(new byte[] { bytes[2], bytes[3] }, 0));
    }
}
