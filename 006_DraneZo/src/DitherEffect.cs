/// <summary>
/// Decodes a halftone region. OnInitialized reads a flags value and the grid geometry, which
/// DecodeBitmap then uses, so initialization must come first. DecodeBitmap takes the single
/// referred WaveletDecoder segment as the pattern set and decodes one gray value per grid cell as a
/// stack of bit planes. It then combines the pattern chosen by each value into the output at that
/// cell's position.
/// </summary>
internal sealed class DitherEffect : BoundedRecord
{
    private int flags;
    private bool isMmr;
    private int template;
    private bool skipEnabled;
    private BlendMode4 blendMode;
    private bool defaultPixel;
    private int gridWidth;
    private int gridHeight;
    private int gridX;
    private int gridY;
    private int vectorX;
    private int vectorY;
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Flags layout: bit 0 is MMR, bits 1-2 are template, bit 3 is skip, bits 4-6 are blend
        // mode and bit 7 is the default pixel. For example, 0x29 gives MMR on, template 0, skip
        // on, blend 2 and default pixel 0.
        this.flags = Reader.ReadInteger(1);
        this.isMmr = (this.flags & 1) != 0;
        this.template = this.flags >> 1 & 3;
        this.skipEnabled = (this.flags >> 3 & 1) != 0;
        this.blendMode = (BlendMode4)(this.flags >> 4 & 7);
        this.defaultPixel = (this.flags >> 7 & 1) != 0;
        this.gridWidth = Reader.ReadInteger(4);
        this.gridHeight = Reader.ReadInteger(4);
        this.gridX = Reader.ReadInteger(4);
        this.gridY = Reader.ReadInteger(4);
        this.vectorX = Reader.ReadInteger(2);
        this.vectorY = Reader.ReadInteger(2);
    }
    protected override BitGrid DecodeBitmap()
    {
        if (this.GetIndices().Length != 1)
        {
            throw new System.Exception(StringDecoder2.DecodeString(1581141120));
        }
        int index, row, column;
        WaveletDecoder patterns;
        BitGrid skip;
        int skipRow, skipColumn, skipX, skipY;
        int[] grayValues;
        int planeRow, planeColumn;
        BitGrid result;
        int bitsPerValue, patternLimit, plane;
        RecordReaderBase segment = Reader.GetSegment(this.GetIndices()[0]);
        patterns = segment as WaveletDecoder;
        if (patterns == null)
        {
            throw new System.Exception(StringDecoder2.DecodeString(1581141179));
        }
        int patternWidth = patterns.GetBasePower();
        int patternHeight = patterns.GetExtraBits();
        // The output is sized by GetLeft() and GetTop(). It starts all ones when defaultPixel is
        // set, so patterns are combined over that background.
        result = new BitGrid(this.GetLeft(), this.GetTop());
        if (!this.isMmr)
        {
            // Contexts are reset and the decoder started once, before all planes, and only for
            // non-MMR coding.
            Reader.ResetContexts(this.template, null);
            Reader.GetDecoder().Start();
        }
        if (this.defaultPixel)
        {
            result.FillOnes();
        }
        // The long multiply keeps the product from wrapping before the comparison, and this check
        // comes before both the skip-grid and gray-value allocations.
        if (this.gridWidth < 0 || this.gridHeight < 0 || (long)this.gridWidth * this.gridHeight > System.Array.MaxLength)
        {
            throw new System.Exception("Invalid halftone grid size.");
        }
        skip = null;
        bitsPerValue = 0;
        patternLimit = 1;
        // Finds the bits needed to index every pattern: 5 patterns give a limit of 8 and 3 bits.
        // With one pattern the count stays 0, so no plane is decoded and every cell uses pattern
        // 0.
        while (patternLimit < patterns.GetBandCount())
        {
            patternLimit <<= 1;
            bitsPerValue++;
        }
        if (this.skipEnabled)
        {
            skip = new BitGrid(this.gridWidth, this.gridHeight);
            for (skipRow = 0; skipRow < this.gridHeight; skipRow++)
            {
                for (skipColumn = 0; skipColumn < this.gridWidth; skipColumn++)
                {
                    // Grid coordinates carry 8 fractional bits. For example, gridX 512, vectorX
                    // 256, vectorY 0, row 0 and column 3 give (512+768)>>8 = 5.
                    skipX = this.gridX + skipRow * this.vectorY + skipColumn * this.vectorX >> 8;
                    skipY = this.gridY + skipRow * this.vectorX - skipColumn * this.vectorY >> 8;
                    // A cell is skipped when its pattern would lie wholly outside the region.
                    if (skipX + patternWidth <= 0 || skipX >= this.GetLeft() || skipY + patternHeight <= 0 || skipY >= this.GetTop())
                    {
                        skip.SetBit(skipColumn, skipRow, true);
                    }
                    else
                    {
                        skip.SetBit(skipColumn, skipRow, false);
                    }
                }
            }
        }
        grayValues = new int[this.gridWidth * this.gridHeight];
        sbyte[] adaptiveX = new sbyte[] { 3, -3, 2, -2 };
        sbyte[] adaptiveY = new sbyte[] { -1, -1, -2, -2 };
        // Planes arrive most significant first, each grid-sized, with the same fixed adaptive
        // offsets.
        for (plane = bitsPerValue - 1; plane >= 0; plane--)
        {
            BitGrid planeBitmap = BitmapRegionDecoder.DecodeRegion(Reader, this.isMmr, this.gridWidth, this.gridHeight, this.template, false, this.skipEnabled, skip, adaptiveX, adaptiveY, -1);
            index = 0;
            for (planeRow = 0; planeRow < this.gridHeight; planeRow++)
            {
                for (planeColumn = 0; planeColumn < this.gridWidth; planeColumn++)
                {
                    // Gray-code decoding: the new low bit is the plane bit XOR the previous low
                    // bit. Plane bits 1 then 1 give 1, then (1<<1)|(1^1) = 2.
                    grayValues[index] = grayValues[index] << 1 | planeBitmap.GetBit(planeColumn, planeRow) ^ grayValues[index] & 1;
                    index++;
                }
            }
        }
        index = 0;
        for (row = 0; row < this.gridHeight; row++)
        {
            for (column = 0; column < this.gridWidth; column++)
            {
                int cellX = this.gridX + row * this.vectorY + column * this.vectorX >> 8;
                int cellY = this.gridY + row * this.vectorX - column * this.vectorY >> 8;
                if (!this.skipEnabled || skip.GetBit(column, row) == 0)
                {
                    // With zero patterns, any cell that is not skipped throws here.
                    if (grayValues[index] < 0 || grayValues[index] >= patterns.GetBandCount())
                    {
                        throw new System.Exception("Invalid halftone pattern index.");
                    }
                    BitGrid pattern = patterns.GetBand(grayValues[index]);
                    result.Combine(pattern, cellX, cellY, this.blendMode);
                }
                // Skipped cells still advance index so it stays aligned with grayValues.
                index++;
            }
        }
        return result;
    }
}
