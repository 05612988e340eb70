/*
 * Reads and writes a header followed by child records. Read takes the subclass fields and the
 * header, then creates children until the header's payload length is used up. Write emits the
 * header and the children, then seeks back to rewrite the header with the real payload, so the
 * stream must support seeking.
 */
using System.Collections.Generic;
using System.IO;

internal abstract class SerializedContainer : RecordBase
{
    private List<RecordBase> children;
    private PackedHeaderRecord header;

    protected abstract void ReadFields(BinaryReader reader);

    protected abstract PackedHeaderRecord CreateHeader();

    protected abstract RecordBase CreateChild();

    internal SerializedContainer()
    {
        header = new PackedHeaderRecord();
        children = new List<RecordBase>();
    }

    internal List<RecordBase> GetChildren()
    {
        return children;
    }

    internal PackedHeaderRecord GetHeader()
    {
        return header;
    }

    internal void SetHeader(PackedHeaderRecord value)
    {
        header = value;
    }

    protected override void Read(BinaryReader reader)
    {
        ReadFields(reader);
        GetHeader().ReadFrom(reader);
        // A zero payload reads no children. The loop stops as soon as the position reaches or
        // passes end.
        long end = reader.BaseStream.Position + GetHeader().GetPayload();
        while (reader.BaseStream.Position < end)
        {
            RecordBase child = CreateChild();
            child.ReadFrom(reader);
            GetChildren().Add(child);
        }
    }

    protected override void Write(BinaryWriter writer)
    {
        SetHeader(CreateHeader());
        long start = writer.BaseStream.Position;
        GetHeader().WriteTo(writer);
        foreach (RecordBase child in GetChildren())
        {
            child.WriteTo(writer);
        }

        long end = writer.BaseStream.Position;
        writer.BaseStream.Position = start;
        // This assumes an 8-byte header: 8 header bytes plus 24 bytes of children give end − start
        // = 32 and a payload of 24. The rewritten header must keep that same size.
        GetHeader().SetPayload(end - start - 8L);
        GetHeader().WriteTo(writer);
        writer.BaseStream.Position = end;
    }
}
