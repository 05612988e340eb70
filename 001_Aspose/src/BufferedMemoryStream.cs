using System;
using System.IO;

/// <summary>
/// Holds only bytes written since the last Flush, which hands them to the target and empties the
/// buffer. Length, Read, Seek and ToArray see just those bytes. Position also counts every byte
/// already flushed.
/// </summary>
internal sealed class BufferedMemoryStream : Stream
{
    /// <summary>
    /// Number of bytes already flushed to the target stream.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private long flushedLength;

    /// <summary>
    /// Stream that receives the buffered data on flush.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Stream target;

    /// <summary>
    /// Buffer holding current data.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte[] buffer;

    /// <summary>
    /// Origin of buffer.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int origin;

    /// <summary>
    /// Allocated size of the buffer.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int capacity;

    /// <summary>
    /// Read/write head.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int position;

    /// <summary>
    /// Number of bytes in buffer.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int length;

    /// <summary>
    /// Is it OK to expand this buffer?
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool expandable;

    /// <summary>
    /// Can user write to this buffer?
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool writable;

    /// <summary>
    /// Can user access the buffer?
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool exposable;

    /// <summary>
    /// Has it been closed?
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool closed;
    /// <summary>
    /// Builds a buffered stream that flushes to the given stream.
    /// </summary>
    /// <param name="target">Stream that receives the data on flush.</param>
    public BufferedMemoryStream(Stream target)
        : this(target, 0)
    {
    }

