/*
 * Accepts writes into a pool of StreamSink buffers and hands each full buffer to the thread pool,
 * so processing runs on worker threads while the caller keeps writing. Write fills the current
 * sink or takes a free index from toFill. Every pass calls boe(false, flag), where the flag is set
 * when no free sink was available. An exception stored in pendingException is rethrown by the next
 * Write or Close. Close finishes pending work with boe(true) and closes the output unless keepOpen
 * was set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class ThreadedWriteStream : Stream
{
    private static readonly int BuffersPerWorker = 4;

    private int lastFlushed;

    private bool started;

    private int lastFilled;

    private int lastWritten;

    private int lastCompressed;

    private int currentIndex;

    /// <summary>
    /// Volatile, so each read on the caller's thread sees the latest value without taking a lock.
    /// </summary>
    private volatile Exception pendingException;

    private bool handlingException;

    private bool isClosed;

    private Queue<int> toWrite;

    private Queue<int> toFill;

    private List<StreamSink> sinks;

    private object outputLock = new object();

    private object exceptionLock = new object();
    private object counterLock = new object();

    private AutoResetEvent writingDone;

    private long totalBytesProcessed;

    private long compressedSize;

    private bool leaveOpen;

    private uint crc;

    private Stream output;

    private BufferedWriter writer;

    private int level;

    private WriteStrategy strategy = WriteStrategy.Default;

    public ThreadedWriteStream(Stream stream, int compressionLevel, bool keepOpen)
    {
        // Levels outside StreamLimits.dvi to dvj are rejected before any state is set up.
        if (compressionLevel < StreamLimits.dvi || compressionLevel > StreamLimits.dvj)
        {
            throw new ArgumentException(string.Format(StringTable.GetTagName(-510153205), compressionLevel, StreamLimits.dvi, StreamLimits.dvj), StringTable.GetTagName(-510153322));
        }

        output = stream;
        if (!output.CanWrite)
        {
            throw new ArgumentException(StringTable.GetTagName(-510153257), StringTable.GetTagName(-510153373));
        }

        writer = new BufferedWriter(output);
        level = compressionLevel;
        leaveOpen = keepOpen;
        crc = 0u;
        bog(16);
        boh();
    }

    public override void Close()
    {
        if (pendingException != null)
        {
            // The stored exception is cleared as it is rethrown. handlingException then makes
            // every later Close return without finishing the output.
            handlingException = true;
            Exception ex = pendingException;
            pendingException = null;
            throw ex;
        }

        if (handlingException)
        {
            return;
        }

        if (output == null)
        {
            return;
        }

        Stream stream = output;
        try
        {
            // output and writer are cleared even if finishing throws, so a second Close returns
            // early at the null check.
            boe(true);
        }
        finally
        {
            output = null;
            writer = null;
        }

        if (!leaveOpen)
        {
            stream.Close();
        }
    }

    public override void Flush()
    {
        if (output != null)
        {
            boe(false);
            writer.kxo();
            output.Flush();
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        bool flag = false;
        if (output == null)
        {
            throw new IOException(StringTable.GetTagName(-510152721));
        }

        if (pendingException != null)
        {
            handlingException = true;
            Exception ex = pendingException;
            pendingException = null;
            throw ex;
        }

        if (offset < 0)
        {
            throw new IndexOutOfRangeException(string.Format(StringTable.GetTagName(-510154682), offset));
        }

        if (count < 0)
        {
            throw new IndexOutOfRangeException(string.Format(StringTable.GetTagName(-510154713), count));
        }

        if (offset + count > buffer.Length)
        {
            throw new IndexOutOfRangeException(string.Format(StringTable.GetTagName(-510154751), offset, count, buffer.Length));
        }

        // A zero count returns before the first-write setup below, so started stays false.
        if (count == 0)
        {
            return;
        }

        if (!started)
        {
            boe();
            started = true;
        }

        int num = 0;
        int num2 = count;
        int num3;
        do
        {
            // Passes true when the previous pass found no free sink. The continue below jumps to
            // the loop test, which repeats because bytes remain.
            boe(false, flag);
            flag = false;
            num3 = -1;
            if (currentIndex >= 0)
            {
                num3 = currentIndex;
            }
            else
            {
                if (toFill.Count == 0)
                {
                    flag = true;
                    continue;
                }

                num3 = toFill.Dequeue();
                // Each newly taken sink gets the next lastFilled number as its Revision.
                lastFilled++;
            }

            StreamSink sink = sinks[num3];
            sink.Revision = lastFilled;
            // fqz returns how many bytes the sink took; fewer than asked means the sink is full.
            // For example, 10000 bytes with 4000 free queues the full sink and advances offset by
            // 4000. A new sink then takes the other 6000 and stays current for the next Write.
            int num4 = sink.GetEncoder().fqz(buffer, offset, num2);
            if (num4 != num2)
            {
                if (!ThreadPool.QueueUserWorkItem(new WaitCallback(boe), sink))
                {
                    throw new Exception(StringTable.GetTagName(-510153379));
                }

                currentIndex = -1;
                offset += num4;
            }
            else
            {
                // The sink took everything and still has room, so it stays current, and num2
                // becomes zero, which ends the loop.
                currentIndex = num3;
            }

            num2 -= num4;
            num += num4;
        }
        while (num2 > 0);
        // Position reports this running total of accepted bytes, not bytes written to output.
        totalBytesProcessed += num;
    }

    public override bool CanRead
    {
        get
        {
            return false;
        }
    }

    public override bool CanSeek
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
            // Throws instead of returning false once Close has cleared output.
            if (output == null)
            {
                throw new ObjectDisposedException(StringTable.GetTagName(-510152742));
            }

            return output.CanWrite;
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
            return totalBytesProcessed;
        }

        set
        {
            throw new NotSupportedException();
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }
}
