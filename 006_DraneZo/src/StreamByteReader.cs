/*
 * Adapts a Stream to BufferBase byte reading. Exhausting the stream sets endReached and raises
 * EndOfStreamException2 instead of returning a sentinel. It also exposes its state by numeric id:
 * SetValue and GetFlags read or replace the base stream and the end flag, and GetFlags hands out
 * method bindings that Invoke later dispatches.
 */
using System;
using System.IO;

internal class StreamByteReader : BufferBase
{
    public Stream baseStream;
    public bool endReached;

    public StreamByteReader(Stream stream)
    {
        Initialize(this, stream);
    }

    /// <summary>
    /// It is static so subclasses can reuse it. Both fields are assigned before the CanRead check,
    /// so a rejected reader still holds the stream. A null stream throws NullReferenceException at
    /// CanRead.
    /// </summary>
    protected static void Initialize(StreamByteReader reader, Stream stream)
    {
        reader.baseStream = stream;
        reader.endReached = false;
        if (!stream.CanRead)
        {
            throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579382519));
        }
    }

    public override int ReadByte()
    {
        int value = baseStream.ReadByte();
        // Stream.ReadByte returns -1 at end of stream. Here that case throws, so callers never see
        // -1.
        if (value == -1)
        {
            endReached = true;
            throw (Exception)WrappedException.Unwrap(new EndOfStreamException2());
        }
        return value;
    }

    public override int Read(ByteBuffer buffer, int offset, int count)
    {
        // With a 10-byte buffer, offset 8 and count 3 give 11, which exceeds 10 and is rejected.
        if (offset < 0 || count < 0 || offset + count > buffer.Length)
        {
            throw (Exception)WrappedException.Unwrap(ValueKind3.InvalidRange);
        }
        int read = 0;
        byte[] data = buffer.Data;
        try
        {
            read = baseStream.Read(data, offset, count);
        }
        catch (Exception ex)
        {
            // A failing stream read is recorded here and then rethrown, so it is not mistaken for
            // end of stream.
            ExceptionTrace.CurrentException = ex;
            throw;
        }
        // Stream.Read returns 0 at end of stream. A requested count of 0 also returns 0 and takes
        // this path too.
        if (read == 0)
        {
            endReached = true;
            throw (Exception)WrappedException.Unwrap(new EndOfStreamException2());
        }
        return read;
    }

    public virtual void Close()
    {
        baseStream.Close();
    }

    /// <summary>
    /// Id 288167040 swaps the base stream without repeating the CanRead check. Id 1058556349 sets
    /// the end flag from a converted value.
    /// </summary>
    public override object SetValue(string name, int id, object value, bool flag)
    {
        if (id == 288167040)
        {
            baseStream = (Stream)value;
            return value;
        }
        if (id == 1058556349)
        {
            endReached = StringOps.ToBoolean(value);
            return value;
        }
        return base.SetValue(name, id, value, flag);
    }

    /// <summary>
    /// Ids above 288167040 go through the switch, and the rest are tested separately. Three ids
    /// return bindings whose calls come back through Invoke.
    /// </summary>
    public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
    {
        if (id > 288167040)
        {
            switch (id)
            {
                case 1214453688:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1580917258), 1214453688);
                case 1763375486:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1579382447), 1763375486);
                case 1058556349:
                    return endReached;
                default:
                    return base.GetFlags(name, id, flag1, flag2, flag3);
            }
        }
        if (id == 243225909)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579382431), 243225909);
        }
        if (id == 288167040)
        {
            return baseStream;
        }
        return base.GetFlags(name, id, flag1, flag2, flag3);
    }

    public override object Invoke(string name, int id, object[] args)
    {
        // Two bound ids are invoked by name with their arguments, and 1214453688 closes the
        // underlying stream.
        if (id == 243225909 || id == 1763375486)
        {
            return StringOps.InvokeByName(this, name, args);
        }
        if (id == 1214453688)
        {
            Close();
            return null;
        }
        return base.Invoke(name, id, args);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        // Two names are added before the base class appends its own.
        names.Add(StringDecoder2.GetString(1579382460));
        names.Add(StringDecoder2.GetString(1580706915));
        base.SetHandler(names);
    }
}
