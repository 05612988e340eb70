/*
 * Reads codes most-significant bit first from a sequence of chunks, pulling a new chunk when the
 * current one is used up. pendingBits is 8 minus the number of unread bits left in bitBuffer, and
 * it starts at 8 when no bits are held.
 */
using System;

internal sealed partial class BitStreamReader : BufferedReaderBase
{
    public BitStreamReader(ChunkSource source, int codeSize) : base(codeSize, BitOrder.MostSignificantFirst)
    {
        pendingBits = 8;
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.Get(243908632));
        }

        this.source = source;
    }

    protected override int DecrementIndex(int index)
    {
        return index - 1;
    }

    protected override ReadResult ReadNext()
    {
        pendingBits += GetCodeSize();
        ReadResult result = default(ReadResult);
        result.Success = true;
        // With a code size of 9 and no bits held, pendingBits becomes 17; two bytes are read,
        // leaving it at 1, so the code is taken from the top 9 of 16 bits and 7 bits remain.
        while (pendingBits > 8)
        {
            if (position < length)
            {
                bitBuffer = bitBuffer << 8 | buffer[position++];
                pendingBits -= 8;
                continue;
            }

            DataChunk chunk = source.ReadChunk();
            if (chunk.Status != ChunkStatus.Success)
            {
                // On a failed chunk the loop stops; a value is still computed but Success is false
                // and the chunk's error is returned.
                result.Success = false;
                result.Error = chunk.Error;
                break;
            }

            buffer = chunk.Data;
            length = chunk.Length;
            position = 0;
        }

        result.Value = (bitBuffer >> (8 - pendingBits)) & GetCodeMask();
        return result;
    }
}
