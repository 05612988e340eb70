/*
 * Holds one entry made of a leading value and a list of unsigned values, read from and written to
 * the container in 2-byte or 4-byte width as isLongOffsetValues selects.
 */
using System.IO;
using GalnoRas.Metadata.Common;

internal sealed class OffsetArrayEntry : BinaryRecord2
{
    private uint timestamp;
    private IReadOnlyList<uint> byteOffsets;
    private readonly bool isLongOffsetValues;

    internal OffsetArrayEntry(BinaryRecord2 t, bool isLongOffsetValues)
        : base(t)
    {
        this.isLongOffsetValues = isLongOffsetValues;
    }

    /// <summary>
    /// For writing, the offset argument becomes the leading value and the timestamp argument
    /// becomes the single list item.
    /// </summary>
    internal OffsetArrayEntry(uint offset, uint timestamp, string name, bool isLongOffsetValues, MetadataBoxContainer writer)
        : base(0L, 0L, name, false, writer)
    {
        this.isLongOffsetValues = isLongOffsetValues;
        SetTimestamp(offset);

        var byteOffsets = new ReadOnlyList<uint>();
        byteOffsets.AddItem(timestamp);
        SetByteOffsets(byteOffsets);
        SetValueType(true);
    }

    public uint GetEntryValue()
    {
        return this.timestamp;
    }

    private void SetTimestamp(uint timestamp)
    {
        this.timestamp = timestamp;
    }

    public IReadOnlyList<uint> GetValueList()
    {
        return this.byteOffsets;
    }

    private void SetByteOffsets(IReadOnlyList<uint> offsets)
    {
        this.byteOffsets = offsets;
    }

    protected override void ReadContent()
    {
        base.ReadContent();

        VideoSource.Seek(DataOffset, SeekOrigin.Begin);
        // Layout at DataOffset: the leading value (4 bytes if long, else 2), a 2-byte count, then
        // that many values of the same width; e.g. two short values take 2+2+4 = 8 bytes.
        SetTimestamp(this.isLongOffsetValues ? Writer.ReadUInt32(VideoSource, 4) : Writer.ReadUInt16(VideoSource, 2));
        var offsets = new ReadOnlyList<uint>();
        var count = Writer.ReadUInt16(VideoSource, 2);
        for (int i = 0; i < count; i++)
        {
            offsets.AddItem(this.isLongOffsetValues ? Writer.ReadUInt32(VideoSource, 4) : Writer.ReadUInt16(VideoSource, 2));
        }

        SetByteOffsets(offsets);
    }

    protected override void WriteContent(Stream source)
    {
        if (this.isLongOffsetValues)
        {
            Writer.WriteUInt32(source, GetEntryValue());
        }
        else
        {
            // In short mode values are cast to ushort, so only their low 16 bits are written; the
            // count is always written as 2 bytes.
            Writer.WriteUInt16(source, (ushort)GetEntryValue());
        }
        Writer.WriteUInt16(source, (ushort)GetValueList().Count);

        for (int i = 0; i < GetValueList().Count; i++)
        {
            if (this.isLongOffsetValues)
            {
                Writer.WriteUInt32(source, GetValueList()[i]);
            }
            else
            {
                Writer.WriteUInt16(source, (ushort)GetValueList()[i]);
            }
        }
    }
}
