/*
 * Reads and writes a record whose payload values are 64-bit integers and whose entries are
 * SubRecord items, each held to a fixed slot of four bytes set by both constructors. The base
 * RecordBase4 drives reading and writing through the four overrides below.
 */
using System.Collections.Generic;
using System.IO;

// ReSharper disable once CheckNamespace
internal sealed class TransformRecord2 : RecordBase4
{
    public TransformRecord2(long size) : base(size)
    {
        SetItemSize(4L);
    }

    public TransformRecord2()
    {
        SetItemSize(4L);
    }

    internal List<long> GetLongList()
    {
        return LongItems;
    }

    internal List<RecordBase> GetNstList()
    {
        return Records;
    }

    /// <inheritdoc />
    protected override object ReadPayload(BinaryReader reader)
    {
        return BinaryHelper.ReadInt64(reader);
    }
    
    /// <inheritdoc />
    protected override object ReadEntry(BinaryReader reader)
    {
        var offsetBegin = reader.BaseStream.Position;
        var nodeTextRepresentationLength = new SubRecord();
        nodeTextRepresentationLength.Read(reader);
        // Moves to the start of the next slot whatever SubRecord.Read consumed, so each entry
        // spans exactly GetItemSize bytes; an entry read from position 100 leaves the stream at
        // 104.
        reader.BaseStream.Position = offsetBegin + GetItemSize();
        return nodeTextRepresentationLength;
    }

    /// <inheritdoc />
    protected override void WritePayload(BinaryWriter writer, object item)
    {
        BinaryHelper.WriteInt64(writer, (long)item);
    }

    /// <inheritdoc />
    protected override void WriteEntry(BinaryWriter writer, object item)
    {
        var container = (SubRecord)item;
        container.Write(writer);
    }
}