    /// <summary>
    /// Builds a buffered stream that flushes to the given stream.
    /// </summary>
    /// <param name="target">Stream that receives the data on flush.</param>
    /// <param name="initialCapacity">Initial size of the buffer.</param>
    [BoolFlag(true)]
    public BufferedMemoryStream(Stream target, int initialCapacity)
    {
        int size = initialCapacity;
        // Zero is allowed; the first write then grows the buffer to at least 256 bytes.
        if (size < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301174469), StringTable.xjd(-301174480));
        }
        this.target = target;
        this.buffer = new byte[size];
        this.origin = 0;
        this.capacity = size;
        this.position = 0;
        this.length = 0;
        this.expandable = true;
        this.writable = true;
        this.exposable = true;
        this.closed = false;
    }

    /// <summary>
    /// Close the stream. No other operations would be allowed.
    /// </summary>
    public override void Close()
    {
        // Only marks the stream closed. Nothing is flushed, the target stays open, and unflushed
        // bytes are not written anywhere.
        this.closed = true;
    }

    /// <summary>
    /// Writes the buffered data to the target stream and empties the buffer.
    /// </summary>
    public override void Flush()
    {
        // WriteTo runs first, so if it throws (closed stream, null target, target failure) the
        // buffer and flushed total stay unchanged. Reset keeps the array for reuse.
        this.WriteTo(this.target);
        this.Reset();

    }

    /// <summary>
    /// Gets a reference to the underlying buffer of this stream.
    /// </summary>
    [BoolFlag(true)]
    public byte[] GetBuffer()
    {
        // The array can be longer than Length, and only bytes before the current length hold data.
        // A later growth replaces the array, so this reference then no longer sees new writes.
        if (!this.exposable)
        {
            throw new IOException(StringTable.xjd(-301174499));
        }
        return this.buffer;
    }

    /// <summary>
    /// Check if we've been closed - throw an exception if so.
    /// </summary>
    [BoolFlag(true)]
    private void EnsureOpen()
    {
        if (this.closed)
        {
            throw new IOException(StringTable.xjd(-301174408));
        }
    }

    /// <summary>
    /// Check if we're open and writable - throw an exception if not.
    /// </summary>
    [BoolFlag(true)]
    private void EnsureWritable()
    {
        if (this.closed)
        {
            throw new IOException(StringTable.xjd(-301174408));
        }
        if (!this.writable)
        {
            throw new IOException(StringTable.xjd(-301174430));
        }
    }

    /// <summary>
    /// Expands the stream's buffer if this isn't fixed size. Otherwise, throw an exception.
    /// </summary>
    /// <param name="requested">Size to change the buffer to.</param>
    [BoolFlag(true)]
    private void EnsureCapacity(int requested)
    {
        // Grows to at least 256 bytes and at least double the current size, e.g. capacity 300 with
        // a request for 301 gives 600, so small writes don't reallocate each time.
        int newSize = requested;
        if (!this.expandable)
        {
            throw new IOException(StringTable.xjd(-301174453));
        }
        newSize -= this.origin;
        if (newSize < 256)
        {
            newSize = 256;
        }
        if(newSize < (this.capacity - this.origin) * 2)
        {
            newSize = (this.capacity - this.origin) * 2;
        }
        // The new array starts zeroed, which is why the write paths skip clearing gaps when they
        // grow.
        byte[] newBuffer = new byte[newSize];
        if(this.length > this.origin)
        {
            Array.Copy(this.buffer, this.origin, newBuffer, 0, this.length - this.origin);
        }
        this.buffer = newBuffer;
        this.capacity = newSize;
        // Offsets are rebased because the data now starts at index zero.
        this.position -= this.origin;
        this.length -= this.origin;
        this.origin = 0;
    }

    /// <summary>
    /// Reads up to count bytes from the stream and advances the position by the number of bytes read.
    /// </summary>
    /// <param name="destination">The buffer that holds the contents of bytes that were read from the stream.</param>
    /// <param name="offset">The byte offset in destination at which to begin writing.</param>
    /// <param name="count">The maximum number of bytes read from the stream.</param>
    public override int Read(byte[] destination, int offset, int count)
    {
        this.EnsureOpen();
        // Position can lie past the end after a seek; then zero bytes are returned.
        int available = this.length - this.position;
        if (available > count)
        {
            available = count;
        }
        if(available <= 0)
        {
            return 0;
        }
        Array.Copy(this.buffer, this.position, destination, offset, available);
        this.position += available;
        return available;
    }       


    /// <summary>
    /// The ReadByte method reads one byte from the stream. The position within the stream is advanced by one, 
    /// or returns -1 if there is no more data in the stream.
    /// </summary>
    [BoolFlag(true)]
    public override int ReadByte()
    {
        if (!this.closed)
        {
            return (this.position < this.length) ? this.buffer[this.position++] : -1;
        }
        throw new IOException(StringTable.xjd(-301174408));
    }

    /// <summary>
    /// Sets the current position of the stream to the given value.
    /// </summary>
    /// <param name="offset">Offset parameter.</param>
    /// <param name="seekOrigin">Origin of the offset.</param>
    [BoolFlag(true)]
    public override long Seek(long offset, SeekOrigin seekOrigin)
    {
        this.EnsureOpen();
        if (offset > 2147483647L)
        {
            throw new IOException(StringTable.xjd(-301173060));
        }
        // Offsets count from the start of the current buffer, excluding flushed bytes, and the
        // return value is buffer-relative too. Seeking past the end is allowed, and the next write
        // zero-fills the gap.
        if(seekOrigin == SeekOrigin.Begin)
        {
            if(offset < 0L)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
            try
            {
                this.position = this.origin + (int)offset;
            }
            catch(OverflowException)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
        }
        else if (seekOrigin == SeekOrigin.Current)
        {
            // A target before the buffer start is rejected.
            if(offset + this.position < this.origin)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
            try
            {
                this.position += (int)offset;
            }
            catch(OverflowException)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
        }
        else if (seekOrigin == SeekOrigin.End)
        {
            if(offset + this.length < this.origin)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
            try
            {
                this.position = this.length + (int)offset;
            }
            catch(OverflowException)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
        }
        else
        {
            throw new ArgumentException(StringTable.xjd(-301173089));
        }
        return this.position;
    }

    /// <summary>
    /// The SetLength method allows the programmer to resize the stream. 
    /// </summary>
    /// <param name="value">The new length of the stream buffer.</param>
    [BoolFlag(true)]
    public override void SetLength(long value)
    {
        if (this.closed || (!this.writable))
        {
            throw new IOException(StringTable.xjd(-301173120));
        }
        if (value < 0 || value > (int.MaxValue - this.origin))
        {
            throw new IOException(StringTable.xjd(-301173011));
        }
        int newLength = (int)(this.origin + value);
        if (newLength > this.capacity)
        {
            this.EnsureCapacity(newLength);
        }
        else if (newLength > this.length)
        {
            // After a shrink or Reset the array still holds old bytes, so growth within capacity
            // clears them before they become readable.
            Array.Clear(this.buffer, this.length, newLength - this.length);
        }
        this.length = newLength;
        // Clamped so position never ends past a shortened stream.
        if (this.position > newLength)
        {
            this.position = newLength;
        }
    }   

    /// <summary>
    /// Reads the whole stream into a byte array.
    /// </summary>
    public byte[] ToArray()
    {
        // Has no closed check, so it still works after Close. After a Flush it returns an empty
        // array.
        byte[] result = new byte[this.length - this.origin];
        if (this.length > this.origin)
        {
            Array.Copy(this.buffer, this.origin, result, 0, this.length - this.origin);
        }
        return result;
    }

    /// <summary>
    /// Writes a block of bytes to the stream using data read from buffer.
    /// </summary>
    /// <param name="source">Buffer containing data to write.</param>
    /// <param name="offset">Start of segment of source to write.</param>
    /// <param name="count">Length of the segment of source to write.</param>
    [BoolFlag(true)]
    public override void Write(byte[] source, int offset, int count)
    {
        this.EnsureWritable();
        int end = this.position + count;
        // Catches int overflow of position plus count, e.g. position 2,147,483,000 and count 1,000
        // wrap to a negative end.
        if (end < 0)
        {
            throw new IOException(StringTable.xjd(-301173034));
        }
        if(end > this.length)
        {
            if(end > this.capacity)
            {
                this.EnsureCapacity(end);
            }
            else if (this.position > this.length)
            {
                // After a seek past the end, the skipped range may hold bytes left from before a
                // Reset or shrink, so it is zeroed.
                Array.Clear(this.buffer, this.length, this.position - this.length);
            }
            this.length = end;
        }
        Array.Copy(source, offset, this.buffer, this.position, count);
        this.position = end;
    }      

    /// <summary>
    /// Writes a byte to the current position in the buffer and advances the position within the stream by one byte.
    /// </summary>
    /// <param name="value">The byte to write to the stream.</param>
    [BoolFlag(true)]
    public override void WriteByte(byte value)
    {
        this.EnsureWritable();
        // Keeps position + 1 from overflowing.
        if (this.position == int.MaxValue)
        {
            throw new IOException(StringTable.xjd(-301173034));
        }
        if(this.position >= this.length)
        {
            if(this.position >= this.capacity)
            {
                this.EnsureCapacity(this.position + 1);
            }
            else if (this.position > this.length)
            {
                Array.Clear(this.buffer, this.length, this.position - this.length);
            }
            this.length = this.position + 1;
        }
        this.buffer[this.position++] = value;
    }

    /// <summary>
    /// Writes the buffered data to the specified stream.
    /// </summary>
    /// <param name="destination">Destination Stream.</param>
    public void WriteTo(Stream destination)
    {
        
        this.EnsureOpen();
        if (destination == null)
        {
            throw new IOException(StringTable.xjd(-301356334));
        }
            // Writes only unflushed bytes and changes no state. Calling it directly and then Flush
            // sends the same bytes twice.
            destination.Write(this.buffer, this.origin, this.length - this.origin);
    }    

    /// <summary>
    /// Gets a value indicating whether the current stream supports reading.
    /// </summary>
    public override bool CanRead
    {
        get
        {
            return !this.closed;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports seeking. True unless closed.
    /// </summary>
    public override bool CanSeek
    {
        get
        {
            return !this.closed;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports writing.
    /// </summary>
    public override bool CanWrite
    {
        get
        {
            return (this.writable && !this.closed);
        }
    }

    /// <summary>
    /// Gets or sets the capacity.
    /// </summary>
    /// <value>The capacity.</value>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [BoolFlag(true)]
    public int Capacity
    {
        get
        {
            this.EnsureOpen();
            return this.capacity - this.origin;
        }
        set
        {
            this.EnsureOpen();
            if (value != this.capacity)
            {
                if (!this.expandable)
                {
                    throw new IOException(StringTable.xjd(-301174453));
                }
                else if (value < this.length)
                {
                    throw new IOException(StringTable.xjd(-301173191));
                }
                else if (value > 0)
                {
                    byte[] newBuffer = new byte[value];
                    if (this.buffer != null)
                    {
                        Array.Copy(this.buffer, this.origin, newBuffer, 0, this.length - this.origin);
                    }
                    this.buffer = newBuffer;
                    this.position -= this.origin;
                    this.length -= this.origin;
                    this.origin = 0;
                }
                else
                {
                    // Reached only for 0 on an empty stream, because a negative value is always
                    // below length. GetBuffer then returns null until a write reallocates.
                    this.buffer = null;
                    this.position = 0;
                    this.length = 0;
                    this.origin = 0;
                }
                this.capacity = value;
            }
        }
    }

    /// <summary>
    /// Empties the buffer and adds its length to the flushed total.
    /// </summary>
    public void Reset()
    {
        // Reads Length, so Reset on a closed stream throws. The array is kept, not cleared, so old
        // bytes stay until overwritten.
        this.flushedLength += this.Length;
        this.origin = 0;
        this.position = 0;
        this.length = 0;
    }

    /// <summary>
    /// Gets the length of the stream in bytes.
    /// </summary>
    public override long Length
    {
        get
        {
            this.EnsureOpen();
            return this.length - this.origin;
        }
    }

    /// <summary>
    /// Gets or sets the position in the stream.
    /// </summary>
    [BoolFlag(true)]
    public override long Position
    {
        get
        {
            this.EnsureOpen();
            // E.g. 1,000 bytes flushed and position 20 in the buffer gives 1,020.
            return this.flushedLength + this.position - this.origin;
        }
        set
        {
            this.EnsureOpen();
            // Counts flushed bytes like the getter, so a value read back is restored exactly. A
            // value inside the flushed bytes is rejected.
            value -= this.flushedLength;
            if (value < 0L || value > 2147483647L)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
            try
            {
                this.position = this.origin + (int)value;
            }
            catch (OverflowException)
            {
                throw new IOException(StringTable.xjd(-301173060));
            }
        }
    }		
}
