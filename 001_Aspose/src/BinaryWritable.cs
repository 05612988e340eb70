/*
 * Turns an object into bytes. ToBytes uses the default format jbh.amth. ToBytesWithFormat wraps a
 * new MemoryStream in an EncodingWriter, lets the subclass's WriteContent fill it, disposes the
 * writer, and returns the stream's contents.
 */
using System;
using System.IO;

internal abstract class BinaryWritable : ContextBase2
{
    [Obsolete("Will be removed")]
    public BinaryWritable()
    {
    }

    internal BinaryWritable(BlockKey key) : this(key, false)
    {
    }

    internal BinaryWritable(BlockKey key, bool flag) : base(key, flag)
    {
    }

    public byte[] ToBytes()
    {
        return this.ToBytesWithFormat(jbh.amth);
    }

    public byte[] ToBytesWithFormat(jbh format)
    {
        MemoryStream memoryStream = new MemoryStream();
        EncodingWriter writer = new EncodingWriter(memoryStream, format);
        try
        {
            this.WriteContent(writer);
        }
        finally
        {
            ((IDisposable)writer).Dispose();
        }
        return memoryStream.ToArray();
    }

    public abstract void WriteContent(EncodingWriter writer);
}
