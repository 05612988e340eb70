/*
 * Presents a sequence of sources as one read-only stream, taking the next item from the
 * ChunkSource only when the current stream runs dry. notStarted and current together track three
 * states: not yet begun, reading, and finished. Once current is null after starting, every read
 * reports end of stream. Each spent stream is disposed before the next one is opened, and an item
 * that is not readable raises an IOException.
 */
using System.Diagnostics;
using System.IO;

internal sealed class ChainedStream : ReadOnlyStreamBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ChunkSource source;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Stream current;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool notStarted = true;

    internal ChainedStream(ChunkSource source)
    {
        this.source = source;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        StreamUtil.ValidateBufferArguments(buffer, offset, count);
        // A zero count returns before any source is fetched, so it does not start the chain.
        if (count < 1)
        {
            return 0;
        }
        if (current == null)
        {
            // After the start, current is null only when the sources have run out, so this means
            // end of stream.
            if (!notStarted)
            {
                return 0;
            }
            IReadableSource first = NextSource();
            if (first == null)
            {
                return 0;
            }
            notStarted = false;
            current = first.OpenRead();
        }
        int total = 0;
        while (true)
        {
            int read = current.Read(buffer, offset + total, count - total);
            if (read > 0)
            {
                total += read;
                // Reading continues until count bytes are gathered, crossing source boundaries as
                // needed; a short result means every source has been used up.
                if (total != count)
                {
                    continue;
                }
                return total;
            }
            // The next source is fetched before the spent one is disposed. When none is left, the
            // bytes gathered so far are returned and later calls return 0.
            IReadableSource next = NextSource();
            current.Dispose();
            if (next == null)
            {
                current = null;
                return total;
            }
            current = next.OpenRead();
        }
    }

    public override int ReadByte()
    {
        if (current == null)
        {
            if (!notStarted)
            {
                return -1;
            }
            IReadableSource first = NextSource();
            if (first == null)
            {
                return -1;
            }
            notStarted = false;
            current = first.OpenRead();
        }
        while (true)
        {
            int value = current.ReadByte();
            if (value >= 0)
            {
                return value;
            }
            IReadableSource next = NextSource();
            current.Dispose();
            if (next == null)
            {
                current = null;
                return -1;
            }
            current = next.OpenRead();
        }
    }

    private IReadableSource NextSource()
    {
        IStreamBase item = source.ReadObject();
        // A null item marks the end of the sequence.
        if (item == null)
        {
            return null;
        }
        IReadableSource readable = item as IReadableSource;
        if (readable != null)
        {
            return readable;
        }
        throw new IOException(StringTable.Get(-301989528) + StringHelpers.GetTypeName(item));
    }
}
