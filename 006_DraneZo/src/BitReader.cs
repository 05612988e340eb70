/*
 * Reads fixed-width codes from a shared byte source laid out as blocks, each a length byte
 * followed by that many data bytes. ReadNext packs buffered bytes into a bit accumulator, low bits
 * first, and calls FillBuffer when the buffer runs dry. FillBuffer seeks to this reader's
 * remembered position under the source's lock, loads one block and records where it stopped, so
 * other readers of the same source do not move this reader's place. A zero-length block ends the
 * data, and ReadNext then returns the default code.
 */
using System;

internal partial class BitReader : BufferedReaderBase
{
    protected BitReader(ByteSource source, int codeSize, BitOrder bitOrder, int dataOffset) : base(codeSize, bitOrder)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.Get(243910095));
        }

        // Takes the position under the same lock FillBuffer uses, so it is read consistently with
        // other users of the source.
        lock (source.GetSyncRoot())
        {
            this.source = source;
            position = this.source.GetPosition();
        }

        this.dataOffset = dataOffset;
        // A block holds at most 255 data bytes, because its length is a single byte; dataOffset
        // adds room in front of the data.
        buffer = new byte[255 + this.dataOffset];
        end = this.dataOffset;
        index = this.dataOffset;
    }

    protected byte[] GetBuffer()
    {
        return buffer;
    }

    protected void SetBuffer(byte[] value)
    {
        buffer = value;
    }

    protected ByteSource GetSource()
    {
        return source;
    }

    protected override ReadResult ReadNext()
    {
        ReadResult result = default(ReadResult);
        result.Success = true;
        int value = GetDefaultCode();
        while (bitCount < GetCodeSize())
        {
            if (index < end)
            {
                // Places the new byte above the bits already held: with 3 bits pending, byte 0xAB
                // fills bits 3 to 10.
                bitBuffer = buffer[index++] << bitCount | bitBuffer;
                bitCount += 8;
                continue;
            }

            ReadResult fill = FillBuffer();
            if (!fill.Success)
            {
                return fill;
            }

            end = fill.Value;
            // A zero-length block stops filling; end stays at 0, so the code below is skipped and
            // the default code is returned.
            if (end <= 0)
            {
                break;
            }

            end += dataOffset;
            index = dataOffset;
        }

        if (end > 0)
        {
            value = bitBuffer & GetCodeMask();
            bitBuffer >>= GetCodeSize();
            bitCount -= GetCodeSize();
        }

        result.Value = value;
        return result;
    }

    protected virtual ReadResult FillBuffer()
    {
        ReadResult result = default(ReadResult);
        result.Success = false;
        lock (source.GetSyncRoot())
        {
            try
            {
                source.Seek(position);
                if (source.Read(buffer, 0, 1) != 1)
                {
                    result.Error = StringTable.Get(243910106);
                }
                else
                {
                    int length = buffer[0];
                    if (source.Read(buffer, 1, length) == length)
                    {
                        result.Success = true;
                        result.Value = length;
                    }
                    else
                    {
                        result.Error = StringTable.Get(243910106);
                    }
                }
            }
            finally
            {
                // Runs even when a read fails, so the next fill resumes from where the source
                // actually stopped.
                position = source.GetPosition();
            }
        }

        return result;
    }
}
