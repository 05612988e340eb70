using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemList : TelraraObjectBase
{
    public static readonly Guid TypeId = new Guid(StringTable.GetTagName(-510353407));

    [SpecialName]
    public override Guid GetTypeGuid()
    {
        return TypeId;
    }

    public uint Index()
    {
        return index;
    }

    private void SetIndex(uint value)
    {
        index = value;
    }

    private uint index;

    public TelraraCodecInfo[] Items()
    {
        return entries;
    }

    private void SetItems(TelraraCodecInfo[] value)
    {
        entries = value;
    }

    private TelraraCodecInfo[] entries;

    protected override void ReadItems(BinaryStreamReader reader)
    {
        reader.SkipBytes(16L);
        SetIndex(reader.ReadUInt32());
        List<TelraraCodecInfo> items = new List<TelraraCodecInfo>();
        for (uint i = 0; i < Index(); i++) items.Add(TelraraCodecInfo.FromReader(reader));
        SetItems(items.ToArray());
    }
}
