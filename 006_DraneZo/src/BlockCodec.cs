/*
 * Pixel-block routines for a block-based codec, all working on byte buffers whose rows are 32
 * bytes apart. Intra predictors write each candidate mode's prediction into its own region of one
 * shared work buffer, so callers can compare modes afterwards with the SSE or weighted-Hadamard
 * cost functions. On the residual path, the forward 4x4 transform runs on source minus reference.
 * The quantizers then turn coefficients into levels in zigzag order and write dequantized values
 * back in place, and the inverse transform adds the reconstructed residual onto a reference block
 * with clamping. Walsh-Hadamard passes move the first coefficient of 16 blocks into one 4x4 block
 * and back, and true-motion prediction reads clipTable, which InitTables fills once.
 */
using System;

internal sealed class BlockCodec
{
    /// <summary>
    /// Clamp lookup: entry 255 + v holds v clamped to a byte for v from -255 to 510, so true-motion
    /// prediction can index it with left + top - topLeft + 255 without range checks.
    /// </summary>
    private readonly byte[] clipTable;
    /// <summary>
    /// Maps a scan position (0..15) to the row-major index of the 4x4 coefficient read at that
    /// position; both quantizers walk it in position order.
    /// </summary>
    private readonly byte[] zigzag;
    /// <summary>
    /// Set by InitTables after clipTable is filled, so later calls return at once.
    /// </summary>
    private bool tablesInitialized;
    /// <summary>
    /// Builds a 32-bin histogram of transform-coefficient magnitudes for blocks startBlock up to
    /// but not including endBlock, taking each block's residual as reference minus prediction, and
    /// passes the largest bin count and the highest used bin to stats.
    /// </summary>
    public void CollectStatistics(byte[] reference, int referenceOffset, byte[] prediction, int predictionOffset, int startBlock, int endBlock, EncoderStats stats)
    {
        int[] distribution = new int[32];
        for (int block = startBlock; block < endBlock; block++)
        {
            // A fresh 16-coefficient buffer per block; ForwardDct4x4 overwrites all 16 entries.
            short[] coefficients = new short[16];
            // CodeTables2.CodeTable31 supplies the same pixel offset for a block in both the
            // reference and prediction buffers, so the two must share layout and the 32-byte
            // stride.
            ForwardDct4x4(reference, referenceOffset + CodeTables2.CodeTable31[block], prediction, predictionOffset + CodeTables2.CodeTable31[block], coefficients, 0);
            // Every coefficient, the first one included, is counted, so each block adds 16 to the
            // histogram total.
            for (int k = 0; k < 16; k++)
            {
                int bin = MathHelpers.Max(System.Math.Abs(coefficients[k]) >> 3, 31);
                distribution[bin]++;
            }
        }

        // Only the summary computed by SetHistogram reaches stats; the per-bin counts are dropped.
        SetHistogram(distribution, stats);
    }

    /// <summary>
    /// Copies 8 rows of 16 bytes; source and destination both advance 32 bytes per row regardless
    /// of block width.
    /// </summary>
    public void CopyBlock16x8(byte[] source, int sourceOffset, byte[] destination, int destinationOffset)
    {
        CopyRows(source, sourceOffset, destination, destinationOffset, 16, 8);
    }

    public void CopyBlock4x4(byte[] source, int sourceOffset, byte[] destination, int destinationOffset)
    {
        CopyRows(source, sourceOffset, destination, destinationOffset, 4, 4);
    }

    /// <summary>
    /// Fills eight 8x8 predictions: DC, vertical, horizontal and true motion for a first block,
    /// then again for a second block 8 columns to the right. With 32-byte rows, offset 1024 is row
    /// 32 column 0, 1040 is row 32 column 16, 1280 is row 40 column 0 and 1296 is row 40 column 16,
    /// so each mode gets a 16-wide strip holding both blocks side by side.
    /// </summary>
    public void PredictChromaBlocks(byte[] destination, int destinationOffset, byte[] left, int leftOffset, byte[] top, int topOffset)
    {
        PredictDc(destination, destinationOffset + 1024, left, leftOffset, top, topOffset, 8, 8, 4);
        PredictVertical(destination, destinationOffset + 1280, top, topOffset, 8);
        PredictHorizontal(destination, destinationOffset + 1296, left, leftOffset, 8);
        PredictTrueMotion(destination, destinationOffset + 1040, left, leftOffset, top, topOffset, 8);
        // For the second block, top moves 8 entries along and left moves 16. A null edge stays
        // null, so its missing-edge fallbacks apply to both blocks alike.
        destinationOffset += 8;
        if (top != null)
        {
            topOffset += 8;
        }

        if (left != null)
        {
            leftOffset += 16;
        }

        PredictDc(destination, destinationOffset + 1024, left, leftOffset, top, topOffset, 8, 8, 4);
        PredictVertical(destination, destinationOffset + 1280, top, topOffset, 8);
        PredictHorizontal(destination, destinationOffset + 1296, left, leftOffset, 8);
        PredictTrueMotion(destination, destinationOffset + 1040, left, leftOffset, top, topOffset, 8);
    }

    /// <summary>
    /// Writes four 16x16 predictions in a 2x2 arrangement: DC at row 0 column 0, true motion at row
    /// 0 column 16, vertical at row 16 column 0 (512 = 16 × 32) and horizontal at row 16 column 16.
    /// </summary>
    public void PredictLuma16x16(byte[] destination, int destinationOffset, byte[] left, int leftOffset, byte[] top, int topOffset)
    {
        PredictDc(destination, destinationOffset, left, leftOffset, top, topOffset, 16, 16, 5);
        PredictVertical(destination, destinationOffset + 512, top, topOffset, 16);
        PredictHorizontal(destination, destinationOffset + 528, left, leftOffset, 16);
        PredictTrueMotion(destination, destinationOffset + 16, left, leftOffset, top, topOffset, 16);
    }

