/*
 * Reads and writes a binary block made of a directory followed by a record table. Reading checks
 * the header against CreateHeader's template. Writing patches the directory after the table is
 * written.
 */
using System;
using System.IO;

internal sealed class TableSerializer : BinaryRecord10 {
    private RecordBlock table;
    private PackedHeader3 directory = new PackedHeader3();

    public TableSerializer() {
    }

    public PackedHeader3 GetDirectory() { return directory; }
    public void SetDirectory(PackedHeader3 value) { directory = value; }

    public RecordBlock GetTable() { return table; }
    public void SetTable(RecordBlock value) { table = value; }

    public static RecordFilter CreateHeader()
    {
        RecordFilter result = new RecordFilter();
        result.SetSecondShort(3);
        result.SetInt(61729);
        return result;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        if (!RecordFilter.Matches(CreateHeader(), reader))
        {
            throw new FormatException(StringDecoder2.GetString(1579472781));
        }
        GetDirectory().ReadFrom(reader);
        // The table's size comes from the directory's Extra and Mid values, so the directory must
        // be read first.
        SetTable(new RecordBlock((int)GetDirectory().GetExtra(), (int)GetDirectory().GetMid()));
        GetTable().ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        SetDirectory(CreateHeader().Build());
        GetDirectory().SetMid((short)GetTable().GetRecords().Count);
        // The directory is written twice: first as a placeholder, then after seeking back with
        // Extra set to the bytes written minus 8. For example, start 100 and end 160 give 52. This
        // needs a seekable stream, and both directory writes must take the same size.
        long position = writer.BaseStream.Position;
        GetDirectory().WriteTo(writer);
        GetTable().WriteTo(writer);
        long position2 = writer.BaseStream.Position;
        writer.BaseStream.Position = position;
        GetDirectory().SetExtra(position2 - position - 8);
        GetDirectory().WriteTo(writer);
        writer.BaseStream.Position = position2;
    }
}
