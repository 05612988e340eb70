/*
 * Reads an ASF object that holds a counted list of codec entries. It skips 16 bytes, reads a
 * 32-bit count, then reads that many codec records in sequence and stores them as an array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemList : AsfObjectBase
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

    public AsfCodecInfo[] Items()
    {
        return entries;
    }

    private void SetItems(AsfCodecInfo[] value)
    {
        entries = value;
    }

    private AsfCodecInfo[] entries;

    protected override void ReadItems(BinaryStreamReader reader)
    {
        reader.SkipBytes(16L);
        SetIndex(reader.ReadUInt32());
        List<AsfCodecInfo> items = new List<AsfCodecInfo>();
        // With a count of 0, the loop runs no times and the result is an empty array.
        for (uint i = 0; i < Index(); i++) items.Add(AsfCodecInfo.FromReader(reader));
        SetItems(items.ToArray());
    }
}