    /// <summary>
    /// Writes ten 4x4 predictions from one edges array. In that array, edgeOffset..edgeOffset+7 are
    /// the eight samples above (the block's four plus four to their right), edgeOffset-1 is the
    /// top-left corner, and edgeOffset-2 down to edgeOffset-5 are the left samples from top to
    /// bottom. Offset 1536 is row 48, so the first eight modes sit 4 columns apart along rows 48-51
    /// and the last two at row 52 (1664), columns 0 and 4.
    /// </summary>
    public void PredictLuma4x4Modes(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        PredictDc4(destination, destinationOffset + 1536, edges, edgeOffset);
        PredictTrueMotion4(destination, destinationOffset + 1540, edges, edgeOffset);
        PredictVertical4(destination, destinationOffset + 1544, edges, edgeOffset);
        PredictHorizontal4(destination, destinationOffset + 1548, edges, edgeOffset);
        PredictDiagonalDownRight4(destination, destinationOffset + 1552, edges, edgeOffset);
        PredictVerticalRight4(destination, destinationOffset + 1556, edges, edgeOffset);
        PredictDiagonalDownLeft4(destination, destinationOffset + 1560, edges, edgeOffset);
        PredictVerticalLeft4(destination, destinationOffset + 1564, edges, edgeOffset);
        PredictHorizontalDown4(destination, destinationOffset + 1664, edges, edgeOffset);
        PredictHorizontalUp4(destination, destinationOffset + 1668, edges, edgeOffset);
    }

    /// <summary>
    /// Quantizes two consecutive 16-coefficient blocks with one state; bit 0 of the result is set
    /// when the first block keeps a nonzero level and bit 1 when the second does, so 3 means both.
    /// </summary>
    public int QuantizeBlockPair(short[] input, int inputOffset, short[] output, int outputOffset, AdpcmState state)
    {
        int result = QuantizeBlock(input, inputOffset, output, outputOffset, state) | (QuantizeBlock(input, inputOffset + 16, output, outputOffset + 16, state) << 1);
        return result;
    }

    /// <summary>
    /// Turns 16 coefficients into levels written to output in scan order, and replaces each input
    /// coefficient with its dequantized value (level × gain) in natural order, so input afterwards
    /// holds the dequantized block. Every state array is indexed by the natural coefficient index,
    /// not the scan position.
    /// </summary>
    public int QuantizeBlock(short[] input, int inputOffset, short[] output, int outputOffset, AdpcmState state)
    {
        int index, position, level;
        int lastNonZero = -1;
        for (position = 0; position < 16; position++)
        {
            index = zigzag[position];
            bool negative = input[inputOffset + index] < 0;
            // The magnitude is the absolute coefficient plus the per-coefficient value from
            // state.GetOutputs(); the sign is applied again only after quantizing.
            int magnitude = (negative ? -input[inputOffset + index] : input[inputOffset + index]) + state.GetOutputs()[index];
            // Magnitudes at or below the limit skip the division and give level 0 and a zeroed
            // input coefficient.
            if (magnitude > state.GetLimits()[index])
            {
                short gain = state.GetGains()[index];
                int step = state.GetSteps()[index];
                int offset = state.GetOffsets()[index];
                // Worked example: magnitude 300, step 1000, offset 20000 gives (300000 + 20000) >>
                // 17 = 2, so with gain 30 a negative input becomes level -2 and dequantized -60.
                level = QuantDiv(magnitude, step, offset);
                // Capping before the sign is restored keeps levels within -2047..2047.
                if (level > 2047)
                {
                    level = 2047;
                }

                if (negative)
                {
                    level = -level;
                }

                input[inputOffset + index] = (short)(level * gain);
                output[outputOffset + position] = (short)level;
                if (level != 0)
                {
                    lastNonZero = position;
                }
            }
            else
            {
                output[outputOffset + position] = 0;
                input[inputOffset + index] = 0;
            }
        }

        // lastNonZero serves only as a flag here: 1 if any level is nonzero, else 0. Levels that
        // quantize to 0 inside the if-branch do not set it.
        return Convert.ToInt32(lastNonZero >= 0);
    }

    /// <summary>
    /// Same quantization as QuantizeBlock but without adding the state.GetOutputs() value to the
    /// magnitude; instead every entry it reads there must be zero, or a DecoderException is thrown.
    /// Coefficients handled before the throw have already been overwritten.
    /// </summary>
    public int QuantizeBlockChecked(short[] input, int inputOffset, short[] output, int outputOffset, AdpcmState state)
    {
        int index, position, level;
        int lastNonZero = -1;
        for (position = 0; position < 16; position++)
        {
            index = zigzag[position];
            bool negative = input[inputOffset + index] < 0;
            int magnitude = negative ? -input[inputOffset + index] : input[inputOffset + index];
            if (state.GetOutputs()[index] != 0)
            {
                throw new DecoderException(string.Format(StringDecoder2.GetString(1580343074), index, state.GetOutputs()[index]));
            }

            if (magnitude > state.GetLimits()[index])
            {
                int gain = state.GetGains()[index];
                int step = state.GetSteps()[index];
                int offset = state.GetOffsets()[index];
                level = QuantDiv(magnitude, step, offset);
                if (level > 2047)
                {
                    level = 2047;
                }

                if (negative)
                {
                    level = -level;
                }

                input[inputOffset + index] = (short)(level * gain);
                output[outputOffset + position] = (short)level;
                if (level != 0)
                {
                    lastNonZero = position;
                }
            }
            else
            {
                output[outputOffset + position] = 0;
                input[inputOffset + index] = 0;
            }
        }

        return Convert.ToInt32(lastNonZero >= 0);
    }

    /// <summary>
    /// Forward 4x4 integer transform of the difference source minus reference, both read with
    /// 32-byte rows. A horizontal pass turns each row into four intermediates in temp, then a
    /// vertical pass combines each column and writes 16 coefficients row-major at outputOffset.
    /// Pixel differences lie in -255..255, which keeps the intermediates small.
    /// </summary>
    public void ForwardDct4x4(byte[] source, int sourceOffset, byte[] reference, int referenceOffset, short[] output, int outputOffset)
    {
        int row;
        int[] temp = new int[16];
        for (row = 0; row < 4; row++)
        {
            int d0 = source[sourceOffset] - reference[referenceOffset];
            int d1 = source[sourceOffset + 1] - reference[referenceOffset + 1];
            int d2 = source[sourceOffset + 2] - reference[referenceOffset + 2];
            int d3 = source[sourceOffset + 3] - reference[referenceOffset + 3];
            // Butterfly on the outer pair (d0, d3) and the inner pair (d1, d2). The even outputs
            // scale the sums by 8; the odd outputs mix a2 and a3 with fixed weights, add a bias
            // and shift right by 9.
            int a0 = d0 + d3;
            int a1 = d1 + d2;
            int a2 = d1 - d2;
            int a3 = d0 - d3;
            temp[row * 4] = (a0 + a1) * 8;
            temp[1 + (row * 4)] = ((a2 * 2217) + (a3 * 5352) + 1812) >> 9;
            temp[2 + (row * 4)] = (a0 - a1) * 8;
            temp[3 + (row * 4)] = ((a3 * 2217) - (a2 * 5352) + 937) >> 9;
            sourceOffset += 32;
            referenceOffset += 32;
        }

        // Vertical pass for column `row`: pairs rows 0 with 3 and 1 with 2 of temp. Even outputs
        // add 7 before >> 4; odd outputs add a bias before >> 16.
        for (row = 0; row < 4; row++)
        {
            int a0 = temp[row] + temp[12 + row];
            int a1 = temp[4 + row] + temp[8 + row];
            int a2 = temp[4 + row] - temp[8 + row];
            int a3 = temp[row] - temp[12 + row];
            output[outputOffset + row] = (short)((a0 + a1 + 7) >> 4);
            // This coefficient gets 1 extra whenever a3 is nonzero; with a2 = 0 and a3 = 0 it is
            // (12000 >> 16) + 0 = 0.
            output[outputOffset + 4 + row] = (short)(((((a2 * 2217) + (a3 * 5352)) + 12000) >> 16) + Convert.ToInt16(a3 != 0));
            output[outputOffset + 8 + row] = (short)((a0 - a1 + 7) >> 4);
            output[outputOffset + 12 + row] = (short)(((a3 * 2217) - (a2 * 5352) + 51000) >> 16);
        }
    }

