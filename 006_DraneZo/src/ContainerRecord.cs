/*
 * Base for binary records made of a header followed by a run of child records; subclasses supply
 * their own fields, the header and the child factory. Reading treats the header's extra value as
 * the byte length of the children. Writing emits the header and the children, then seeks back to
 * rewrite the header with the measured length.
 */
using System.Collections.Generic;
using System.IO;

internal abstract class ContainerRecord : BinaryRecord10
{
    private List<BinaryRecord10> children;

    private PackedHeader3 header;

    protected abstract void ReadFields(BinaryReader reader);

    protected abstract PackedHeader3 CreateHeader();

    protected abstract BinaryRecord10 CreateChild();

    internal ContainerRecord()
    {
        header = new PackedHeader3();
        children = new List<BinaryRecord10>();
    }

    internal List<BinaryRecord10> GetChildren()
    {
        return children;
    }

    internal PackedHeader3 GetHeader()
    {
        return header;
    }

    internal void SetHeader(PackedHeader3 value)
    {
        header = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        ReadFields(reader);
        GetHeader().ReadFrom(reader);
        // Children are read until the stream reaches this end, so an extra of zero yields no
        // children.
        long end = reader.BaseStream.Position + GetHeader().GetExtra();
        while (reader.BaseStream.Position < end)
        {
            BinaryRecord10 child = CreateChild();
            child.ReadFrom(reader);
            GetChildren().Add(child);
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        SetHeader(CreateHeader());
        long position = writer.BaseStream.Position;
        GetHeader().__nc8fb41e595cffe61f801d7f9(writer);
        foreach (BinaryRecord10 child in GetChildren())
        {
            child.__nc8fb41e595cffe61f801d7f9(writer);
        }
        long position2 = writer.BaseStream.Position;
        writer.BaseStream.Position = position;
        // Example: a header written at 100 with children ending at 160 stores 52, the span after
        // an 8-byte header; the stream is then returned to 160 so later writes continue after the
        // children.
        GetHeader().SetExtra(position2 - position - 8);
        GetHeader().__nc8fb41e595cffe61f801d7f9(writer);
        writer.BaseStream.Position = position2;
    }
}
