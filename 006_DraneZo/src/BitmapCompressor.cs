/// <summary>
/// Encodes each row as the byte runs that differ from the previous row. PreviousData starts all
/// zero unless a prior row is supplied.
/// </summary>
internal sealed class BitmapCompressor
{
    internal byte[] PreviousData;
    internal int Length;
    internal byte[] EncodedBuffer;
    public BitmapCompressor(int length)
    {
        this.Length = length;
        this.PreviousData = new byte[length];
        // Worst case is one header byte per changed byte, so twice the row length holds any output
        // of a single row.
        this.EncodedBuffer = new byte[length * 2];
    }
    public BitmapCompressor(int length, byte[] previousData)
    {
        this.Length = length;
        this.PreviousData = previousData;
        this.EncodedBuffer = new byte[length * 2];
    }
    public byte[] Encode(byte[] data, int offset, bool swapRgb, int bytesPerPixel)
    {
        int outPos = 0;
        int pos;
        int skip = 0;
        int runLength;
        int offsetField;
        int lastEnd = 0;
        // The previous row is kept in reordered form, so both rows must be compared in the same
        // channel order.
        data = BitmapCompressor.Reorder(data, offset, this.Length, swapRgb, bytesPerPixel);
        for (pos = 0; pos < this.Length; )
        {
            if (data[pos] != this.PreviousData[pos])
            {
                byte[] run = new byte[8];
                // A run stops at 8 bytes or at the first unchanged byte, because the header keeps
                // only count minus one in its top 3 bits.
                for (runLength = 0, skip = pos - lastEnd; runLength < 8 && pos < this.Length; runLength++, pos++)
                {
                    if (data[pos] == this.PreviousData[pos])
                    {
                        break;
                    }
                    run[runLength] = data[pos];
                }
                offsetField = skip;
                bool extended = false;
                // A skip of up to 30 fits in the low 5 bits. The value 31 marks that extra skip
                // bytes follow.
                if (skip > 30)
                {
                    offsetField = 31;
                    extended = true;
                }
                skip -= offsetField;
                byte header = this.MakeHeader(runLength, offsetField);
                this.EncodedBuffer[outPos] = header;
                outPos++;
                if (extended)
                {
                    // The extra skip is written as 255 bytes followed by a remainder of 0 to 254.
                    // For example, a skip of 300 becomes 31 in the header, then 255, then 14.
                    while (skip > 254)
                    {
                        offsetField = 255;
                        skip -= offsetField;
                        this.EncodedBuffer[outPos] = (byte)offsetField;
                        outPos++;
                    }
                    this.EncodedBuffer[outPos] = (byte)skip;
                    outPos++;
                }
                System.Array.Copy(run, 0, this.EncodedBuffer, outPos, runLength);
                outPos += runLength;
                lastEnd = pos;
                continue;
            }
            pos++;
        }
        byte[] result = new byte[outPos];
        System.Array.Copy(this.EncodedBuffer, 0, result, 0, outPos);
        // The scratch buffer is cleared up to outPos, so the next call starts from zeros.
        ArrayHelper2.Fill(this.EncodedBuffer, 0, outPos, (byte)0);
        this.PreviousData = data;
        return result;
    }
    private byte MakeHeader(int count, int offset)
    {
        // Shift binds tighter than OR. For example, count 3 with offset 5 gives (2<<5)|5 = 69.
        return (byte)(count - 1 << 5 | offset);
    }
    /// <summary>
    /// Swaps the first and third byte of each pixel when asked. Bytes past the third in a pixel
    /// stay zero in the result.
    /// </summary>
    public static byte[] Reorder(byte[] source, int offset, int length, bool swapRgb, int bytesPerPixel)
    {
        byte[] result = new byte[length];
        if (swapRgb && bytesPerPixel >= 3)
        {
            for (int i = 0; i < length; i += bytesPerPixel)
            {
                result[i] = source[offset + i + 2];
                result[i + 1] = source[offset + i + 1];
                result[i + 2] = source[offset + i];
            }
        }
        else
        {
            System.Array.Copy(source, offset, result, 0, length);
        }
        return result;
    }
}