    /// <summary>
    /// Transforms two horizontally adjacent 4x4 blocks; the second starts 4 pixels right, and its
    /// 16 coefficients follow the first block's at output offset +16.
    /// </summary>
    public void ForwardDct8x4(byte[] source, int sourceOffset, byte[] reference, int referenceOffset, short[] output, int outputOffset)
    {
        ForwardDct4x4(
            source,
            sourceOffset, reference,
            referenceOffset,
            output,
            outputOffset);
        ForwardDct4x4(source, sourceOffset + 4, reference, referenceOffset + 4, output, outputOffset + 16);
    }

    /// <summary>
    /// Gathers the first coefficient of each of 16 consecutive 16-coefficient blocks (input offsets
    /// 0, 16, ..., 240) and treats them as a 4x4 grid in block order. It applies a two-pass
    /// Walsh-Hadamard butterfly and writes the 16 results contiguously in row-major order.
    /// </summary>
    public void InverseWalsh4x4(short[] input, int inputOffset, short[] output, int outputOffset)
    {
        int[] temp = new int[16];

        int index = 0;
        while (index < 4)
        {
            // Within a grid row the four blocks are 16 entries apart; each next grid row starts 64
            // entries later.
            int a0 = input[inputOffset] + input[inputOffset + (2 * 16)];
            int a1 = input[inputOffset + 16] + input[inputOffset + (3 * 16)];
            int a2 = input[inputOffset + 16] - input[inputOffset + (3 * 16)];
            int a3 = input[inputOffset] - input[inputOffset + (2 * 16)];
            // Horizontal pass: pairs grid columns 0 with 2 and 1 with 3, storing this row's four
            // sums and differences in temp.
            temp[index * 4] = a0 + a1;
            temp[1 + (index * 4)] = a3 + a2;
            temp[2 + (index * 4)] = a3 - a2;
            temp[3 + (index * 4)] = a0 - a1;
            index++;
            inputOffset += 4 * 16;
        }

        index = 0;
        while (index < 4)
        {
            // Vertical pass for column index: pairs rows 0 with 2 and 1 with 3 of temp.
            int a0 = temp[index] + temp[8 + index];
            int a1 = temp[4 + index] + temp[12 + index];
            int a2 = temp[4 + index] - temp[12 + index];
            int a3 = temp[index] - temp[8 + index];
            int b0 = a0 + a1;
            int b1 = a3 + a2;
            int b2 = a3 - a2;
            int b3 = a0 - a1;
            // Halving uses an arithmetic shift, so odd negative values round toward negative
            // infinity: -5 >> 1 is -3.
            output[outputOffset + index] = (short)(b0 >> 1);
            output[outputOffset + 4 + index] = (short)(b1 >> 1);
            output[outputOffset + 8 + index] = (short)(b2 >> 1);
            output[outputOffset + 12 + index] = (short)(b3 >> 1);
            index++;
        }
    }

    /// <summary>
    /// Reconstructs one 4x4 block, or two side by side when both is true; the second uses pixels 4
    /// columns right in reference and destination and coefficients 16 entries on.
    /// </summary>
    public void InverseDctPair(byte[] reference, int referenceOffset, short[] input, int inputOffset, byte[] destination, int destinationOffset, bool both)
    {
        InverseTransform(reference, referenceOffset, input, inputOffset, destination, destinationOffset);
        if (both)
        {
            InverseTransform(
                reference,
                referenceOffset + 4, input,
                inputOffset + 16, destination,
                destinationOffset + 4);
        }
    }

    /// <summary>
    /// Sums MeasureBlockCost over the 16 4x4 blocks of a 16x16 area. y steps by 128 (4 rows of 32
    /// bytes) up to 512 (16 rows), and x steps by 4 up to 16. All blocks share the same 16 weights.
    /// </summary>
    public int MeasureMacroblockCost(byte[] source, int sourceOffset, byte[] reference, int referenceOffset, short[] weights, int weightsOffset)
    {
        int total = 0;
        for (int y = 0; y < 32 * 16; y += 4 * 32)
        {
            for (int x = 0; x < 16; x += 4)
            {
                total += MeasureBlockCost(source, sourceOffset + x + y, reference, referenceOffset + x + y, weights, weightsOffset);
            }
        }

        return total;
    }

    /// <summary>
    /// Compares the weighted Hadamard totals of the two blocks rather than transforming their
    /// difference, then scales by &gt;&gt; 5: totals 1000 and 1320 give 320 &gt;&gt; 5 = 10. Two
    /// different blocks with equal totals cost 0.
    /// </summary>
    public int MeasureBlockCost(byte[] source, int sourceOffset, byte[] reference, int referenceOffset, short[] weights, int weightsOffset)
    {
        int sourceSum = WeightedHadamard(source, sourceOffset, weights, weightsOffset);
        return Math.Abs(WeightedHadamard(reference, referenceOffset, weights, weightsOffset) - sourceSum) >> 5;
    }

