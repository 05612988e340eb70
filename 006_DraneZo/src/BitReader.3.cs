/*
 * Reads fixed-width codes from a ChunkSource most significant bit first, using the code size and
 * mask the CodeReaderBase base supplies. ReadBits moves bytes from the current chunk into
 * bitBuffer and fetches the next chunk when the current one runs out.
 */
using System;

internal sealed class BitReader : CodeReaderBase
{
    private ChunkSource source;
    private byte[] buffer;
    private int bufferLength;
    private int bitBuffer;
    private int bitCount;
    private int bufferPosition;

    public BitReader(ChunkSource source, int initialCodeSize) : base(initialCodeSize, ActionFlags.HighBitFirst)
    {
        bitCount = 8;
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-881591065));
        }
        this.source = source;
    }

    protected override int AdjustSymbol(int symbol)
    {
        return symbol - 1;
    }

    protected override BitReadResult ReadBits()
    {
        // bitCount is how many bits of the newest byte in bitBuffer are already used, so the
        // starting value 8 means nothing is pending. For code size 9 from the start, 8 becomes 17,
        // two bytes are loaded, 1 is left, and shifting right by 7 keeps the top 9 of those 16
        // bits. If a chunk fetch fails, the loop ends with Success false and that chunk's Error.
        bitCount += GetCodeSize();
        BitReadResult result = default(BitReadResult);
        result.Success = true;
        while (bitCount > 8)
        {
            if (bufferPosition < bufferLength)
            {
                bitBuffer = bitBuffer << 8 | buffer[bufferPosition++];
                bitCount -= 8;
            }
            else
            {
                Chunk chunk = source.NextChunk();
                if (chunk.Status != ChunkStatus.Success)
                {
                    result.Success = false;
                    result.Error = chunk.Error;
                    break;
                }
                buffer = chunk.Data;
                bufferLength = chunk.Length;
                bufferPosition = 0;
            }
        }
        result.Value = bitBuffer >> 8 - bitCount & GetCodeMask();
        return result;
    }
}
