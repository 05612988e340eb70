/*
 * Reads an object body holding a 16-bit record count followed by that many descriptor records.
 * GetSignatureGuid identifies the object through a fixed Guid built from StringTable.
 */
using System;

internal sealed class RecordSet : AsfObjectBase
{
    private ushort _count;
    private AsfDescriptorRecord[] _items;

    public static readonly Guid SignatureGuid = new Guid(StringTable.GetTagName(-510351397));

    public override Guid GetSignatureGuid()
    {
        return SignatureGuid;
    }

    public ushort GetCount()
    {
        return _count;
    }

    private void SetCount(ushort value)
    {
        _count = value;
    }

    public AsfDescriptorRecord[] GetItems()
    {
        return _items;
    }

    private void SetItems(AsfDescriptorRecord[] value)
    {
        _items = value;
    }

    /// <summary>
    /// The count is read first and sizes the array, so it allows at most 65535 records. A count of
    /// 0 gives an empty array, and each record is read in order with AsfDescriptorRecord.Read.
    /// </summary>
    protected override void ReadEntries(BinaryStreamReader reader)
    {
        SetCount(reader.ReadUInt16());
        var items = new AsfDescriptorRecord[GetCount()];
        for (var i = 0; i < items.Length; i++)
        {
            items[i] = AsfDescriptorRecord.Read(reader);
        }

        SetItems(items);
    }
}
