/*
 * Write copies caller bytes into CompressionBuffer blocks and queues each full block to
 * ProcessStreamData on the thread pool. A partly filled block stays current through
 * _targetBlockIndex, so the next Write continues it, and new blocks are taken from
 * _unlockedBlocks. Every Write step starts with ManageFlush. An exception found in _savedException
 * is thrown once by the next Write, Flush or Close, which clear it and set _hadError so that later
 * Flush and Close calls return at once. Close runs ManageFlush(true), closes the output stream
 * unless leaveOpen was given, and marks the stream closed, after which Write throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// Write-only stream that fills buffer blocks and hands full blocks to the thread pool.
/// </summary>
internal sealed partial class PipelinedWriteStream : Stream
{
    private List<CompressionBuffer> _bufferBlocks;
    private bool _leaveStreamOpen;
    private bool _writerStarted;
    private Stream _outputStream;
    private int _bufferCount;
    private AutoResetEvent _writeEvent;
    private bool _closed;
    private bool _firstWritten;
    private int _targetBlockIndex;
    private int _lastStartedBlockId;
    private int _lastWrittenBlockId;
    private int _lastFilledBlockId;
    private int _lastProcessedBlockId;
    private Crc32Calculator _crc;
    private Queue<int> _pendingBlocks;
    private Queue<int> _unlockedBlocks;
    private long _totalBytesProcessed;
    private ChunkTransform _transform;
    private volatile Exception _savedException;
    private bool _hadError;
    private ChunkSink _chunkSink;
    private int _bufferSize = DefaultBufferSize;
    private object _outputLock = new object();
    private object _queueLock = new object();
    private object _errorLock = new object();
    private StreamState _state = StreamState.None;

    public PipelinedWriteStream(Stream outputStream, ChunkTransform transform, ChunkSink chunkSink, bool leaveOpen)
    {
        _outputStream = outputStream;
        _transform = transform;

        SetChunkSink(chunkSink);

        _leaveStreamOpen = leaveOpen;

        SetupLateWorker(16);
    }

    private readonly static int DefaultBufferSize = 65536;
    private readonly static int MagicOffsetToHedVarTag = 4;

    public override void Write(byte[] buffer, int offset, int count)
    {
        bool startWithRefresh = false;

        if (_closed)
        {
            throw new InvalidOperationException();
        }

        if (_savedException != null)
        {
            _hadError = true;
            Exception store = _savedException;
            _savedException = null;
            throw store;
        }

        // An empty write returns before the lazy first-write initialization.
        if (count == 0)
        {
            return;
        }

        // InitializeWrite runs once, on the first non-empty Write.
        if (!_firstWritten)
        {
            InitializeWrite();
            _firstWritten = true;
        }

        do
        {
            ManageFlush(false, startWithRefresh);
            startWithRefresh = false;

            int storeIndex = -1;

            if (_targetBlockIndex >= 0)
            {
                storeIndex = _targetBlockIndex;
            }
            else
            {
                // With no free block, continue jumps to the loop test; count is still positive, so
                // the loop retries, calling ManageFlush with its refresh argument set to true
                // first.
                if (_unlockedBlocks.Count == 0)
                {
                    startWithRefresh = true;
                    continue;
                }

                storeIndex = _unlockedBlocks.Dequeue();
                // The id advances only when a new block is taken, so every chunk copied into the
                // same block records the same id in OutputPosition.
                _lastStartedBlockId++;

            }

            CompressionBuffer storeBlockInfo = _bufferBlocks[storeIndex];

            // Copies the smaller of count and the block's free space, with BitCount acting as the
            // fill level in bytes. With 100 bytes free and count 300, 100 are copied, the block is
            // queued, and the other 200 go into a new block.
            int requestableSize = storeBlockInfo.InputBuffer.Length - storeBlockInfo.BitCount > count
                ? count
                : storeBlockInfo.InputBuffer.Length - storeBlockInfo.BitCount;

            storeBlockInfo.OutputPosition = _lastStartedBlockId;

            Buffer.BlockCopy(buffer, offset, storeBlockInfo.InputBuffer, storeBlockInfo.BitCount, requestableSize);

            count -= requestableSize;
            offset += requestableSize;
            storeBlockInfo.BitCount += requestableSize;

            if (storeBlockInfo.BitCount == storeBlockInfo.InputBuffer.Length)
            {
                if (!ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessStreamData), storeBlockInfo))
                {
                    throw new Exception("Creation of task is fall.");
                }
                // A full block is owned by the worker from here on, so the next iteration must
                // take a fresh one.
                _targetBlockIndex = -1;
            }
            else
            {
                _targetBlockIndex = storeIndex;
            }
        }
        while (count > 0);
    }

    public override void Flush()
    {
        if (_savedException != null)
        {
            _hadError = true;
            Exception store = _savedException;
            _savedException = null;
            throw store;
        }

        // After an error has been rethrown, Flush does nothing.
        if (_hadError)
        {
            return;
        }

        ManageFlush(false);
    }

    public override void Close()
    {
        if (_savedException != null)
        {
            _hadError = true;
            Exception store = _savedException;
            _savedException = null;
            throw store;
        }

        if (_hadError)
        {
            return;
        }

        // A second Close is a no-op, so the final ManageFlush(true) and closing the output run
        // only once.
        if (_closed == true)
        {
            return;
        }

        ManageFlush(true);

        if (_leaveStreamOpen == false)
        {
            _outputStream.Close();
        }
        _closed = true;
    }

    /// <summary>
    /// Stream.Dispose() reaches the overridden Close, which performs the final flush; this override
    /// adds no work of its own.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    // ------------------------
    #region Accesors

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanRead
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get
        {
            return this._outputStream.CanWrite;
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
            // Reports the output stream's position, which does not count bytes still held in
            // blocks or being processed.
            return this._outputStream.Position;
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    // must override these members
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
    #endregion
}
