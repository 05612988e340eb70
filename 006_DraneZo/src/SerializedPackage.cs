/*
 * Serializes a header followed by a list of declarations. Reading takes the declaration count and
 * a checking mode from the header, and writing emits the header and then every listed record.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class SerializedPackage : RecordBase
{
    private Header3 header = new Header3();

    private List<Declaration> records = new List<Declaration>();

    public SerializedPackage()
    {
    }

    public Header3 GetHeader()
    {
        return header;
    }

    public void SetHeader(Header3 value)
    {
        header = value;
    }

    public List<Declaration> GetRecords()
    {
        return records;
    }

    public void SetRecords(List<Declaration> value)
    {
        records = value;
    }

    protected override void ReadBody(BinaryReader br)
    {
        GetHeader().Read(br);
        ushort num = GetHeader().GetInfo().GetCounts().GetCount();
        // Declarations are read through a CheckedStream over the same base stream, with checking
        // on when the header's flags are above zero, and are appended to the existing list.
        CheckedStream br2 = new CheckedStream(br.BaseStream, header.GetInfo().GetCounts().GetFlags() > 0);
        for (int i = 0; i < num; i++)
        {
            Declaration declaration = new Declaration();
            declaration.Read(br2);
            GetRecords().Add(declaration);
        }
    }

    protected override void WriteBody(BinaryWriter bw)
    {
        GetHeader().Write(bw);
        foreach (Declaration item in GetRecords())
        {
            item.Write(bw);
        }
    }
}
