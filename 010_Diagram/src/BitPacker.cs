/// <summary>
/// Writes bits into a caller-owned byte array, most significant first. SetBit adds the current mask
/// to the pending byte. AdvanceBit halves the mask, and after the lowest bit it stores the byte and
/// moves to the next position. SetPosition stores any partly filled byte before it moves.
/// </summary>
internal sealed class BitPacker
{
    private int mask;

    private int position;

    private int current;

    private byte[] buffer;

    public BitPacker(byte[] data)
    {
        buffer = data;
        Reset();
    }

    public void SetBit()
    {
        current += mask;
    }

    public void AdvanceBit()
    {
        if (IsLastBit())
        {
            WriteCurrent();
            SetPosition(GetPosition() + 1);
        }
        else
        {
            mask >>= 1;
        }
    }

    public void FlushByte()
    {
        // A mask of 128 means no bit of the pending byte has been advanced past, so nothing is
        // stored.
        if (mask != 128 && position < buffer.Length)
        {
            WriteCurrent();
        }
    }

    private void Reset()
    {
        mask = 128;
        current = 0;
    }

    private void WriteCurrent()
    {
        buffer[GetPosition()] = (byte)current;
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int position)
    {
        FlushByte();
        Reset();
        this.position = position;
    }

    private bool IsLastBit()
    {
        return mask == 1;
    }
}
