/// <summary>
/// Packs bits into a byte array, most significant bit first. AccumulateMask sets the bit under the
/// current mask, and AdvanceBit shifts the mask right; after the lowest bit it stores the byte and
/// moves to the next position. SetPosition flushes any partly filled byte before jumping.
/// </summary>
internal sealed class BitStreamWriter2
{
    private int bitMask;

    private int position;

    private int currentByte;

    private byte[] buffer;

    public BitStreamWriter2(byte[] data)
    {
        buffer = data;
        ResetByte();
    }

    public void AccumulateMask()
    {
        currentByte += (byte)bitMask;
    }

    public void AdvanceBit()
    {
        if (IsLastBit())
        {
            WriteCurrentByte();
            int current = GetPosition();
            SetPosition(current + 1);
        }
        else
        {
            bitMask >>= 1;
        }
    }

    public void FlushPartial()
    {
        // Mask 128 means no bit has been advanced yet in the current byte.
        if (bitMask != 128 && position < buffer.Length)
        {
            WriteCurrentByte();
        }
    }

    private void ResetByte()
    {
        bitMask = 128;
        currentByte = 0;
    }

    private void WriteCurrentByte()
    {
        buffer[GetPosition()] = (byte)currentByte;
    }

    internal int GetPosition()
    {
        return position;
    }

    internal void SetPosition(int value)
    {
        FlushPartial();
        ResetByte();
        position = value;
    }

    private bool IsLastBit()
    {
        return bitMask == 1;
    }
}
