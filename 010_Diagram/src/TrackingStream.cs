/*
 * Wraps a stream and counts the bytes read and written through it. Every other operation passes
 * straight to the wrapped stream. The start position is captured once at construction, and
 * GetAbsolutePosition adds the written count to it. DiscardWritten lowers the written count and,
 * when the wrapped stream is itself a TrackingStream, lowers its count by the same amount, so
 * nested counters move together.
 */
using System;
using System.IO;

internal sealed class TrackingStream : Stream
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] 
    private Stream baseStream;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] 
    private long bytesWritten;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] 
    private long bytesRead;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] 
    private long startPosition;
    public TrackingStream(Stream stream)
    {
        baseStream = stream;
        // A stream whose Position getter throws, such as a non-seekable one, gets a start position
        // of 0.
        try
        {
            startPosition = baseStream.Position;
        }
        catch (Exception)
        {
            startPosition = 0L;
        }
    }
    
    public Stream GetBaseStream()
    {
        return baseStream;
    }
    
    public long GetBytesWritten()
    {
        return bytesWritten;
    }
    
    public long GetBytesRead()
    {
        return bytesRead;
    }
    
    public void DiscardWritten(long l)
    {
        // Discarding more than has been written throws InvalidOperationException. Otherwise the
        // same amount is discarded down the chain of nested TrackingStreams.
        bytesWritten -= l;
        if (bytesWritten < 0L)
        {
            throw new InvalidOperationException();
        }
        else if (baseStream is TrackingStream)
        {
            (((TrackingStream)baseStream)).DiscardWritten(l);
        }                
    }
    
    public override int Read(byte[] b, int n, int n1)
    {
        int num;
        num = baseStream.Read(b, n, n1);
        // Counts the bytes actually returned, which can be fewer than requested.
        bytesRead += num;
        return num;
    }
    
    public override void Write(byte[] b, int n, int n1)
    {
        // Zero-length writes are not forwarded to the wrapped stream.
        if (n1 == 0)
        {
            return;
        }
        else
        {
            baseStream.Write(b, n, n1);
            bytesWritten += n1;
        }
    }
    
    public override bool CanRead
    {
        get
        {
            return baseStream.CanRead;
        }
    }
    
    public override bool CanSeek
    {
        get
        {
            return baseStream.CanSeek;
        }
    }
    
    public override bool CanWrite
    {
        get
        {
            return baseStream.CanWrite;
        }
    }
    
    public override void Flush()
    {
        baseStream.Flush();
    }
    
    public override long Length
    {
        get
        {
            return baseStream.Length;
        }
    }
    
    /// <summary>
    /// For example, a stream created at position 100 that has written 40 bytes returns 140. Reads,
    /// seeks and Position changes do not affect this value.
    /// </summary>
    public long GetAbsolutePosition()
    {
        return startPosition + bytesWritten;
    }
    
    public override long Position
    {
        get
        {
            return baseStream.Position;
        }
        
        set
        {
            baseStream.Seek(value, System.IO.SeekOrigin.Begin);
        }
    }

    public override long Seek(long l, SeekOrigin origin)
    {
        return baseStream.Seek(l, origin);
    }

    public override void SetLength(long l)
    {
        baseStream.SetLength(l);
    }
}
