/*
 * Wraps another stream and feeds every byte read or written through a Crc32Stream, which supplies
 * both the running byte count and the CRC. Reads can be capped at a byte limit. Seeking and length
 * changes are refused. The inner stream is closed along with the wrapper unless leaveOpen is set.
 */
using System;
using System.IO;
using System.IO.Compression;
using Microsoft.Win32.SafeHandles;
using System.Xml.Serialization;
using System.Web;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.Concurrent;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

#region ResourceStream
internal sealed class ResourceStream : Stream, IDisposable
{
    private Stream baseStream;
    private Crc32Stream crc;
    private bool leaveOpen;
    /// <summary>
    /// A value of -99 means there is no read limit; any other value caps reads and is what Length
    /// reports.
    /// </summary>
    private long limit = -99L;

    private ResourceStream(bool leaveOpen, long limit, Stream stream)
    {
        baseStream = stream;
        crc = new Crc32Stream();
        this.limit = limit;
        this.leaveOpen = leaveOpen;
    }

    /// <summary>
    /// The count includes bytes written as well as bytes read.
    /// </summary>
    public long GetBytesRead()
    {
        return crc.GetByteCount();
    }

    /// <summary>
    /// Returns the running CRC value kept by crc.
    /// </summary>
    public int GetBufferedCount()
    {
        return crc.GetCrcValue();
    }

    public bool IsLeaveOpen()
    {
        return leaveOpen;
    }

    public void SetLeaveOpen(bool value)
    {
        leaveOpen = value;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        // For example, with limit 100, 90 bytes counted and count 32, toRead becomes 10, and once
        // 100 is reached the method returns 0. Writes add to the same count, so they also use up
        // the read budget.
        int toRead = count;
        if (limit != -99L)
        {
            if (crc.GetByteCount() >= limit)
            {
                return 0;
            }
            long remaining = limit - crc.GetByteCount();
            if (remaining < count)
            {
                toRead = (int)remaining;
            }
        }
        int read = baseStream.Read(buffer, offset, toRead);
        if (read > 0)
        {
            // Only the bytes actually delivered are fed into the CRC and count, so short reads are
            // tracked exactly.
            crc.UpdateCrcBuffer(buffer, offset, read);
        }
        return read;
    }

    /// <summary>
    /// Uses the same limit logic as Read, and the CRC is updated only after the awaited read
    /// completes.
    /// </summary>
    public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        int toRead = count;
        if (limit != -99L)
        {
            if (crc.GetByteCount() >= limit)
            {
                return 0;
            }
            long remaining = limit - crc.GetByteCount();
            if (remaining < count)
            {
                toRead = (int)remaining;
            }
        }
        int read = await baseStream.ReadAsync(buffer, offset, toRead, cancellationToken).ConfigureAwait(false);
        if (read > 0)
        {
            crc.UpdateCrcBuffer(buffer, offset, read);
        }
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // The CRC and count are updated before the inner write, so they still include the bytes if
        // that write throws.
        if (count > 0)
        {
            crc.UpdateCrcBuffer(buffer, offset, count);
        }
        baseStream.Write(buffer, offset, count);
    }

    public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        if (count > 0)
        {
            crc.UpdateCrcBuffer(buffer, offset, count);
        }
        return baseStream.WriteAsync(buffer, offset, count, cancellationToken);
    }

    public override bool CanRead
    {
        get { return baseStream.CanRead; }
    }

    public override bool CanSeek
    {
        get { return baseStream.CanSeek; }
    }

    public override bool CanWrite
    {
        get { return baseStream.CanWrite; }
    }

    public override void Flush()
    {
        baseStream.Flush();
    }

    /// <summary>
    /// When a limit is set it is reported even if the inner stream is shorter.
    /// </summary>
    public override long Length
    {
        get
        {
            if (limit != -99L)
            {
                return limit;
            }
            return baseStream.Length;
        }
    }

    /// <summary>
    /// Position is the number of bytes passed through so far, not the inner stream's position.
    /// </summary>
    public override long Position
    {
        get { return crc.GetByteCount(); }
        set { throw new NotSupportedException(); }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// This hides Stream.Dispose rather than overriding it, so it runs only when the call is made
    /// through a ResourceStream reference.
    /// </summary>
    public new void Dispose()
    {
        Close();
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The base Close runs first, then the inner stream is closed unless leaveOpen is set.
    /// </summary>
    public override void Close()
    {
        base.Close();
        if (!leaveOpen)
        {
            baseStream.Close();
        }
    }
}
#endregion
