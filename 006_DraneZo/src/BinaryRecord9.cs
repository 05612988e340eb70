/*
 * Reads and writes a record made of a fixed header, a PackedHeader3 body and a 32-bit size.
 * Reading first checks the stream against the header that CreateHeader builds and throws
 * FormatException if it does not match. It then fills the body and the size. Writing builds a
 * fresh header, emits it as the body, then writes the size.
 */
using System;
using System.IO;

internal sealed class BinaryRecord9 : BinaryRecord10
{
    private long size;
    private PackedHeader3 body = new PackedHeader3();

    public PackedHeader3 GetBody()
    {
        return this.body;
    }

    public void SetBody(PackedHeader3 arg)
    {
        body = arg;
    }

    public long GetSize()
    {
        return this.size;
    }

    public void SetSize(long arg)
    {
        size = arg;
    }

    public static RecordFilter CreateHeader()
    {
        RecordFilter header = new RecordFilter();
        header.SetSecondShort(0);
        header.SetFirstShort(0);
        header.SetInt(61460);
        header.SetLong(8);

        return header;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        if (!RecordFilter.Matches(BinaryRecord9.CreateHeader(), reader))
        {
            throw new System.FormatException("Not a valid JFIF Header");
        }

        GetBody().ReadFrom(reader);
        SetSize(BinaryHelper.ReadUInt32(reader));
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        // The body set earlier is replaced here, so a body passed to SetBody before writing does
        // not reach the output.
        SetBody(BinaryRecord9.CreateHeader().Build());
        GetBody().WriteTo(writer);
        BinaryHelper.WriteInt32(writer, GetSize());
    }
}
