/*
 * Reads and writes a binary list block whose entries are 32-bit ids and whose children are
 * fixed-width records, and offers overloads that render an element as text. Every ToText and
 * WriteTo overload funnels into the last WriteTo. There a SharedFlag opens a session over a
 * ContentWriter4, which a WriterFactory wraps around a TextWriter.
 */
#pragma warning disable CA1724

using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ListRecord3 : DataBlock6
{
    public ListRecord3(long size) : base(size)
    {
        // The extra size of 4 is the byte width each child record takes in the stream (see
        // ReadChild).
        SetExtraSize(4L);
    }

    public ListRecord3()
    {
        SetExtraSize(4L);
    }

    internal List<long> GetIds()
    {
        return Entries;
    }

    internal List<BinaryRecord10> GetChildren()
    {
        return Children;
    }

    protected override object ReadEntry(BinaryReader reader)
    {
        // Entries are read as unsigned 32-bit values but written back with WriteInt32 from a long.
        return BinaryHelper.ReadUInt32(reader);
    }

    protected override object ReadChild(BinaryReader reader)
    {
        long position = reader.BaseStream.Position;
        BinaryRecord record = new BinaryRecord();
        record.ReadFrom(reader);
        // The stream is moved to the child's start plus the extra size, so each child occupies
        // exactly that many bytes whatever ReadFrom consumed. For example, a child starting at 100
        // leaves the reader at 104.
        reader.BaseStream.Position = position + GetExtraSize();
        return record;
    }

    protected override void WriteEntry(BinaryWriter writer, object o)
    {
        BinaryHelper.WriteInt32(writer, (long)o);
    }

    protected override void WriteChild(BinaryWriter writer, object o)
    {
        BinaryRecord record = (BinaryRecord)o;
        record.WriteTo(writer);
    }
}

internal static class TextWriterExtensions
{
    public static string ToText(this ElementBase element)
    {
        return ToText(element, WriterFactory.Default, SharedFlag.Default);
    }

    public static string ToText(this ElementBase element, SharedWriterOptions options)
    {
        // SharedWriterOptions is passed where a WriterFactory is expected, so it acts as the
        // factory here.
        return ToText(element, options, SharedFlag.Default);
    }

    public static string ToText(this ElementBase element, bool useShared)
    {
        // True selects the shared SharedWriterOptions.Instance and false selects
        // WriterFactory.Default. The flag is the default in both cases.
        WriterFactory factory = useShared ? SharedWriterOptions.Instance : WriterFactory.Default;
        return ToText(element, factory, SharedFlag.Default);
    }

    public static string ToText(this ElementBase element, WriterFactory factory, SharedFlag flag)
    {
        string value = default;
        StringWriter writer = new StringWriter();
        // The StringWriter is disposed in the finally block even when writing throws. In that case
        // the exception propagates and no text is returned.
        try
        {
            WriteTo(element, writer, factory, flag);
            value = writer.ToString();
        }
        finally
        {
            ((IDisposable)writer).Dispose();
        }
        return value;
    }

    public static void WriteTo(this ElementBase element, TextWriter writer)
    {
        WriteTo(element, writer, WriterFactory.Default, SharedFlag.Default);
    }

    public static void WriteTo(this ElementBase element, TextWriter writer, SharedWriterOptions options)
    {
        WriteTo(element, writer, options, SharedFlag.Default);
    }

    public static void WriteTo(this ElementBase element, TextWriter writer, bool useShared)
    {
        WriteTo(element, writer, useShared ? SharedWriterOptions.Instance : WriterFactory.Default, SharedFlag.Default);
    }

    public static void WriteTo(this ElementBase element, TextWriter writer, WriterFactory factory, SharedFlag flag)
    {
        // A null factory is rejected before any writer is created.
        if (factory == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579579816));
        }
        WriteTo(element, factory.CreateWriter(writer), flag);
    }

    public static void WriteTo(this ElementBase element, ContentWriter4 writer, SharedFlag flag)
    {
        // A null flag is rejected before a session is opened, because the session comes from the
        // flag.
        if (flag == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579579837));
        }
        flag.CreateSession(writer).Write(element);
    }
}
