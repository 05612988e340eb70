/*
 * Writes tag-and-length encoded data to a wrapped writable stream. The factory methods pick one of
 * two subclasses, or this class, from a format string. GetFormatId maps the same strings to 3, 2
 * and 1, so the two checks must stay in step. WriteTo and WriteToContainer resolve a template by
 * the wire type and let it append itself into this writer. The static Measure methods predict the
 * byte counts that WriteVarInt and WriteTaggedVarInt produce, so sizes can be known before
 * anything is written.
 */
using System;
using System.IO;

internal class ArrayConverter : StreamWrapper4
{
    readonly bool compressed;

    protected internal ArrayConverter(Stream stream, bool compress)
        : base(stream)
    {
        // Read-only streams are rejected here, so the error comes at construction rather than on
        // the first write.
        if (!stream.CanWrite)
            throw new ArgumentException(StringTable.xjd(-301981346), StringTable.xjd(-301979983));
        this.compressed = compress;
    }

    public static ArrayConverter CreateWriter(Stream stream)
    {
        return new ArrayConverter(stream, false);
    }

    public static ArrayConverter CreateWriter(Stream stream, string type)
    {
        return CreateFormatWriter(stream, type, false);
    }

    public static ArrayConverter CreateFormatWriter(Stream stream, string type, bool compress)
    {
        if (StringTable.xjd(-301979465).Equals(type))
            return new StreamReaderWrapper(stream, compress);
        if (StringTable.xjd(-301979986).Equals(type))
            return new StreamHandler(stream, compress);
        return new ArrayConverter(stream, compress);
    }

    /// <summary>
    /// The MemoryStream wraps the caller's slice and cannot grow, so writing more than length bytes
    /// fails instead of enlarging the buffer.
    /// </summary>
    internal static ArrayConverter CreateFormatWriterFromBytes(byte[] buf, int offset, int length, string formatType, bool shouldCompress)
    {
        return CreateFormatWriter(new MemoryStream(buf, offset, length, true), formatType, shouldCompress);
    }

    internal static int GetFormatId(string type)
    {
        if (StringTable.xjd(-301979465).Equals(type))
            return 3;
        if (StringTable.xjd(-301979986).Equals(type))
            return 2;
        return 1;
    }

