/*
 * Wraps an inner stream split into numbered segments and allows either reading or writing,
 * depending on mode. Calls that do not fit the mode set faulted and throw
 * InvalidOperationException. Read carries on into the next segment when the inner stream runs out.
 * Write keeps data within maxSegmentSize by calling bpd(1u) when a write would pass that limit.
 * Length, Position and Seek pass straight to the current inner stream.
 */
using System;
using System.IO;

internal sealed partial class ModeGuardedStream : Stream
{
    private StreamAccessMode mode;

    private bool faulted;

    private string baseName;

    private string baseDirectory;

    private string currentName;

    private string currentTempName;

    private uint currentSegment;

    private uint segmentCount;

    private int maxSegmentSize;

    private Stream innerStream;

    private bool closed;

    private ModeGuardedStream()
    {
        faulted = false;
    }

    public override string ToString()
    {
        return string.Format(StringTable.GetTagName(-510166845), StringTable.GetTagName(-510166879), bpa(), mode, Position);
    }

    /// <summary>
    /// A short read is accepted only at the end of the inner stream, and reading then moves on
    /// through bow(boz() + 1u). For example, count 100 with 60 bytes left reads 60, moves on, reads
    /// the other 40 and returns 100. At the last segment the partial count is returned.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (mode != StreamAccessMode.ReadOnly)
        {
            faulted = true;
            throw new InvalidOperationException(StringTable.GetTagName(-510166856));
        }

        int num = innerStream.Read(buffer, offset, count);
        int num2 = num;
        while (num2 != count)
        {
            // A short read while data remains in the inner stream throws DateConversionException
            // instead of continuing.
            if (innerStream.Position != innerStream.Length)
            {
                faulted = true;
                throw new DateConversionException(string.Format(StringTable.GetTagName(-510166881), bpa()));
            }

            if (boz() + 1u == segmentCount)
            {
                return num;
            }

            bow(boz() + 1u);
            bow();
            offset += num2;
            count -= num2;
            num2 = innerStream.Read(buffer, offset, count);
            num += num2;
        }

        return num;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (mode != StreamAccessMode.Write)
        {
            faulted = true;
            throw new InvalidOperationException(StringTable.GetTagName(-510166918));
        }

        // When box() is true the data is never split: bpd(1u) is called first and the whole count
        // is written after it.
        if (box())
        {
            if (innerStream.Position + count > maxSegmentSize)
            {
                bpd(1u);
            }
        }
        else
        {
            // Otherwise the data is split at the limit. With limit 1000, position 900 and count
            // 250, it writes 100, calls bpd(1u), then checks the remaining 150 against the new
            // position.
            while (innerStream.Position + count > maxSegmentSize)
            {
                int num = maxSegmentSize - (int)innerStream.Position;
                innerStream.Write(buffer, offset, num);
                bpd(1u);
                count -= num;
                offset += num;
            }
        }

        innerStream.Write(buffer, offset, count);
    }

    /// <summary>
    /// False outside ReadOnly mode or when there is no inner stream, whatever the inner stream
    /// itself supports.
    /// </summary>
    public override bool CanRead
    {
        get
        {
            if (mode == StreamAccessMode.ReadOnly && innerStream != null)
            {
                return innerStream.CanRead;
            }

            return false;
        }
    }

    public override bool CanSeek
    {
        get
        {
            if (innerStream != null)
            {
                return innerStream.CanSeek;
            }

            return false;
        }
    }

    public override bool CanWrite
    {
        get
        {
            if (mode == StreamAccessMode.Write && innerStream != null)
            {
                return innerStream.CanWrite;
            }

            return false;
        }
    }

    public override void Flush()
    {
        innerStream.Flush();
    }

    public override long Length
    {
        get
        {
            return innerStream.Length;
        }
    }

    public override long Position
    {
        get
        {
            return innerStream.Position;
        }

        set
        {
            innerStream.Position = value;
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return innerStream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        if (mode != StreamAccessMode.Write)
        {
            faulted = true;
            throw new InvalidOperationException();
        }

        innerStream.SetLength(value);
    }

    private enum StreamAccessMode
    {
        None,
        ReadOnly,
        Write
    }
}
