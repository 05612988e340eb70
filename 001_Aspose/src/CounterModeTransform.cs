/*
 * Fills byte ranges block by block from a wrapped byte stream. For each block it writes the
 * SetInput bytes followed by a 4-byte counter starting at 0, then reads one block back. SetInput
 * must run before Transform.
 */
using System;

internal sealed class CounterModeTransform : StreamBase
{
    private readonly IByteStream stream;
    private readonly int blockSize;
    private byte[] counterBlock;

    public CounterModeTransform(IByteStream stream)
    {
        this.stream = stream;
        blockSize = stream.Position();
    }

    public void SetInput(ByteSequenceBase input)
    {
        ByteBuffer8 buffer = input as ByteBuffer8;
        if (!(input is ByteBuffer8))
        {
            throw new ArgumentException(StringTable.xjd(-301795497), StringTable.xjd(-301796198));
        }

        int length = buffer.GetLength();
        // Holds the input bytes, then 4 counter bytes, then a spare block for the final partial
        // read, so 12 input bytes and a block size of 16 make 32 bytes.
        counterBlock = new byte[length + 4 + blockSize];
        buffer.CopyRangeTo(counterBlock, 0, length);
    }

    public IByteStream Source()
    {
        return stream;
    }

    public int Transform(byte[] data, int offset, int count)
    {
        ArgumentChecks.bmuy(data, offset, count, StringTable.xjd(-301823028));
        int prefixLength = counterBlock.Length - blockSize;
        int counterOffset = prefixLength - 4;
        uint counter = 0u;
        stream.Flush();
        int end = offset + count;
        // With blockSize 16 and count 40, blocks at 0 and 16 use counters 0 and 1, and the last 8
        // bytes come from counter 2 via the spare area.
        int lastFullBlock = end - blockSize;
        while (offset <= lastFullBlock)
        {
            ByteConverter2.bujl(counter++, counterBlock, counterOffset);
            stream.WriteBytes(counterBlock, 0, prefixLength);
            stream.ReadBytes(data, offset);
            offset += blockSize;
        }

        if (offset < end)
        {
            ByteConverter2.bujl(counter, counterBlock, counterOffset);
            stream.WriteBytes(counterBlock, 0, prefixLength);
            stream.ReadBytes(counterBlock, prefixLength);
            Array.Copy(counterBlock, prefixLength, data, offset, end - offset);
        }

        return count;
    }
}
