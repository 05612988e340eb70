/*
 * Builds a length-prefixed packet in memory: the constructor writes the type and reserves the rest
 * of a four-byte header, callers append the payload, and a flush method then writes the payload
 * length into the header from offset 1 before copying the buffer out.
 */
using System;
using System.IO;

internal sealed class PacketWriter : MemoryStream
{
    internal PacketWriter(short type) : this(type, 60)
    {
    }

    internal PacketWriter(short type, int capacity) : base(GetBufferSize(capacity))
    {
        BinaryHelper3.WriteType(type);
        BinaryHelper3.WriteType(type, this);
        Seek(3L, SeekOrigin.Current);
    }

    internal static int GetBufferSize(int capacity)
    {
        // Adds room for the four header bytes, so the default capacity of 60 gives a 64-byte
        // initial buffer.
        return 4 + capacity;
    }

    internal static void SendPacket(StreamUtil2 target, short type, byte[] data)
    {
        PacketWriter writer = new PacketWriter(type, data.Length);
        writer.Write(data, 0, data.Length);
        writer.FlushTo(target);
    }

    internal void FlushTo(StreamUtil2 target)
    {
        // The length excludes the four header bytes: a 10-byte payload makes Length 14 and writes
        // 10.
        int length = Convert.ToInt32(Length) - 4;
        BinaryHelper3.WriteLength(length);
        Seek(1L, SeekOrigin.Begin);
        BinaryHelper3.WriteLength(length, this);
        // GetBuffer returns the underlying array, which can be longer than the data, so only
        // Length bytes are written.
        byte[] buffer = GetBuffer();
        int count = Convert.ToInt32(Length);
        target.Write(buffer, 0, count);
        base.Dispose();
    }

    internal void AppendTo(IStreamWriter target, int extraLength)
    {
        // extraLength counts bytes sent later outside this buffer, so the header length covers
        // them too.
        int length = Convert.ToInt32(Length) - 4 + extraLength;
        BinaryHelper3.WriteLength(length);
        Seek(1L, SeekOrigin.Begin);
        BinaryHelper3.WriteLength(length, this);
        byte[] buffer = GetBuffer();
        int count = Convert.ToInt32(Length);
        ((IBlockStream2)target).Write(buffer, 0, count);
        // Moves back to the end so later writes append after the data instead of overwriting the
        // header.
        Seek(0L, SeekOrigin.End);
    }

    internal void FlushWithSuffix(IBufferSink sink, IStreamWriter suffixTarget, int suffixLength)
    {
        byte[] buffer = GetBuffer();
        int count = Convert.ToInt32(Length);
        // The last suffixLength bytes also go to suffixTarget, before the whole buffer is written
        // to sink.
        if (suffixLength > 0)
        {
            ((IBlockStream2)suffixTarget).Write(buffer, count - suffixLength, suffixLength);
        }

        sink.Write(buffer, 0, count);
        base.Dispose();
    }
}
