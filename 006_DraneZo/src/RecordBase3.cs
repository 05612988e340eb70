/*
 * Base for records read from a big-endian stream. Load seeks to the given offset, reads the kind,
 * a flag header, a list of sizes and an optional index. It then hands the sizes and the stream to
 * the subclass's ReadBody and marks the record loaded. ReadNode reads a named entry in place and
 * throws when its checksum is zero.
 */
using System.Collections.Generic;
using System.Text;

abstract class RecordBase3
{
    abstract internal void ReadBody(List<ushort> sizes, BigEndianReader data);

    protected uint offset;
    protected ushort kind;
    protected PackedFlags  header;
    protected ushort index;
    public bool isLoaded = false;

    protected List<NamedEntry2> items = new List<NamedEntry2>();

    protected RecordBase3()
    {
    }

    public uint GetOffset() { return offset; }

    public ushort GetKind() { return kind; }

    public PackedFlags  GetHeader() { return header; }

    public ushort GetIndex() { return index; }

    public List<NamedEntry2> GetItems() { return items; }

    internal void Load(long idx, BigEndianReader data)
    {
        offset = (uint)idx;
        data.Seek(offset);
        kind = data.ReadUInt16();
        header = new PackedFlags (data.ReadUInt16());
      
        List<ushort> sizes = BinaryRecordBase.ReadUShortList(data);

        // The index is read from the stream only when the header flag is set; otherwise it is
        // NO_SUBSECTION (65535).
        index = header.HasFlag16() ? data.ReadUInt16() : NO_SUBSECTION;
         
        ReadBody(sizes, data);

        // isLoaded is set only after ReadBody returns, so a body that throws leaves it false.
        isLoaded = true;
    }

    internal static T ReadNode<T>(T section, BigEndianReader data) where T : NamedEntry2
    {
        if (section.GetChecksum() == 0)
            throw new BindingException(StringDecoder2.GetString(1580478752));

        (section as BinaryRecordBase).ReadFrom(data);
        return section;
    }

    const ushort NO_SUBSECTION = 65535;
}
