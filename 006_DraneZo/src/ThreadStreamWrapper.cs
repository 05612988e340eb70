/*
 * Wraps a stream source so that between Enter and Exit each thread reuses one stream instead of
 * opening a new one per call, while outside such a scope every OpenStream goes straight to the
 * inner source; Enter and Exit share a depth counter under the dictionary's lock.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ThreadStreamWrapper : StreamSource2
{
    private StreamSource2 inner;
    private int depth;
    private Dictionary<int, Stream> streams = new Dictionary<int, Stream>();

    public ThreadStreamWrapper(StreamSource2 source)
    {
        inner = source;
        this.SetCachedLength(source.GetCachedLength());
        depth = 0;
    }

    public override Stream OpenStream()
    {
        lock (streams)
        {
            // Inside a scope the stream is cached per managed thread ID, so two OpenStream calls
            // on one thread get the same instance.
            if (depth > 0)
            {
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                if (!streams.TryGetValue(threadId, out var stream))
                {
                    stream = inner.OpenStream();
                    streams[threadId] = stream;
                }
                return stream;
            }
        }
        return inner.OpenStream();
    }

    public override bool SupportsRange()
    {
        if (depth > 0)
        {
            return false;
        }
        return base.SupportsRange();
    }

    public void Enter()
    {
        lock (streams)
        {
            depth++;
        }
    }

    public void Exit()
    {
        lock (streams)
        {
            if (depth > 0)
            {
                // The guard keeps depth at zero when Exit is called more often than Enter.
                depth--;
            }

            if (depth == 0)
            {
                // Only the calling thread's cached stream is disposed and dropped once depth is
                // zero.
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                if (streams.TryGetValue(threadId, out var stream))
                {
                    stream.Dispose();
                    streams.Remove(threadId);
                }
            }
        }
    }

    public StreamSource2 GetInner()
    {
        return inner;
    }

    public override object Clone()
    {
        // The clone wraps the same inner source but starts at depth zero with no cached streams.
        return new ThreadStreamWrapper(inner);
    }
}
