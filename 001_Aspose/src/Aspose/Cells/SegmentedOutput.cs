/*
 * Write target that first buffers bytes in a StreamSink2, then feeds them to IBlockStream2 streams
 * keyed by id and created on demand through context.mub().lmt(id). The ids come from
 * context.mud(): a string count of 0 or 1 selects ids 1 and 2, and any other count selects the id
 * equal to its blob count. Rewind2 marks the writer completed and, unless Close ran or more than
 * four streams exist, hands every stream to the sink and drops it; from then on, Write copies each
 * buffer to all streams. Finish replaces each stream with its Next() and also drops the sink.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
#pragma warning disable CS1591, CS0419, CS1574, CS1580, CS0618
namespace Aspose.Cells;
internal sealed class SegmentedOutput : IStreamWriter, IBlockStream2
{
    private readonly ReadContext context;
    private StreamSink2 sink;
    private IDictionary<int, IBlockStream2> streams;
    private bool closed;
    private bool completed;
    internal SegmentedOutput(ReadContext context)
    {
        this.context = context;
        sink = new StreamSink2();
        streams = new Dictionary<int, IBlockStream2>();
        closed = false;
        completed = false;
    }
    public void Attach(Stream stream)
    {
        if (sink == null)
        {
            throw new InvalidOperationException(StringTable.xjd(-301651633));
        }
        sink.axeh(stream);
    }
    /// <summary>
    /// Setting closed stops FlushToSink from handing the streams to the sink; Close is refused once
    /// Rewind2 or Finish has completed the writer.
    /// </summary>
    public void Close()
    {
        if (completed)
        {
            throw new InvalidOperationException(StringTable.xjd(-301650253));
        }
        closed = true;
    }
    public void Flush()
    {
        CellBorder border = context.mud();
        switch (border.GetStringCount())
        {
        case 0:
        case 1:
            EnsureStream(1);
            EnsureStream(2);
            break;
        default:
            EnsureStream(border.GetBlobCount());
            break;
        }
    }
    public void Seek(int id)
    {
        if (completed)
        {
            throw new InvalidOperationException(StringTable.xjd(-301650287));
        }
        EnsureStream(id);
    }
    public void Rewind2()
    {
        if (completed)
        {
            throw new InvalidOperationException(StringTable.xjd(-301650196));
        }
        completed = true;
        FlushToSink();
    }
    /// <summary>
    /// The streams must already exist through Flush or Seek, since NextStream indexes the
    /// dictionary directly and a missing id throws KeyNotFoundException.
    /// </summary>
    public void Finish()
    {
        CellBorder border = context.mud();
        IDictionary<int, IBlockStream2> dictionary = new Dictionary<int, IBlockStream2>();
        switch (border.GetStringCount())
        {
        case 0:
        case 1:
            MoveNextInto(dictionary, 1);
            MoveNextInto(dictionary, 2);
            break;
        default:
            MoveNextInto(dictionary, border.GetBlobCount());
            break;
        }
        sink = null;
        streams = dictionary;
        closed = false;
        completed = true;
    }
    /// <summary>
    /// For string counts 0 and 1, the next streams for ids 1 and 2 are passed together to a new
    /// jxj.
    /// </summary>
    public IBlockStream2 Detach()
    {
        FlushToSink();
        IBlockStream2 result;
        CellBorder border = context.mud();
        switch (border.GetStringCount())
        {
        case 0:
        case 1:
        {
            IBlockStream2 first = NextStream(1);
            IBlockStream2 second = NextStream(2);
            result = new jxj(context, first, second);
            break;
        }
        default:
            result = NextStream(border.GetBlobCount());
            break;
        }
        if (sink != null)
        {
            sink.axeh(result);
        }
        return result;
    }
    /// <summary>
    /// The advanced stream is handed to the sink if one remains, but it is not stored back, so the
    /// dictionary keeps the earlier stream.
    /// </summary>
    public byte[] Take(int id)
    {
        IBlockStream2 value;
        if (!streams.TryGetValue(id, out value))
        {
            throw new InvalidOperationException(StringTable.xjd(-301650217) + id + StringTable.xjd(-301650372));
        }
        FlushToSink();
        value = value.Next();
        if (sink != null)
        {
            sink.axeh(value);
        }
        return value.ReadAll();
    }
    /// <summary>
    /// While the sink exists, every byte goes only to it; afterwards, each write is repeated on all
    /// streams.
    /// </summary>
    public void Write(byte[] buffer, int offset, int count)
    {
        if (sink != null)
        {
            sink.Write(buffer, offset, count);
        }
        else
        {
            foreach (IBlockStream2 value in streams.Values)
            {
                value.Write(buffer, offset, count);
            }
        }
    }
    /// <summary>
    /// Always throws; data is read through Take on an individual stream instead.
    /// </summary>
    public byte[] ReadAll()
    {
        throw new InvalidOperationException(StringTable.xjd(-301650408));
    }
    public IBlockStream2 Next()
    {
        throw new InvalidOperationException(StringTable.xjd(-301650327));
    }
    /// <summary>
    /// Empties the sink while it exists; otherwise rewinds each stream.
    /// </summary>
    public void Rewind()
    {
        if (sink != null)
        {
            sink.SetLength(0L);
            return;
        }
        foreach (IBlockStream2 value in streams.Values)
        {
            value.Rewind();
        }
    }
    private void FlushToSink()
    {
        // Runs at most once, since it drops the sink; Detach and Take call it before advancing
        // streams.
        if (!closed && completed && sink != null && streams.Count <= 4)
        {
            foreach (IBlockStream2 value in streams.Values)
            {
                sink.axeh(value);
            }
            sink = null;
        }
    }
    private void EnsureStream(int id)
    {
        if (!streams.ContainsKey(id))
        {
            IBlockStream2 value = context.mub().lmt(id);
            streams[id] = value;
        }
    }
    private IBlockStream2 NextStream(int id)
    {
        return streams[id].Next();
    }
    private void MoveNextInto(IDictionary<int, IBlockStream2> target, int id)
    {
        IBlockStream2 next = NextStream(id);
        if (sink != null)
        {
            sink.axeh(next);
        }
        target[id] = next;
    }
}
