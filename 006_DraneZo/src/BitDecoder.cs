/*
 * Decodes a line-by-line, bit-packed image into a BitGrid. DecodeMatrix drives each row: it copies
 * the previous row's change positions into referenceLine, then reads symbols with ReadSymbol. New
 * change positions go into codingLine through AddChange, VerticalLeft, VerticalRight and
 * DecodeHorizontal, and FillRow then sets the row's bits. All input passes through PeekBits and
 * SkipBits, which hold up to 32 unconsumed bits in bitBuffer and stop at limit bytes unless limit
 * is -1. The decoder keeps state between calls, so the setup at the top of DecodeMatrix must run
 * before each image.
 */
using System;
using System.IO;

internal sealed class BitDecoder
{
    /// <summary>
    /// Byte budget for the stream, where -1 means unbounded; DecodeMatrix sets it from its mmr
    /// argument.
    /// </summary>
    internal int limit = -1;
    private Stream stream;
    /// <summary>
    /// The unconsumed bits sit in the low bitCount positions; bits above them are stale and are
    /// masked away by PeekBits.
    /// </summary>
    private uint bitBuffer = 0;
    private int bitCount;
    private int bytesRead;
    /// <summary>
    /// Change positions of the row being decoded, in pairs: FillRow sets bits from each even entry
    /// up to the following odd entry, and an entry equal to width ends the list.
    /// </summary>
    private int[] codingLine;
    /// <summary>
    /// Change positions of the previous row, closed by two width entries.
    /// </summary>
    private int[] referenceLine;
    private int codingIndex;
    private int referenceIndex;
    private int width;
    private int row;
    private BitGrid bitmap;
    private int position;

    public BitDecoder (System.IO.Stream fis) {
        this.stream = fis;
    }
    
    /// <summary>
    /// Returns the next n bits without consuming them, most significant first, or 0xFFFFFFFF once
    /// limit bytes are read and more are needed; e.g. buffer 0xB2 with bitCount 8 and n 3 gives
    /// (178 &gt;&gt; 5) &amp; 7 = 5.
    /// </summary>
    internal uint PeekBits (int n) {
        while (this.bitCount < n) {
            // Appending a byte while more than 24 bits are pending would push unconsumed bits out
            // of the 32-bit buffer.
            if ((this.bitCount + 8) > 32) {
                throw new Exception(StringDecoder2.GetString(1581141965));
            }
            if (((this.limit != -1) && (this.limit <= this.bytesRead))) {
                return 4294967295;
            }
            uint bits = this.ReadNextByte();
            this.bitBuffer = ((this.bitBuffer << 8) | bits);
            this.bitCount += 8;
        }
        uint mask = ((1u << n) - 1u);
        return ((uint)((this.bitBuffer >> (this.bitCount - n)) & mask));
    }
    
    /// <summary>
    /// Consumes n bits by lowering bitCount only; callers peek first, so the bits are already
    /// buffered.
    /// </summary>
    internal void SkipBits (int n) {
        if (this.bitCount < n) {
            throw new Exception(StringDecoder2.GetString(1581141979));
        }
        this.bitCount -= n;
    }
    
    /// <summary>
    /// Every byte read is counted in bytesRead; end of stream or a reached limit throws here,
    /// whereas PeekBits checks the limit first and returns its sentinel instead.
    /// </summary>
    private uint ReadNextByte () {
        int b = -1;
        if (((this.limit == -1) || (this.limit > this.bytesRead))) {
             b = this.stream.ReadByte(); 
        }
        if ((b == -1)) {
            throw new Exception(StringDecoder2.GetString(1581141763));
        }
        this.bytesRead++;
        return ((uint)((b & 255)));
    }
    
    public void Reset () {
        this.bitBuffer = 0;
        this.bitCount = 0;
        this.bytesRead = 0;
    }
    
    public Symbol ReadSymbol () {
        return ((Symbol)(this.DecodeCode(DecodingStream.avmt, 7, 1, 7, 0)));
    }
    
    private ShortPair GetPair (short[,] table, uint index) {
        ShortPair link;
        link.FirstValue = table[index, 0];
        link.gulr = table[index, 1];
        return link;
    }
    