    /// <summary>
    /// Uses the opposite layout to InverseWalsh4x4. It reads 16 contiguous values as a 4x4 grid and
    /// runs a vertical, then a horizontal butterfly pass. It scatters the results to the first slot
    /// of 16 consecutive 16-coefficient blocks (output offsets 0, 16, ..., 240).
    /// </summary>
    public void InverseWalshDc(short[] input, int inputOffset, short[] output, int outputOffset)
    {
        int column;
        int[] temp = new int[16];
        int row;
        for (column = 0; column < 4; column++)
        {
            // Vertical pass: pairs rows 0 with 3 and 1 with 2 within column `column`.
            int a0 = input[inputOffset + column] + input[inputOffset + 12 + column];
            int a1 = input[inputOffset + 4 + column] + input[inputOffset + 8 + column];
            int a2 = input[inputOffset + 4 + column] - input[inputOffset + 8 + column];
            int a3 = input[inputOffset + column] - input[inputOffset + 12 + column];
            temp[column] = a0 + a1;
            temp[8 + column] = a0 - a1;
            temp[4 + column] = a3 + a2;
            temp[12 + column] = a3 - a2;
        }

        for (row = 0; row < 4; row++)
        {
            // Adding 3 to the first value gives all four outputs of the row a rounding bias of 3,
            // since a0 and a3 both carry it, before each is divided by 8 with >> 3.
            int dc = (temp[row * 4] + 3);
            int a0 = dc + temp[3 + (row * 4)];
            int a1 = temp[1 + (row * 4)] + temp[2 + (row * 4)];
            int a2 = temp[1 + (row * 4)] - temp[2 + (row * 4)];
            int a3 = dc - temp[3 + (row * 4)];
            output[outputOffset] = (short)((a0 + a1) >> 3);
            output[outputOffset + 16] = (short)((a3 + a2) >> 3);
            output[outputOffset + (2 * 16)] = (short)((a0 - a1) >> 3);
            output[outputOffset + (3 * 16)] = (short)((a3 - a2) >> 3);
            // The next grid row is four blocks, so 64 entries, further on.
            outputOffset += 4 * 16;
        }
    }

    /// <summary>
    /// Sum of squared pixel differences over 16x16 with 32-byte rows; the largest possible value,
    /// 256 × 255² = 16,646,400, fits in an int.
    /// </summary>
    public int Sse16x16(byte[] first, int firstOffset, byte[] second, int secondOffset)
    {
        int sum = SumSquaredError(first, firstOffset, second, secondOffset, 16, 16);
        return sum;
    }

    public int Sse16x8(byte[] first, int firstOffset, byte[] second, int secondOffset)
    {
        int sum = SumSquaredError(first, firstOffset, second, secondOffset, 16, 8);
        return sum;
    }

    public int Sse4x4(byte[] first, int firstOffset, byte[] second, int secondOffset)
    {
        int sum = SumSquaredError(first, firstOffset, second, secondOffset, 4, 4);
        return sum;
    }

    public int Sse8x8(byte[] first, int firstOffset, byte[] second, int secondOffset)
    {
        int sum = SumSquaredError(first, firstOffset, second, secondOffset, 8, 8);
        return sum;
    }

    /// <summary>
    /// Rounded mean of two samples: (3 + 4 + 1) &gt;&gt; 1 = 4. The sum is formed in int before
    /// shifting, so it cannot overflow a byte.
    /// </summary>
    private byte Average2(byte first, byte second)
    {
        byte average = (byte)(first + second + 1 >> 1);
        return average;
    }

    /// <summary>
    /// Weighted 1:2:1 mean with rounding: samples 10, 20, 40 give (10 + 40 + 40 + 2) &gt;&gt; 2 =
    /// 23.
    /// </summary>
    private byte Average3(byte first, byte second, byte third)
    {
        byte average = (byte)(first + (2 * second) + third + 2 >> 2);
        return average;
    }

    /// <summary>
    /// Copies a width × height block; both positions advance by the fixed 32-byte row stride, not
    /// by width.
    /// </summary>
    private void CopyRows(byte[] source, int sourceOffset, byte[] destination, int destinationOffset, int width, int height)
    {
        for (int row = 0; row < height; row++)
        {
            Array.Copy(source, sourceOffset, destination, destinationOffset, width);
            sourceOffset += 32;
            destinationOffset += 32;
        }
    }

    /// <summary>
    /// DC for a 4x4 block: sums the four top samples (edgeOffset..+3) and the four left samples
    /// (edgeOffset-5..-2), adds 4 for rounding and divides by 8. The corner and above-right samples
    /// are not used.
    /// </summary>
    private void PredictDc4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        int sum = 4;
        for (int i = 0; i < 4; i++)
        {
            sum += edges[edgeOffset + i] + edges[edgeOffset - 5 + i];
        }

