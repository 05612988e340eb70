/*
 * Compresses written data on thread-pool workers while the caller keeps writing. Write copies
 * input into pool buffers and queues each full buffer to DeflateOne, tagging it with a sequence
 * number. A partly filled buffer stays current for the next write. Finished output is written out
 * by EmitPendingBuffers, which Write calls before filling each buffer, and by FlushCore. A failure
 * in a worker is stored in pendingException and rethrown on the next Write, Flush or Close. After
 * that, Flush and Close return without doing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class ParallelDeflateStream : Stream
{
    /// <summary>
    /// Bytes of input collected in a buffer before it is handed to a worker.
    /// </summary>
    private static readonly int DefaultBufferSize = 65536;
    private static readonly int BufferPairsPerCore = 4;

    private List<DeflateBuffer> pool;
    private bool leaveOpen;
    private bool emitting;
    private Stream outputStream;
    private int maxBufferPairs;
    private int bufferSize = DefaultBufferSize;
    private AutoResetEvent newlyCompressedBlob;
    private object outputLock = new object();
    private bool isClosed;
    private bool firstWriteDone;
    private int currentlyFilling;
    private int lastFilled;
    private int lastWritten;
    private int latestCompressed;
    private int runningCrc;
    private Crc32Calculator crc;
    private object latestLock = new object();
    private Queue<int> toWrite;
    private Queue<int> toFill;
    private long totalBytesProcessed;
    private ByteSource compressionLevel;
    private volatile Exception pendingException;
    private bool handlingException;
    private object exceptionLock = new object();
    private StreamFlags traceFlags = StreamFlags.Default;
    private CompressionSettings strategy;

    public ParallelDeflateStream(Stream stream) : this(stream, ByteSource.Default, CompressionSettings.Default, false)
    {
    }

    public ParallelDeflateStream(Stream stream, ByteSource level) : this(stream, level, CompressionSettings.Default, false)
    {
    }

    public ParallelDeflateStream(Stream stream, bool leaveOpen) : this(stream, ByteSource.Default, CompressionSettings.Default, leaveOpen)
    {
    }

    public ParallelDeflateStream(Stream stream, ByteSource level, bool leaveOpen) : this(stream, level, CompressionSettings.Default, leaveOpen)
    {
    }

    /// <summary>
    /// Every other constructor ends up here, defaulting to the Default level, the Default strategy
    /// and closing the output stream on Close. The buffer-pair limit starts at 16.
    /// </summary>
    public ParallelDeflateStream(Stream stream, ByteSource level, CompressionSettings strategy, bool leaveOpen)
    {
        this.outputStream = stream;
        this.compressionLevel = level;
        this.SetStrategy(strategy);
        this.leaveOpen = leaveOpen;
        this.SetMaxBufferPairs(16);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        bool mustWait = false;
        if (this.isClosed)
        {
            throw new InvalidOperationException();
        }
        // Rethrows a worker failure once and clears it. handlingException makes later Flush and
        // Close calls return quietly.
        if (this.pendingException != null)
        {
            this.handlingException = true;
            Exception pending = this.pendingException;
            this.pendingException = null;
            throw pending;
        }
        if (count == 0)
        {
            return;
        }
        // The pool is built lazily, so nothing is allocated when the stream is never written to.
        if (!this.firstWriteDone)
        {
            this.InitializePool();
            this.firstWriteDone = true;
        }
        do
        {
            this.EmitPendingBuffers(false, mustWait);
            mustWait = false;
            int index = -1;
            if (this.currentlyFilling >= 0)
            {
                index = this.currentlyFilling;
            }
            else
            {
                // No free buffer: mustWait is set and the loop repeats, because count is still
                // positive. The next EmitPendingBuffers call is then asked to wait for compressed
                // output.
                if (this.toFill.Count == 0)
                {
                    mustWait = true;
                    continue;
                }
                index = this.toFill.Dequeue();
                this.lastFilled++;
            }
            DeflateBuffer workItem = this.pool[index];
            // Checksum is used here as the fill count. For example, with 65536-byte buffers, a
            // 100000-byte write fills one buffer and queues it, then leaves 34464 bytes in the
            // next buffer as currentlyFilling.
            int available = workItem.InputBuffer.Length - workItem.Checksum;
            int chunk = (available > count) ? count : available;
            // The sequence number lets compressed blocks finished out of order be written in input
            // order.
            workItem.Position = this.lastFilled;
            Buffer.BlockCopy(buffer, offset, workItem.InputBuffer, workItem.Checksum, chunk);
            count -= chunk;
            offset += chunk;
            workItem.Checksum += chunk;
            if (workItem.Checksum == workItem.InputBuffer.Length)
            {
                if (!ThreadPool.QueueUserWorkItem(new WaitCallback(this.DeflateOne), workItem))
                {
                    throw new ProcessingException(ErrorCode.QueueFailed, StringTable2.fmp(1901445812));
                }
                // -1 means no buffer is partly filled, so the next chunk takes a buffer from
                // toFill.
                this.currentlyFilling = -1;
            }
            else
            {
                this.currentlyFilling = index;
            }
        }
        while (count > 0);
    }

    public override void Flush()
    {
        if (this.pendingException != null)
        {
            this.handlingException = true;
            Exception pending = this.pendingException;
            this.pendingException = null;
            throw pending;
        }
        if (this.handlingException)
        {
            return;
        }
        this.FlushCore(false);
    }

    public override void Close()
    {
        if (this.pendingException != null)
        {
            this.handlingException = true;
            Exception pending = this.pendingException;
            this.pendingException = null;
            throw pending;
        }
        if (this.handlingException)
        {
            return;
        }
        if (this.isClosed)
        {
            return;
        }
        // The final flush happens before the output stream is closed. isClosed makes repeated
        // Close calls do nothing, and makes any later Write throw.
        this.FlushCore(true);
        if (!this.leaveOpen)
        {
            this.outputStream.Close();
        }
        this.isClosed = true;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    public override bool CanRead
    {
        get
        {
            return false;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return this.outputStream.CanWrite;
        }
    }

    public override long Length
    {
        get
        {
            throw new NotSupportedException();
        }
    }

    public override long Position
    {
        get
        {
            // Reports the position of the output stream, which counts compressed bytes rather than
            // bytes written to this stream.
            return this.outputStream.Position;
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
}
