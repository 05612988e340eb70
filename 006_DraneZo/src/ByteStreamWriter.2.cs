/*
 * Writes strings, chars and byte arrays to a wrapped Stream, narrowing each char to one byte, and
 * remembers the last byte written so ReadByte can return it. The async methods complete
 * synchronously, except the byte-array ones, which return the stream's own WriteAsync task. Flush
 * and Dispose both flush, and when the flag given to the two-argument constructor is true, Flush
 * also closes the stream. Seek clears the remembered byte, and on a non-seekable stream it only
 * accepts the current position. Reset moves net allocated memory into performance counters.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class ByteStreamWriter : IStreamWriter2, IDisposable, IStreamAccess, IStateActions
{
    /// <summary>
    /// Every write goes straight to this stream, with no buffering in this class.
    /// </summary>
    private readonly Stream outputStream;
    /// <summary>
    /// Returned by ReadByte. Flush and Seek set it back to 0.
    /// </summary>
    private byte lastByte;
    private ISelectionState historySource;
    /// <summary>
    /// When true, Flush also closes the stream. CanSeek returns this flag, not the stream's
    /// CanSeek.
    /// </summary>
    private bool steadyStreamEnabled;
    private IMemoryUsage memoryUsage;

    public ByteStreamWriter(Stream outputStream, bool steadyStreamEnabled) : this(outputStream)
    {
        this.steadyStreamEnabled = steadyStreamEnabled;
    }

    /// <summary>
    /// Creates a new <see cref="ByteStreamWriter"/>.
    /// </summary>
    public ByteStreamWriter(Stream outputStream)
    {
        this.outputStream = outputStream;

        if (outputStream.Equals(this))
        {
            memoryUsage = outputStream as IMemoryUsage;
        }

        SetHandle(PdfObjectFactory.CreateSelectionState());
    }

    public void Write(string data)
    {
        // Each char is cast to byte, keeping only its low 8 bits, so U+00E9 stays 0xE9 but U+0141
        // becomes 0x41. The last char is written separately so it can be recorded. An empty string
        // writes nothing and leaves lastByte unchanged.
        int dataLength = data.Length - 1;

        for (int i = 0; i < dataLength; i++)
        {
            outputStream.WriteByte((byte)data[i]);
        }

        if (data.Length > 0)
        {
            var finalByte = (byte)data[dataLength];
            lastByte = finalByte;
            outputStream.WriteByte(finalByte);
        }
    }

    public Task WriteAsync(string data)
    {
        int dataLength = data.Length - 1;

        for (int i = 0; i < dataLength; i++)
        {
            outputStream.WriteByte((byte)data[i]);
        }

        if (data.Length > 0)
        {
            var finalByte = (byte)data[dataLength];
            lastByte = finalByte;
            outputStream.WriteByte(finalByte);
        }

        return Task.CompletedTask;
    }

    public void WriteByte(byte data)
    {
        lastByte = data;
        outputStream.WriteByte(data);
    }

    public Task WriteByteAsync(byte data)
    {
        lastByte = data;
        outputStream.WriteByte(data);
        return Task.CompletedTask;
    }

    public void WriteBytes(byte[] data)
    {
        if (data != null)
        {
            var dataLength = data.Length;
            if (dataLength > 0)
            {
                // A null or empty array writes nothing and keeps the previous lastByte.
                lastByte = data[dataLength - 1];
                outputStream.Write(data, 0, dataLength);
            }
        }
    }

    public Task WriteBytesAsync(byte[] data)
    {
        if (data != null)
        {
            var dataLength = data.Length;
            if (dataLength > 0)
            {
                lastByte = data[dataLength - 1];
                // The returned task is the stream's, so the write may still be pending when this
                // method returns.
                return outputStream.WriteAsync(data, 0, dataLength, CancellationToken.None);
            }
        }

        return Task.CompletedTask;
    }

    public void WriteBytesRange(byte[] data, int offset, int count)
    {
        // Requires count of at least 1, since the recorded byte is the last one in the range.
        lastByte = data[offset + count - 1];
        outputStream.Write(data, offset, count);
    }

    public Task WriteBytesRangeAsync(byte[] data, int offset, int count)
    {
        lastByte = data[offset + count - 1];
        return outputStream.WriteAsync(data, offset, count, CancellationToken.None);
    }

    public void WriteChar(char data)
    {
        WriteByte((byte)data);
    }

    public Task WriteCharAsync(char data)
    {
        return WriteByteAsync((byte)data);
    }

    public void WriteChars(char[] data)
    {
        if (data != null && data.Length != 0)
        {
            // Narrowed the same way as Write, then sent in a single WriteBytes call.
            var result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (byte)data[i];
            }

            WriteBytes(result);
        }
    }

    public Task WriteCharsAsync(char[] data)
    {
        if (data != null && data.Length != 0)
        {
            var result = new byte[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (byte)data[i];
            }

            return WriteBytesAsync(result);
        }

        return Task.CompletedTask;
    }

    public void Flush()
    {
        // Any exception from flushing or closing is swallowed, so Flush and Dispose do not throw.
        try
        {
            lastByte = 0;
            if (outputStream != null)
            {
                if (outputStream.CanWrite)
                {
                    outputStream.Flush();
                    // CanSeek reports the constructor flag, so the stream is closed only in that
                    // mode.
                    if (CanSeek())
                    {
                        outputStream.Close();
                    }
                }
            }
        }
        catch
        {
        }
    }

    public byte ReadByte()
    {
        return lastByte;
    }

    public void Seek(long value, SeekOrigin origin)
    {
        lastByte = 0;

        if (outputStream.CanSeek)
        {
            outputStream.Seek(value, origin);
            return;
        }


        // A non-seekable stream is not moved. The call succeeds only if the computed target equals
        // the current Position, as with Seek(0, Current), and otherwise throws ArgumentException.
        long position = outputStream.Position;

        switch (origin)
        {
            case SeekOrigin.Current:
                position += value;
                break;
            case SeekOrigin.Begin:
                position = value;
                break;
            case SeekOrigin.End:
                // End counts backwards, so a value of 10 on a 100-byte stream targets position 90.
                position = outputStream.Length - value;
                break;
        }

        if (position != outputStream.Position)
        {
            throw new ArgumentException(StringTable2.GetString(937324438));
        }
    }

    public long GetLength()
    {
        return outputStream.Length;
    }

    public double GetDuration()
    {
        return 1.7;
    }

    public ISelectionState GetHandle()
    {
        return historySource;
    }

    private void SetHandle(ISelectionState value)
    {
        historySource = value;
    }

    public IBinaryPayload GetBuffer()
    {
        return null;
    }

    // check for end of data
    public bool CanRead()
    {
        // True at end of data, when Position equals Length.
        return outputStream.Position == outputStream.Length;
    }

    public long GetPosition()
    {
        return outputStream.Position;
    }

    public bool CanSeek()
    {
        return steadyStreamEnabled;
    }

    public void Dispose()
    {
        Flush();
    }

    public void Begin()
    {
    }

    public void Commit()
    {
    }

    public void Rollback()
    {
    }

    public void Reset()
    {
        // Net allocation in megabytes: 3,145,728 allocated minus 1,048,576 released gives 2.
        decimal megabytes = (decimal)(memoryUsage.GetAllocated() - memoryUsage.GetReleased()) / new decimal(1048576);
        if (megabytes > decimal.Zero)
        {
            PerformanceCounters.Instance().AddMegabytes(megabytes);
            int bytes = SafeConvert.ToInt32(memoryUsage.GetAllocated() - memoryUsage.GetReleased());
            if (bytes > 0)
            {
                PerformanceCounters.Instance().AddBytes(bytes);
            }
            // Counters are cleared only after something was recorded, so a zero or negative net
            // carries over to the next Reset.
            memoryUsage.ResetCounters();
        }
    }
}
