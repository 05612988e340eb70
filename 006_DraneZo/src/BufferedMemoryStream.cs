/*
 * Collects bytes written through the sink's WriteByte and Write overrides into the ContentStream
 * of a MemoryBufferWriter held in Output, and GetBuffer hands them back. The constructor creates
 * that writer through the static Initialize, and SetMember with id 98 can replace it, so later
 * writes go to whichever writer was assigned last. The GetMember, InvokeMember and ListMembers
 * overrides expose the object to lookup by numeric id, and every id they do not handle is passed
 * on to the base sink.
 */
using System;

internal sealed class BufferedMemoryStream : IOutputSink
{
    public MemoryBufferWriter Output;

    public BufferedMemoryStream()
    {
        Initialize(this);
    }

    protected static void Initialize(BufferedMemoryStream stream)
    {
        stream.Output = new MemoryBufferWriter();
    }

    public override void WriteByte(int value)
    {
        // In an unchecked context the byte cast keeps only the low eight bits, so 0x1FF is written
        // as 0xFF.
        this.Output.ContentStream.WriteByte((byte) value);
    }

    public override int Write(ByteBuffer5 buffer, int index, int count)
    {
        MemoryBufferWriter writer = Output;
        // Out-of-range requests are rejected before the stream is touched; for example index 4
        // with count 8 on a length of 10 fails because 12 > 10.
        if (index < 0 || count < 0 || index + count > buffer.length)
            throw (Exception) ExceptionWrapper.Wrap(ErrorCode2.IndexOutOfRange);

        writer.ContentStream.Write(buffer.data, index, count);
        // A successful call always reports the full count as written.
        return count;
    }

    public ByteBuffer5 GetBuffer()
    {
        return this.Output.TakeBytes();
    }

    public override object SetMember(string name, int id, object value, bool flag)
    {
        if (id == 98)
        {
            // The cast throws InvalidCastException for a non-null value of another type; on
            // success the new writer is returned to the caller.
            Output = (MemoryBufferWriter) value;
            return value;
        }
        return base.SetMember(name, id, value, flag);
    }

    public override object GetMember(string name, int id, bool flag1, bool flag2, bool flag3)
    {
        switch (id)
        {
            case 98:
                return Output;
            case 493819893:
                return new PropertyAccessor(this, StringTable5.Lookup(-843929389), 493819893);
            case 1381630732:
                return new PropertyAccessor(this, StringTable5.Lookup(-843929353), 1381630732);
            case 1238832007:
                return new PropertyAccessor(this, StringTable5.Lookup(-843928282), 1238832007);
        }
        return base.GetMember(name, id, flag1, flag2, flag3);
    }

    public override object InvokeMember(string name, int id, object[] args)
    {
        switch (id)
        {
            // Invoking this id takes the collected bytes, the same path as GetBuffer.
            case 493819893:
                return GetBuffer();
            case 1381630732:
            case 1238832007:
                return ValueConverter2.Invoke(this, name, args);
        }
        return base.InvokeMember(name, id, args);
    }

    public override void ListMembers(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-844752831));
        base.ListMembers(names);
    }
}
