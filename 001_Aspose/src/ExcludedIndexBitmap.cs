/// <summary>
/// Fixed 34-byte record, tag 171: two header bytes followed by 32 bytes holding 256 bits, one per
/// index, all set at the start.
/// </summary>
internal sealed class ExcludedIndexBitmap : TaggedBlock
{
    internal ExcludedIndexBitmap()
    {
        SetTag((short)171);
        SetSize((short)34);
        Data = new byte[34];
        Data[0] = 32;
        Data[1] = 0;
        for (int result = 2; result < 34; result++)
        {
            Data[result] = 255;
        }
    }

    /// <summary>
    /// Masking out the flag clears the bit and leaves the other bits alone; clearing the same
    /// index twice has no further effect. Index 10 gives byte 2+1 and mask 4.
    /// </summary>
    internal void ClearIndexBit(byte i)
    {
        byte index = (byte)(i / 8);
        byte offset = (byte)(i % 8);
        byte flag = (byte)(1 << (int)offset);
        Data[2 + index] = (byte)(Data[2 + index] & ~flag);
    }
}
