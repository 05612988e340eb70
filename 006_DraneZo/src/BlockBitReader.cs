/*
 * Pulls variable-width codes from a stream of sub-blocks, where each sub-block is a one-byte
 * length followed by that many data bytes. ReadCode feeds block bytes into a bit accumulator, low
 * bits first, and calls ReadBlock when the current block runs dry. ReadBlock seeks to the saved
 * position under the source's lock, so readers that share one stream do not disturb each other.
 */
using System;

internal class BlockBitReader : BitReaderBase
{
    private int prefixLength;
    private ProfileReference stream;
    private byte[] buffer;
    private int bitBuffer;
    private int bitCount;
    private int readPosition;
    private int blockEnd;
    private long streamPosition;

    public BlockBitReader(ProfileReference source, int bufferSize) : this(source, bufferSize, ActionFlags.None, 1)
    {
    }
    protected BlockBitReader(ProfileReference source, int bufferSize, ActionFlags flags, int prefix) : base(bufferSize, flags)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-881598040));
        }
        lock (source.SyncRoot())
        {
            stream = source;
            streamPosition = stream.GetPosition();
        }
        prefixLength = prefix;
        // A length byte can hold at most 255, so this fits the largest block after the prefix.
        buffer = new byte[255 + prefixLength];
        blockEnd = prefixLength;
        readPosition = prefixLength;
    }
    protected byte[] GetBuffer()
    {
        return this.buffer;
    }
    protected void SetBuffer(byte[] value)
    {
        this.buffer = value;
    }
    protected ProfileReference GetStream()
    {
        return this.stream;
    }
    /// <summary>
    /// Example with a 9-bit code and no pending bits: two bytes are loaded (16 bits), the low 9
    /// bits are masked off as the code, and 7 bits stay for the next call.
    /// </summary>
    protected override ReadResult ReadCode()
    {
        ReadResult result = default(ReadResult);
        result.Success = true;
        int code = GetEndCode();
        while (bitCount < GetCodeSize())
        {
            if (readPosition < blockEnd)
            {
                bitBuffer = ((int)buffer[readPosition++] << bitCount) | bitBuffer;
                bitCount += 8;
                continue;
            }
            ReadResult block = ReadBlock();
            if (!block.Success)
            {
                return block;
            }
            blockEnd = block.Value;
            // A zero-length block ends the data: the loop stops without extracting, so the end
            // code is returned.
            if (blockEnd <= 0)
            {
                break;
            }
            blockEnd += prefixLength;
            readPosition = prefixLength;
        }
        if (blockEnd > 0)
        {
            code = bitBuffer & GetCodeMask();
            bitBuffer >>= GetCodeSize();
            bitCount -= GetCodeSize();
        }
        result.Value = code;
        return result;
    }
    protected virtual ReadResult ReadBlock()
    {
        ReadResult result = default(ReadResult);
        result.Success = false;
        lock (stream.SyncRoot())
        {
            try
            {
                stream.SetPosition(streamPosition);
                int read = stream.Read(buffer, 0, 1);
                if (read != 1)
                {
                    result.Error = StringTable.GetString(-881598043);
                    return result;
                }
                int length = buffer[0];
                // A short read counts as failure; partial reads are not retried.
                if ((stream.Read(buffer, 1, length)) == length)
                {
                    result.Success = true;
                    result.Value = length;
                    return result;
                }
                result.Error = StringTable.GetString(-881598043);
                return result;
            }
            finally
            {
                // Runs on every exit, so the next block read continues after the bytes already
                // consumed.
                streamPosition = stream.GetPosition();
            }
        }
    }
}
