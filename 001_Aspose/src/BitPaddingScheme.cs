/// <summary>
/// Applies and removes padding made of one 0x80 byte followed by zeros to the end of the block;
/// both methods return the pad length.
/// </summary>
internal sealed class BitPaddingScheme : ITextSink
{
    public void SetEncoding(RandomSource3 random)
    {
    }

    public string Text
    {
        get
        {
            return StringTable.xjd(-301847738);
        }
    }

    public int Decode(byte[] block, int offset)
    {
        int num = block.Length - offset;
        block[offset] = 128;
        while (++offset < block.Length)
        {
            block[offset] = 0;
        }
        return num;
    }

    public int DecodeAll(byte[] block)
    {
        int num = -1;
        int num2 = -1;
        int num3 = block.Length;
        // num2 stays -1 only while every byte so far is zero, so num takes the index of the last
        // nonzero byte only if that byte is 0x80; e.g. 0x80 at index 5 of 8 bytes returns 3.
        while (--num3 >= 0)
        {
            byte b = block[num3];
            int num4 = b - 1 >> 31;
            int num5 = (b ^ 0x80) - 1 >> 31;
            num ^= (num3 ^ num) & num2 & num5;
            num2 &= num4;
        }
        if (num < 0)
        {
            throw new PaddingException(StringTable.xjd(-301847720));
        }
        return block.Length - num;
    }
}