    /// <summary>
    /// A writer created with compression is disposed through abed instead of the base Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
            this.FlushPending();
        if (this.compressed)
            abed(disposing);
        else
            base.Dispose(disposing);
    }

    /// <summary>
    /// The resolved template receives this writer through Append and writes its content into it.
    /// The template is chosen by GetWireType, which subclasses can override.
    /// </summary>
    public virtual void WriteTo(WritableContent group)
    {
        if (group == null)
            throw new ArgumentNullException(StringTable.xjd(-301979995));
        group.Open().ResolveTemplate(this.GetWireType()).Append(this);
        this.FlushPending();
    }

    public virtual void WriteToContainer(BinaryObject page)
    {
        if (page == null)
            throw new ArgumentNullException(StringTable.xjd(-301980014));
        page.ResolveTemplate(this.GetWireType()).Append(this);
        this.FlushPending();
    }

    internal void WriteElements(IAppendable[] fields)
    {
        for (int i = 0, n = fields.Length; i < n; i++)
            fields[i].Append(this);
    }

    internal virtual int GetWireType()
    {
        return 1;
    }

    void FlushPending()
    {
    }

    internal void WriteTag(int tag)
    {
        WriteVarInt(this.abec, tag);
    }

    internal void WriteTagged(int tag, int length)
    {
        WriteTaggedVarInt(this.abec, tag, length);
    }

    /// <summary>
    /// Results keep the order of groups, with one entry per group, and an empty array gives an
    /// empty result.
    /// </summary>
    internal static IAppendable[] BindAll(int bodyType, WritableContent[] groups)
    {
        int n = groups.Length;
        IAppendable[] bodies = new IAppendable[n];
        for (int i = 0; i < n; i++)
            bodies[i] = groups[i].Open().ResolveTemplate(bodyType);
        return bodies;
    }

    internal static ComparableEntry[] BindAllDefault(WritableContent[] groups)
    {
        int n = groups.Length;
        ComparableEntry[] tabs = new ComparableEntry[n];
        for (int i = 0; i < n; i++)
            tabs[i] = groups[i].Open().CreateDescriptor();
        return tabs;
    }

    internal static int MeasureElements(IAppendable[] fields)
    {
        int length = 0;
        for (int i = 0, n = fields.Length; i < n; i++)
            length += fields[i].Length();
        return length;
    }

    /// <summary>
    /// This matches WriteVarInt: values under 128 take one byte, and larger ones take a count byte
    /// plus one byte per significant byte. For example, 300 is written as 0x82 0x01 0x2C, which is
    /// three bytes.
    /// </summary>
    internal static int MeasureVarInt(int n)
    {
        if (n < 128) return 1;
        int c = 2;
        while ((n >>= 8) > 0)
            c++;
        return c;
    }

    internal static int MeasureTagged(int tag, int length)
    {
        return (MeasureTag(tag) + MeasureVarInt(length) + length);
    }

    /// <summary>
    /// The length field is counted as a fixed three bytes, whatever the body's size.
    /// </summary>
    internal static int MeasureNested(int tag, IAppendable body)
    {
        return (MeasureTag(tag) + 3 + body.Length());
    }

    internal static int MeasureNestedArray(int tag, IAppendable[] fields)
    {
        return (MeasureTag(tag) + 3 + MeasureElements(fields));
    }

    /// <summary>
    /// This matches WriteTaggedVarInt: tags below 31 fit in the identifier byte, and larger ones
    /// add 7-bit groups. For example, 200 gives 2 + 1 = 3 bytes.
    /// </summary>
    internal static int MeasureTag(int tag)
    {
        if (tag < 31) return 1;
        int c = 2;
        while ((tag >>= 7) > 0)
            c++;
        return c;
    }

    internal static void WriteVarInt(Stream stream, int n)
    {
        if (n < 128)
        {
            stream.WriteByte((byte)n);
        }
        else
        {
            // Value bytes fill the buffer from the end, most significant first, which leaves room
            // in front for the count byte. Five bytes cover four value bytes plus that prefix.
            byte[] cbuf = new byte[5];
            int cindex = cbuf.Length;
            do
            { cbuf[--cindex] = (byte)n; }
            while ((n >>= 8) > 0);
            int c = cbuf.Length - cindex;
            // The prefix sets the high bit and stores how many value bytes follow; for example,
            // 200 becomes 0x81 0xC8.
            cbuf[--cindex] = (byte)(0x80 | c);
            stream.Write(cbuf, cindex, c + 1);
        }
    }

    /// <summary>
    /// bt is ORed into the identifier byte. WriteTagged passes its tag argument here as bt and its
    /// length as the number.
    /// </summary>
    internal static void WriteTaggedVarInt(Stream stream, int bt, int tag)
    {
        if (tag < 31)
        {
            stream.WriteByte((byte)(bt | tag));
        }
        else
        {
            byte[] cbuf = new byte[6];
            int cindex = cbuf.Length;
            // The number is split into 7-bit groups written from the end. Every group except the
            // last carries the 0x80 continuation bit, and the leading byte's low five bits are all
            // set to mark the long form.
            cbuf[--cindex] = (byte)(tag & 0x7f);
            while (tag > 0x7f)
            {
                tag >>= 7;
                cbuf[--cindex] = (byte)((tag & 0x7f) | 0x80);
            }
            cbuf[--cindex] = (byte)(bt | 0x1f);
            stream.Write(cbuf, cindex, cbuf.Length - cindex);
        }
    }
}