    /// <summary>
    /// Tries code lengths from minDepth to maxDepth: each peeked code is left-aligned to maxDepth
    /// bits, offset by prefixCode and used as an index into table, whose pairs hold a code length
    /// and a value. A match needs the stored length to equal the current depth; its bits are then
    /// skipped and its value returned, otherwise the result is -1.
    /// </summary>
    private int DecodeCode (short[] table, int maxDepth, int minDepth, int nBits, uint prefixCode) {
        int codeDepth;
        int preShift;
        int result = -1;
        uint mask = ((1u << nBits) - 1u);
        for (codeDepth = minDepth; (codeDepth <= maxDepth); codeDepth++) {
            uint code = this.PeekBits(codeDepth);
            if ((code == 4294967295)) {
                result = -1;
                break;
            }
            // Example from ReadCode1's second call: at depth 7 the bits 0000010 become 2 << 5 =
            // 64, minus prefix 64 gives index 0, inside the 8-bit mask 255.
            preShift = (maxDepth - codeDepth);
            code <<= preShift;
            // A code outside the table window, below prefixCode or past the nBits mask, ends the
            // search with -1.
            if ((code < prefixCode)) {
                break;
            }
            code -= prefixCode;
            if (((code & ~mask) != 0)) {
                break;
            }
            int index = table[(((int)(code)) * 2)];
            if ((index == codeDepth)) {
                this.SkipBits(index);
                result = table[((((int)(code)) * 2) + 1)];
                break;
            }
        }
        return result;
    }
    
    /// <summary>
    /// Tries three tables in turn, covering code lengths 2 to 6, 7 to 12 with prefix 64, and 10 to
    /// 13; the first match wins and -1 means none matched.
    /// </summary>
    public int ReadCode1 () {
        int r = this.DecodeCode(DecodingStream.avmy, 6, 2, 6, 0);
        if ((r == -1)) {
            r = this.DecodeCode(DecodingStream.avmx, 12, 7, 8, 64);
        }
        if ((r == -1)) {
            r = this.DecodeCode(DecodingStream.avmw, 13, 10, 7, 0);
        }
        return r;
    }
    
    /// <summary>
    /// Same fallback scheme, with lengths 1 to 9 and then 11 to 12.
    /// </summary>
    public int ReadCode2 () {
        int r = this.DecodeCode(DecodingStream.avmv, 9, 1, 9, 0);
        if ((r == -1)) {
            r = this.DecodeCode(DecodingStream.avmu, 12, 11, 5, 0);
        }
        return r;
    }
    
    /// <summary>
    /// Reads and discards bytes until bytesRead reaches n.
    /// </summary>
    public void FillTo (int n) {
        while ((this.bytesRead < n)) {
            this.ReadNextByte();
        }
    }
    
    /// <summary>
    /// Sums codes while each is 64 or more, so a long run arrives as large codes followed by one
    /// below 64; e.g. 128 then 12 gives 140.
    /// </summary>
    private int ReadRunLength (bool vert) {
        int result = 0;
        int b;
        do {
            if (vert) {
                b = this.ReadCode2();
            }
            else {
                b = this.ReadCode1();
            }
            result = ((result + b));
        } while ((b >= 64));
        return result;
    }
    
    internal static BitGrid Decode (RecordReader3 reader, int width, int height, int mmr) {
        return reader.GetFrames().DecodeMatrix(width, height, mmr);
    }
    
    /// <summary>
    /// Steps two entries at a time, keeping the same parity, past reference changes at or left of
    /// position; the width terminators stop it.
    /// </summary>
    private void AdvanceReference ()
    {
        while ((this.referenceLine[this.referenceIndex] <= this.position) && (this.referenceLine[this.referenceIndex] < this.width))
        {
            this.referenceIndex += 2;
        }
    }
    
    /// <summary>
    /// Clamps value to 0..width (width 10: -2 becomes 0, 13 becomes 10), moves position there and
    /// appends it unless codingLine is full.
    /// </summary>
    private void AddChange (int value)
    {
        if (value < 0)
        {
            value = 0;
        }
        else if (value > this.width)
        {
            value = this.width;
        }
        this.position = value;
        if (this.codingIndex < this.width)
        {
            this.codingLine[this.codingIndex++] = value;
        }
    }
    
    /// <summary>
    /// Records a change dx left of the current reference change, then steps the index back one, or
    /// forward one at index 0, before advancing past position.
    /// </summary>
    private void VerticalLeft (int dx)
    {
        this.AddChange(this.referenceLine[this.referenceIndex] - dx);
        if (this.referenceIndex > 0)
        {
            this.referenceIndex--;
        }
        else
        {
            this.referenceIndex++;
        }
        this.AdvanceReference();
    }
    
    /// <summary>
    /// Records a change dx right of the current reference change; the index moves on only while
    /// that change lies inside the row.
    /// </summary>
    private void VerticalRight (int dx)
    {
        this.AddChange(this.referenceLine[this.referenceIndex] + dx);
        if (this.referenceLine[this.referenceIndex] < this.width)
        {
            this.referenceIndex++;
            this.AdvanceReference();
        }
    }
    
