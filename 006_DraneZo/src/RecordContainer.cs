/*
 * Base for records holding a count-prefixed list of child records that subclasses create through
 * CreateChild. Writing emits the child count twice, then GetRecordType, then each child in order;
 * reading takes the count, discards the second field and tests the third. Parsed children are
 * appended to the current list.
 */
using System.Collections.Generic;
using System.IO;

internal abstract class RecordContainer : BinaryRecord10
{
    protected abstract BinaryRecord10 CreateChild();

    protected abstract ushort GetRecordType();

    private List<BinaryRecord10> children = new List<BinaryRecord10>();

    protected RecordContainer()
    {
    }

    public List<BinaryRecord10> GetChildren()
    {
        return children;
    }

    public void SetChildren(List<BinaryRecord10> value)
    {
        children = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        ushort count = reader.ReadUInt16();
        reader.ReadUInt16();
        // Marker 0xFFF0: each child's data is two 16-bit fields, widened to 32 bits each in a
        // memory buffer, so 4 input bytes become 8 before the children parse them; any other value
        // means children read straight from the stream.
        if (reader.ReadUInt16() == 0xFFF0)
        {
            using (var buffer = new MemoryStream())
            using (var writer = new BinaryWriter(buffer))
            {
                for (int i = 0; i < count; i++)
                {
                    writer.Write((uint)reader.ReadUInt16());
                    writer.Write((uint)reader.ReadUInt16());
                }
                // Rewinds so the expanded reader starts at the first widened pair.
                buffer.Seek(0L, SeekOrigin.Begin);
                using (var expanded = new BinaryReader(buffer))
                {
                    for (int i = 0; i < count; i++)
                    {
                        BinaryRecord10 child = CreateChild();
                        child.ReadFrom(expanded);
                        GetChildren().Add(child);
                    }
                }
            }
            return;
        }
        for (int i = 0; i < count; i++)
        {
            BinaryRecord10 child = CreateChild();
            child.ReadFrom(reader);
            GetChildren().Add(child);
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write((ushort)GetChildren().Count);
        writer.Write((ushort)GetChildren().Count);
        writer.Write(GetRecordType());
        foreach (BinaryRecord10 child in GetChildren())
        {
            child.WriteTo(writer);
        }
    }
}
