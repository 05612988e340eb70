/// <summary>
/// Reads a length-prefixed block of SprmEntry records, parsing entries until the stream passes the
/// stated byte count and keeping none of them; writing emits only a zero length.
/// </summary>
internal sealed class ItemListSerializer2 : BinaryRecord10
{
    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        uint size = reader.ReadUInt32();
        long end = reader.BaseStream.Position + size;
        while (reader.BaseStream.Position < end)
        {
            SprmEntry entry = new SprmEntry();
            entry.ReadFrom(reader);
        }
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        writer.Write(0);
    }
}