    /// <summary>
    /// The parity of codingIndex picks which code family reads the first run, and the other reads
    /// the second; when both runs are zero nothing is recorded.
    /// </summary>
    private void DecodeHorizontal ()
    {
        bool vert = ((this.codingIndex & 1) != 0);
        int n1 = this.ReadRunLength(!vert);
        int n2 = this.ReadRunLength(vert);
        if (n1 > 0 || n2 > 0)
        {
            this.AddChange(this.position + n1);
            this.AddChange(this.position + n2);
            this.AdvanceReference();
        }
    }
    
    /// <summary>
    /// Closes the list with two width entries, then sets bits for each pair; e.g. entries 2 and 5
    /// in a row of width 10 set bits 2, 3 and 4.
    /// </summary>
    private void FillRow ()
    {
        this.codingLine[this.codingIndex] = this.width;
        this.codingLine[this.codingIndex + 1] = this.width;
        this.codingIndex = 0;
        while ((this.codingLine[this.codingIndex] < this.width))
        {
            for (int x = this.codingLine[this.codingIndex]; x < this.codingLine[this.codingIndex + 1]; x++)
            {
                this.bitmap.SetBit(x, this.row, true);
            }
            this.codingIndex += 2;
        }
    }
    
    /// <summary>
    /// A positive mmr caps the input at mmr bytes, and those bytes are consumed in full at the end.
    /// </summary>
    internal BitGrid DecodeMatrix (int width, int height, int mmr) {
        this.width = width;
        this.bitmap = new BitGrid(width, height);
        this.Reset();
        this.limit = mmr > 0 ? mmr : -1;
        this.referenceLine = new int[(width + 2)];
        this.codingLine = new int[(width + 2)];
        // An empty coding line makes the first reference line a row with no bits set.
        this.codingLine[0] = width;
        this.codingLine[1] = width;
        this.codingLine[width] = width;
        this.codingLine[(width + 1)] = width;
        this.position = 0;
        this.row = 0;
        while ((this.row < height)) {
            int i = 0;
            // Copies entries up to the first one equal to width; index 0 is copied even when it
            // already equals width.
            do {
                this.referenceLine[i] = this.codingLine[i];
                i++;
            } while ((this.codingLine[i] < width));
            this.referenceLine[i] = width;
            this.referenceLine[(i + 1)] = width;
            this.position = 0;
            this.referenceIndex = 0;
            this.codingIndex = 0;
            Symbol symbol;
            do {
                symbol = this.ReadSymbol();
                switch (symbol) {
                case Symbol.Pass: {
                        // Pass moves position to the end of the current reference pair and moves
                        // on to the next pair, recording no change.
                        if ((this.referenceLine[this.referenceIndex] < width)) {
                            this.position = this.referenceLine[(this.referenceIndex + 1)];
                            this.referenceIndex += 2;
                        }
                        break;
                    }

                case Symbol.Horizontal: {
                        this.DecodeHorizontal();
                        break;
                    }

                case Symbol.Vertical0: {
                        // Places the change exactly at the reference change.
                        this.AddChange(this.referenceLine[this.referenceIndex]);
                        if ((this.referenceLine[this.referenceIndex] < width)) {
                            this.referenceIndex++;
                            this.AdvanceReference();
                        }
                        break;
                    }

                case Symbol.VerticalRight1: {
                        this.VerticalRight(1);
                        break;
                    }

                case Symbol.VerticalLeft1: {
                        this.VerticalLeft(1);
                        break;
                    }

                case Symbol.VerticalRight2: {
                        this.VerticalRight(2);
                        break;
                    }

                case Symbol.VerticalLeft2: {
                        this.VerticalLeft(2);
                        break;
                    }

                case Symbol.VerticalRight3: {
                        this.VerticalRight(3);
                        break;
                    }

                case Symbol.VerticalLeft3: {
                        this.VerticalLeft(3);
                        break;
                    }
                }
            } while ((this.position < width) && (symbol != Symbol.Invalid));
            this.FillRow();
            this.row++;
        }
        // With a budget, the rest of it is read so that exactly mmr bytes are consumed since
        // Reset; otherwise 24 bits are peeked, which needs them to be readable.
        if ((mmr > 0)) {
            this.FillTo(mmr);
        } else {
            this.PeekBits(24);
        }
        return this.bitmap;
    }

    /// <summary>
    /// Values returned by ReadSymbol; Invalid matches the -1 that DecodeCode gives when no code
    /// matches.
    /// </summary>
    internal enum Symbol
    {
        Invalid = -1,

        Pass = 0,

        Horizontal = 1,

        Vertical0 = 2,

        VerticalRight1 = 3,

        VerticalLeft1 = 4,

        VerticalRight2 = 5,

        VerticalLeft2 = 6,

        VerticalRight3 = 7,

        VerticalLeft3 = 8,
    }
}