        this.FillBlock(destination, destinationOffset, (byte)(sum >> 3), 4);
    }

    /// <summary>
    /// DC prediction for a size × size block from optional top and left edges. With both edges it
    /// averages 2 × size samples; with one, that side's sum is doubled so the same shift still
    /// divides correctly; with neither, the block is 128. Callers pass 16, 16, 5 to average 32
    /// samples and 8, 8, 4 to average 16.
    /// </summary>
    private void PredictDc(
        byte[] destination,
        int destinationOffset,
        byte[] left,
        int leftOffset,
        byte[] top,
        int topOffset,
        int size,
        int rounding,
        int shift)
    {
        int dc = 0;
        int i;

        if (top != null)
        {
            for (i = 0; i < size; i++)
            {
                dc += top[topOffset + i];
            }

            if (left != null)
            {
                for (i = 0; i < size; i++)
                {
                    dc += left[leftOffset + i];
                }
            }
            else
            {
                dc += dc;
            }

            // Example with top all 100 and no left: 16 × 100 = 1600, doubled to 3200, then (3200 +
            // 16) >> 5 = 100.
            dc = dc + rounding >> shift;
        }
        else if (left != null)
        {
            for (i = 0; i < size; i++)
            {
                dc += left[leftOffset + i];
            }

            dc += dc;
            dc = dc + rounding >> shift;
        }
        else
        {
            dc = 128;
        }

        this.FillBlock(destination, destinationOffset, (byte)dc, size);
    }

    /// <summary>
    /// Sets every pixel of a size × size square to value, row by row at the 32-byte stride.
    /// </summary>
    private void FillBlock(byte[] destination, int destinationOffset, byte value, int size)
    {
        for (int row = 0; row < size; row++)
        {
            MathHelpers.Fill<byte>(destination, value, false, destinationOffset + (row * 32), size);
        }
    }

    /// <summary>
    /// Offset of pixel (x, y) in a buffer with 32-byte rows; x is the column.
    /// </summary>
    private int PixelIndex(int x, int y, int offset)
    {
        int index = offset + x + (y * 32);
        return index;
    }

    /// <summary>
    /// Shared body of the Sse functions; both blocks use the 32-byte stride.
    /// </summary>
    private int SumSquaredError(byte[] first, int firstOffset, byte[] second, int secondOffset, int width, int height)
    {
        int sum = 0;
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int difference = first[firstOffset + x] - second[secondOffset + x];
                sum += difference * difference;
            }

            firstOffset += 32;
            secondOffset += 32;
        }

        return sum;
    }

    /// <summary>
    /// Horizontal-down 4x4 mode. Column 0 takes rounded means of neighbouring left samples going
    /// down from the corner, and column 1 the 1:2:1 means. Rows 1 to 3 repeat the previous row's
    /// columns 0-1 in columns 2-3. Row 0 columns 2 and 3 come from the corner and top samples.
    /// </summary>
    private void PredictHorizontalDown4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte value;
        byte left0;
        byte left1;
        byte topLeft = edges[edgeOffset - 1];
        left0 = edges[edgeOffset - 2];
        left1 = edges[edgeOffset - 3];
        byte left2 = edges[edgeOffset - 4];
        byte top0;
        byte left3 = edges[edgeOffset - 5];
        top0 = edges[edgeOffset];
        byte top1 = edges[edgeOffset + 1];
        byte top2 = edges[edgeOffset + 2];

        value = Average2(left0, topLeft);
        destination[PixelIndex(0, 0, destinationOffset)] = value;
        destination[PixelIndex(2, 1, destinationOffset)] = value;
        value = Average2(left1, left0);
        destination[PixelIndex(0, 1, destinationOffset)] = value;
        destination[PixelIndex(2, 2, destinationOffset)] = value;
        value = Average2(left2, left1);
        destination[PixelIndex(0, 2, destinationOffset)] = value;
        destination[PixelIndex(2, 3, destinationOffset)] = value;
        destination[PixelIndex(0, 3, destinationOffset)] = Average2(left3, left2);
        destination[PixelIndex(3, 0, destinationOffset)] = Average3(top0, top1, top2);
        destination[PixelIndex(2, 0, destinationOffset)] = Average3(topLeft, top0, top1);
        value = Average3(left0, topLeft, top0);
        destination[PixelIndex(1, 0, destinationOffset)] = value;
        destination[PixelIndex(3, 1, destinationOffset)] = value;
        value = Average3(left1, left0, topLeft);
        destination[PixelIndex(1, 1, destinationOffset)] = value;
        destination[PixelIndex(3, 2, destinationOffset)] = value;
        value = Average3(left2, left1, left0);
        destination[PixelIndex(1, 2, destinationOffset)] = value;
        destination[PixelIndex(3, 3, destinationOffset)] = value;
        destination[PixelIndex(1, 3, destinationOffset)] = Average3(left3, left2, left1);
    }

    /// <summary>
    /// Horizontal 4x4 mode with smoothing: each row is filled with one 1:2:1 mean of its left
    /// sample and the samples above and below it, starting from the corner for row 0.
    /// </summary>
    private void PredictHorizontal4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte left1;
        byte left2;
        byte left3;
        byte left0;
        byte topLeft = edges[edgeOffset - 1];
        left0 = edges[edgeOffset - 2];
        left1 = edges[edgeOffset - 3];
        left2 = edges[edgeOffset - 4];
        left3 = edges[edgeOffset - 5];
        ByteConversions.WriteInt32BigEndian(destination, ByteConversions.SpreadByteToInt(Average3(topLeft, left0, left1)), destinationOffset);
        ByteConversions.WriteInt32BigEndian(destination, ByteConversions.SpreadByteToInt(Average3(left0, left1, left2)), destinationOffset + 32);
        ByteConversions.WriteInt32BigEndian(destination, ByteConversions.SpreadByteToInt(Average3(left1, left2, left3)), destinationOffset + 64);
        // The bottom row has no sample below, so left3 is used twice.
        ByteConversions.WriteInt32BigEndian(destination, ByteConversions.SpreadByteToInt(Average3(left2, left3, left3)), destinationOffset + 96);
    }

    /// <summary>
    /// Copies each row's left sample across the row; without a left edge the block is filled with
    /// 129.
    /// </summary>
    private void PredictHorizontal(byte[] destination, int destinationOffset, byte[] left, int leftOffset, int size)
    {
        if (left != null)
        {
            for (int row = 0; row < size; row++)
            {
                MathHelpers.Fill<byte>(destination, left[leftOffset + row], false, destinationOffset + (row * 32), size);
            }
        }
        else
        {
            this.FillBlock(destination, destinationOffset, 129, size);
        }
    }

    /// <summary>
    /// Horizontal-up 4x4 mode from the left samples only. Even columns take rounded means of
    /// neighbouring left samples going down, and odd columns the 1:2:1 means. Row y columns 0-1
    /// repeat row y-1 columns 2-3, and positions past the last sample are left3.
    /// </summary>
    private void PredictHorizontalUp4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte value;
        byte left3;
        byte left2;
        byte left1;
        byte left0 = edges[edgeOffset - 2];
        left1 = edges[edgeOffset - 3];
        left2 = edges[edgeOffset - 4];
        left3 = edges[edgeOffset - 5];
        destination[PixelIndex(0, 0, destinationOffset)] = Average2(left0, left1);
        value = Average2(left1, left2);
        destination[PixelIndex(2, 0, destinationOffset)] = value;
        destination[PixelIndex(0, 1, destinationOffset)] = value;
        value = Average2(left2, left3);
        destination[PixelIndex(2, 1, destinationOffset)] = value;
        destination[PixelIndex(0, 2, destinationOffset)] = value;
        destination[PixelIndex(1, 0, destinationOffset)] = Average3(left0, left1, left2);
        value = Average3(left1, left2, left3);
        destination[PixelIndex(3, 0, destinationOffset)] = value;
        destination[PixelIndex(1, 1, destinationOffset)] = value;
        // left3 stands in for the missing sample below it.
        value = Average3(left2, left3, left3);
        destination[PixelIndex(3, 1, destinationOffset)] = value;
        destination[PixelIndex(1, 2, destinationOffset)] = value;
        destination[PixelIndex(3, 2, destinationOffset)] = left3;
        destination[PixelIndex(2, 2, destinationOffset)] = left3;
        destination[PixelIndex(0, 3, destinationOffset)] = left3;
        destination[PixelIndex(1, 3, destinationOffset)] = left3;
        destination[PixelIndex(2, 3, destinationOffset)] = left3;
        destination[PixelIndex(3, 3, destinationOffset)] = left3;
    }

    /// <summary>
    /// Fills clipTable once; the flag makes repeat calls do nothing.
    /// </summary>
    private void InitTables()
    {
        if (this.tablesInitialized)
        {
            return;
        }

        // Covers 766 entries, from v = -255 at index 0 to v = 510 at index 765, which spans every
        // left + top - topLeft for byte samples.
        for (int value = -255; value <= 510; value++)
        {
            this.clipTable[255 + value] = ByteConversions.ClampToByte(value);
        }

        this.tablesInitialized = true;
    }

    /// <summary>
    /// Inverse 4x4 transform that adds the reconstructed residual to reference and writes clamped
    /// pixels to destination, both at the 32-byte stride. The first pass runs down each coefficient
    /// column (input row-major, rows 4 apart) and stores the four results as one row of temp, so
    /// temp holds the column results transposed. The second pass takes entry `row` from each of
    /// them to produce pixel row `row`.
    /// </summary>
    private void InverseTransform(byte[] reference, int referenceOffset, short[] input, int inputOffset, byte[] destination, int destinationOffset)
    {
        int index;
        int[] temp;
        int[] buffer = new int[16];
        index = 0;
        temp = buffer;
        for (int column = 0; column < 4; column++)
        {
            int a0 = input[inputOffset] + input[inputOffset + (2 * 4)];
            int a1 = input[inputOffset] - input[inputOffset + (2 * 4)];
            // Multiply16 keeps the integer part of value × factor / 65536: with input 100, factor
            // 35468 gives 54 and factor 85627 gives 130.
            int a2 = Multiply16(input[inputOffset + 4], 35468) - Multiply16(input[inputOffset + (3 * 4)], 85627);
            int a3 = Multiply16(input[inputOffset + 4], 85627) + Multiply16(input[inputOffset + (3 * 4)], 35468);
            temp[index] = a0 + a3;
            temp[index + 1] = a1 + a2;
            temp[index + 2] = a1 - a2;
            temp[index + 3] = a0 - a3;
            index += 4;
            inputOffset++;
        }

        temp = buffer;
        index = 0;
        for (int row = 0; row < 4; row++)
        {
            // Adding 4 to the first term gives all four outputs of the row a rounding bias ahead
            // of the >> 3 in StoreClamped.
            int dc = temp[index] + 4;
            int a0 = dc + temp[index + 8];
            int a1 = dc - temp[index + 8];
            int a2 = Multiply16(temp[index + 4], 35468) - Multiply16(temp[index + 12], 85627);
            int a3 = Multiply16(temp[index + 4], 85627) + Multiply16(temp[index + 12], 35468);
            this.StoreClamped(0, row, a0 + a3, destination, destinationOffset, reference, referenceOffset);
            this.StoreClamped(1, row, a1 + a2, destination, destinationOffset, reference, referenceOffset);
            this.StoreClamped(2, row, a1 - a2, destination, destinationOffset, reference, referenceOffset);
            this.StoreClamped(3, row, a0 - a3, destination, destinationOffset, reference, referenceOffset);
            index++;
        }
    }

    /// <summary>
    /// Diagonal-down-left 4x4 mode from the eight top samples only: pixel (x, y) is the 1:2:1 mean
    /// of top[x+y], top[x+y+1] and top[x+y+2], so it is constant along each anti-diagonal.
    /// </summary>
    private void PredictDiagonalDownLeft4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte value;
        byte top2;
        byte top3;
        byte top4;
        byte top5;
        byte top6;
        byte top7;
        byte top1;
        byte top0 = edges[edgeOffset];
        top1 = edges[edgeOffset + 1];
        top2 = edges[edgeOffset + 2];
        top3 = edges[edgeOffset + 3];
        top4 = edges[edgeOffset + 4];
        top5 = edges[edgeOffset + 5];
        top6 = edges[edgeOffset + 6];
        top7 = edges[edgeOffset + 7];

        destination[PixelIndex(0, 0, destinationOffset)] = Average3(top0, top1, top2);
        value = Average3(top1, top2, top3);
        destination[PixelIndex(1, 0, destinationOffset)] = value;
        destination[PixelIndex(0, 1, destinationOffset)] = value;
        value = Average3(top2, top3, top4);
        destination[PixelIndex(2, 0, destinationOffset)] = value;
        destination[PixelIndex(1, 1, destinationOffset)] = value;
        destination[PixelIndex(0, 2, destinationOffset)] = value;
        value = Average3(top3, top4, top5);
        destination[PixelIndex(3, 0, destinationOffset)] = value;
        destination[PixelIndex(2, 1, destinationOffset)] = value;
        destination[PixelIndex(1, 2, destinationOffset)] = value;
        destination[PixelIndex(0, 3, destinationOffset)] = value;
        value = Average3(top4, top5, top6);
        destination[PixelIndex(3, 1, destinationOffset)] = value;
        destination[PixelIndex(2, 2, destinationOffset)] = value;
        destination[PixelIndex(1, 3, destinationOffset)] = value;
        value = Average3(top5, top6, top7);
        destination[PixelIndex(3, 2, destinationOffset)] = value;
        destination[PixelIndex(2, 3, destinationOffset)] = value;
        // There is no top8 for the bottom-right pixel, so top7 is used twice.
        destination[PixelIndex(3, 3, destinationOffset)] = Average3(top6, top7, top7);
    }

    /// <summary>
    /// The right shift floors, so negative products round toward negative infinity.
    /// </summary>
    private int Multiply16(int value, int factor)
    {
        int product = value * factor >> 16;
        return product;
    }

    /// <summary>
    /// Level = (magnitude × step + offset) &gt;&gt; 17, a division by 131072 with offset acting as
    /// the rounding bias.
    /// </summary>
    private int QuantDiv(int magnitude, int step, int offset)
    {
        int level = (magnitude * step) + offset >> 17;
        return level;
    }

    /// <summary>
    /// Diagonal-down-right 4x4 mode: pixels are constant along each diagonal running down to the
    /// right. The main diagonal is the 1:2:1 mean around the corner (top0, topLeft, left0);
    /// diagonals above it use top samples and those below use left samples.
    /// </summary>
    private void PredictDiagonalDownRight4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte value;
        byte topLeft = edges[edgeOffset - 1];
        byte left0 = edges[edgeOffset - 2];
        byte left1 = edges[edgeOffset - 3];
        byte top0;
        byte top1;
        byte left2 = edges[edgeOffset - 4];
        byte top2;
        byte left3 = edges[edgeOffset - 5];
        top0 = edges[edgeOffset];
        top1 = edges[edgeOffset + 1];
        top2 = edges[edgeOffset + 2];
        byte top3 = edges[edgeOffset + 3];

        destination[PixelIndex(0, 3, destinationOffset)] = Average3(left1, left2, left3);
        value = Average3(left0, left1, left2);
        destination[PixelIndex(0, 2, destinationOffset)] = value;
        destination[PixelIndex(1, 3, destinationOffset)] = value;
        value = Average3(topLeft, left0, left1);
        destination[PixelIndex(0, 1, destinationOffset)] = value;
        destination[PixelIndex(1, 2, destinationOffset)] = value;
        destination[PixelIndex(2, 3, destinationOffset)] = value;
        value = Average3(top0, topLeft, left0);
        destination[PixelIndex(0, 0, destinationOffset)] = value;
        destination[PixelIndex(1, 1, destinationOffset)] = value;
        destination[PixelIndex(2, 2, destinationOffset)] = value;
        destination[PixelIndex(3, 3, destinationOffset)] = value;
        value = Average3(top1, top0, topLeft);
        destination[PixelIndex(1, 0, destinationOffset)] = value;
        destination[PixelIndex(2, 1, destinationOffset)] = value;
        destination[PixelIndex(3, 2, destinationOffset)] = value;
        value = Average3(top2, top1, top0);
        destination[PixelIndex(2, 0, destinationOffset)] = value;
        destination[PixelIndex(3, 1, destinationOffset)] = value;
        destination[PixelIndex(3, 0, destinationOffset)] = Average3(top3, top2, top1);
    }

    /// <summary>
    /// Reports the largest bin count and the highest bin that has any count.
    /// </summary>
    private void SetHistogram(int[] distribution, EncoderStats stats)
    {
        int maxCount = 0;
        // Starts at 1, so an empty histogram reports 1, while one with counts only in bin 0
        // reports 0.
        int lastNonZero = 1;
        for (int bin = 0; bin <= 31; bin++)
        {
            int count = distribution[bin];
            if (count > 0)
            {
                if (count > maxCount)
                {
                    maxCount = count;
                }

                lastNonZero = bin;
            }
        }

        stats.SetMaxValue(maxCount);
        stats.SetLastNonZero(lastNonZero);
    }

    /// <summary>
    /// Adds value &gt;&gt; 3 to the reference pixel at (x, y) and clamps through
    /// ByteConversions.ClampToByte; reference 100 with value 83 gives 100 + 10 = 110.
    /// </summary>
    private void StoreClamped(int x, int y, int value, byte[] destination, int destinationOffset, byte[] reference, int referenceOffset)
    {
        destination[destinationOffset + x + (y * 32)] = ByteConversions.ClampToByte(reference[referenceOffset + x + (y * 32)] + (value >> 3));
    }

    /// <summary>
    /// True-motion 4x4 mode: pixel (x, y) = left[y] + top[x] - topLeft, clamped through clipTable.
    /// rowBase already includes the 255 table offset, so the index equals 255 plus the unclamped
    /// prediction.
    /// </summary>
    private void PredictTrueMotion4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        int topLeftBase = 255 - edges[edgeOffset - 1];
        for (int row = 0; row < 4; row++)
        {
            int rowBase = topLeftBase + edges[edgeOffset - 2 - row];
            for (int column = 0; column < 4; column++)
            {
                destination[destinationOffset + column] = this.clipTable[rowBase + edges[edgeOffset + column]];
            }

            destinationOffset += 32;
        }
    }

    /// <summary>
    /// True-motion prediction for size × size. With both edges, each pixel is left[row] +
    /// top[column] - topLeft looked up in clipTable. With only left it falls back to horizontal,
    /// with only top to vertical, and with neither to a fill of 129.
    /// </summary>
    private void PredictTrueMotion(byte[] destination, int destinationOffset, byte[] left, int leftOffset, byte[] top, int topOffset, int size)
    {
        if (left != null)
        {
            if (top != null)
            {
                int column;
                int row;
                byte topLeft = 0;
                // The corner is the left array's entry just before leftOffset; at leftOffset 0
                // there is none, and 0 is used.
                if (leftOffset > 0)
                {
                    topLeft = left[leftOffset - 1];
                }

                // Example: topLeft 110, left 100, top 120 gives index 255 - 110 + 100 + 120 = 365,
                // the entry for 110. Left 250, top 250, topLeft 10 gives the entry for 490
                // clamped.
                int baseValue = 255 - topLeft;
                for (row = 0; row < size; row++)
                {
                    int rowBase = baseValue + left[leftOffset + row];
                    for (column = 0; column < size; column++)
                    {
                        destination[destinationOffset + column] = this.clipTable[rowBase + top[topOffset + column]];
                    }

                    destinationOffset += 32;
                }
            }
            else
            {
                this.PredictHorizontal(destination, destinationOffset, left, leftOffset, size);
            }
        }
        else if (top != null)
        {
            this.PredictVertical(destination, destinationOffset, top, topOffset, size);
        }
        else
        {
            this.FillBlock(destination, destinationOffset, 129, size);
        }
    }

    /// <summary>
    /// Transforms a 4x4 block of raw pixels (32-byte rows) with a two-pass Hadamard butterfly. It
    /// returns the sum of each coefficient's absolute value times its weight, where
    /// weights[weightsOffset + k] applies to the coefficient at row-major position k.
    /// </summary>
    private static int WeightedHadamard(byte[] source, int sourceOffset, short[] weights, int weightsOffset)
    {
        int sum = 0;
        int[] temp = new int[16];
        int index = 0;
        while (index < 4)
        {
            int a0 = source[sourceOffset] + source[sourceOffset + 2];
            int a1 = source[sourceOffset + 1] + source[sourceOffset + 3];
            int a2 = source[sourceOffset + 1] - source[sourceOffset + 3];
            int a3 = source[sourceOffset] - source[sourceOffset + 2];
            temp[index * 4] = a0 + a1;
            temp[1 + (index * 4)] = a3 + a2;
            temp[2 + (index * 4)] = a3 - a2;
            temp[3 + (index * 4)] = a0 - a1;
            index++;
            sourceOffset += 32;
        }

        index = 0;
        while (index < 4)
        {
            int a0 = temp[index] + temp[8 + index];
            int a1 = temp[4 + index] + temp[12 + index];
            int a2 = temp[4 + index] - temp[12 + index];
            int a3 = temp[index] - temp[8 + index];
            int b0 = a0 + a1;
            int b1 = a3 + a2;
            int b2 = a3 - a2;
            int b3 = a0 - a1;
            // For column index, b0..b3 are rows 0..3, so their weights are 4 apart; weightsOffset
            // moves one column per iteration.
            sum += weights[weightsOffset] * Math.Abs(b0);
            sum += weights[weightsOffset + 4] * Math.Abs(b1);
            sum += weights[weightsOffset + 8] * Math.Abs(b2);
            sum += weights[weightsOffset + 12] * Math.Abs(b3);
            index++;
            weightsOffset++;
        }

        return sum;
    }

    /// <summary>
    /// Vertical 4x4 mode with smoothing: each column is the 1:2:1 mean of its top sample and its
    /// two neighbours, running from the corner on the left to top4 on the right. That row of four
    /// is copied into all four rows.
    /// </summary>
    private void PredictVertical4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte[] values =
        {
            Average3(edges[edgeOffset - 1], edges[edgeOffset], edges[edgeOffset + 1]), Average3(edges[edgeOffset], edges[edgeOffset + 1], edges[edgeOffset + 2]),
            Average3(edges[edgeOffset + 1], edges[edgeOffset + 2], edges[edgeOffset + 3]),
            Average3(edges[edgeOffset + 2], edges[edgeOffset + 3], edges[edgeOffset + 4])
        };

        for (int row = 0; row < 4; row++)
        {
            ByteConversions.CopyFourBytes(destination, values, destinationOffset + (row * 32), 0);
        }
    }

    /// <summary>
    /// Copies the top edge into every row; without a top edge the block is filled with 127.
    /// </summary>
    private void PredictVertical(byte[] destination, int destinationOffset, byte[] top, int topOffset, int size)
    {
        if (top != null)
        {
            for (int row = 0; row < size; row++)
            {
                Array.Copy(top, topOffset, destination, destinationOffset + (row * 32), size);
            }
        }
        else
        {
            this.FillBlock(destination, destinationOffset, 127, size);
        }
    }

    /// <summary>
    /// Vertical-left 4x4 mode from the top samples only. Row 0 holds rounded means of neighbouring
    /// top pairs and row 1 the 1:2:1 means. Rows 2 and 3 repeat them one column further left, and
    /// their last pixels, which have nothing to repeat, use means further along the top row.
    /// </summary>
    private void PredictVerticalLeft4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte value;
        byte top2;
        byte top3;
        byte top1;
        byte top4;
        byte top5;
        byte top0 = edges[edgeOffset];
        top1 = edges[edgeOffset + 1];
        top2 = edges[edgeOffset + 2];
        top3 = edges[edgeOffset + 3];
        top4 = edges[edgeOffset + 4];
        top5 = edges[edgeOffset + 5];
        byte top6 = edges[edgeOffset + 6];
        byte top7 = edges[edgeOffset + 7];

        destination[PixelIndex(0, 0, destinationOffset)] = Average2(top0, top1);
        value = Average2(top1, top2);
        destination[PixelIndex(1, 0, destinationOffset)] = value;
        destination[PixelIndex(0, 2, destinationOffset)] = value;
        value = Average2(top2, top3);
        destination[PixelIndex(2, 0, destinationOffset)] = value;
        destination[PixelIndex(1, 2, destinationOffset)] = value;
        value = Average2(top3, top4);
        destination[PixelIndex(3, 0, destinationOffset)] = value;
        destination[PixelIndex(2, 2, destinationOffset)] = value;
        destination[PixelIndex(0, 1, destinationOffset)] = Average3(top0, top1, top2);
        value = Average3(top1, top2, top3);
        destination[PixelIndex(1, 1, destinationOffset)] = value;
        destination[PixelIndex(0, 3, destinationOffset)] = value;
        value = Average3(top2, top3, top4);
        destination[PixelIndex(2, 1, destinationOffset)] = value;
        destination[PixelIndex(1, 3, destinationOffset)] = value;
        value = Average3(top3, top4, top5);
        destination[PixelIndex(3, 1, destinationOffset)] = value;
        destination[PixelIndex(2, 3, destinationOffset)] = value;
        destination[PixelIndex(3, 2, destinationOffset)] = Average3(top4, top5, top6);
        destination[PixelIndex(3, 3, destinationOffset)] = Average3(top5, top6, top7);
    }

    /// <summary>
    /// Vertical-right 4x4 mode. Row 0 holds rounded means of neighbouring pairs starting at the
    /// corner, and row 1 the 1:2:1 means starting at left0. Rows 2 and 3 repeat them one column
    /// further right, and the freed column 0 of those rows takes 1:2:1 means of the left samples.
    /// </summary>
    private void PredictVerticalRight4(byte[] destination, int destinationOffset, byte[] edges, int edgeOffset)
    {
        byte value;
        byte top0;
        byte top1;
        byte topLeft = edges[edgeOffset - 1];
        byte top2;
        byte left0 = edges[edgeOffset - 2];
        byte left1 = edges[edgeOffset - 3];
        byte top3;
        byte left2 = edges[edgeOffset - 4];
        top0 = edges[edgeOffset];
        top1 = edges[edgeOffset + 1];
        top2 = edges[edgeOffset + 2];
        top3 = edges[edgeOffset + 3];

        value = Average2(topLeft, top0);
        destination[PixelIndex(0, 0, destinationOffset)] = value;
        destination[PixelIndex(1, 2, destinationOffset)] = value;
        value = Average2(top0, top1);
        destination[PixelIndex(1, 0, destinationOffset)] = value;
        destination[PixelIndex(2, 2, destinationOffset)] = value;
        value = Average2(top1, top2);
        destination[PixelIndex(2, 0, destinationOffset)] = value;
        destination[PixelIndex(3, 2, destinationOffset)] = value;
        destination[PixelIndex(3, 0, destinationOffset)] = Average2(top2, top3);
        destination[PixelIndex(0, 3, destinationOffset)] = Average3(left2, left1, left0);
        destination[PixelIndex(0, 2, destinationOffset)] = Average3(left1, left0, topLeft);
        value = Average3(left0, topLeft, top0);
        destination[PixelIndex(0, 1, destinationOffset)] = value;
        destination[PixelIndex(1, 3, destinationOffset)] = value;
        value = Average3(topLeft, top0, top1);
        destination[PixelIndex(1, 1, destinationOffset)] = value;
        destination[PixelIndex(2, 3, destinationOffset)] = value;
        value = Average3(top0, top1, top2);
        destination[PixelIndex(2, 1, destinationOffset)] = value;
        destination[PixelIndex(3, 3, destinationOffset)] = value;
        destination[PixelIndex(3, 1, destinationOffset)] = Average3(top1, top2, top3);
    }
}
