/*
 * Holds a record header of nine 16-bit fields and moves it through the base class's ReadContent
 * and WriteContent hooks, which must use the same field order. Reading keeps six values and
 * discards three words. Writing puts the constants 1, 15 and 0 in those three positions, so a read
 * followed by a write doesn't keep their original values. BinaryReader and BinaryWriter work
 * little-endian, so the content is 18 bytes.
 */
using System.IO;

internal sealed class BinaryHeaderRecord : BinaryRecord10
{
    private ushort headerFlags;

    /// <summary>
    /// There is no setter; only ReadContent assigns this field.
    /// </summary>
    private ushort pageCount;

    private ushort pageSize;

    private short offsetX;

    private short offsetY;

    private short extent;

    internal ushort GetHeaderFlags()
    {
        return headerFlags;
    }

    internal void SetHeaderFlags(ushort val)
    {
        headerFlags = val;
    }

    internal ushort GetPageCount()
    {
        return pageCount;
    }

    internal ushort GetPageSize()
    {
        return pageSize;
    }

    internal void SetPageSize(ushort val)
    {
        pageSize = val;
    }

    internal short GetOffsetX()
    {
        return offsetX;
    }

    internal void SetOffsetX(short val)
    {
        offsetX = val;
    }

    internal short GetOffsetY()
    {
        return offsetY;
    }

    internal void SetOffsetY(short val)
    {
        offsetY = val;
    }

    internal short GetExtent()
    {
        return extent;
    }

    internal void SetExtent(short val)
    {
        extent = val;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        SetHeaderFlags(reader.ReadUInt16());
        pageCount = reader.ReadUInt16();
        // This word is discarded on read; WriteContent emits 1 in this position.
        reader.ReadUInt16();
        SetPageSize(reader.ReadUInt16());
        reader.ReadUInt16();
        reader.ReadUInt16();
        SetOffsetX(reader.ReadInt16());
        SetOffsetY(reader.ReadInt16());
        SetExtent(reader.ReadInt16());
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetHeaderFlags());
        writer.Write(GetPageCount());
        writer.Write((ushort)1);
        writer.Write(GetPageSize());
        writer.Write((ushort)15);
        writer.Write((ushort)0);
        writer.Write(GetOffsetX());
        writer.Write(GetOffsetY());
        writer.Write(GetExtent());
    }
}
