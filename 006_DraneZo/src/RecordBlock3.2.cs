/*
 * Reads and writes a fixed 513-byte block. The block holds an offset table and ShortRecord entries
 * packed from the start, then zero padding, then a 16-bit entry count in the last two bytes. The
 * offset table holds one more entry than there are records. Writing checks both that relation and
 * the stored count before emitting anything.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordBlock3 : RecordBase
{
    private short count;
    private readonly List<ShortRecord> records = new List<ShortRecord>();
    private readonly List<long> offsets = new List<long>();

    public RecordBlock3()
    {
    }

    internal List<ShortRecord> GetRecords()
    {
        return records;
    }

    internal List<long> GetOffsets()
    {
        return offsets;
    }

    internal short GetCount()
    {
        return count;
    }

    internal void SetCount(short value)
    {
        count = value;
    }

    protected override void ReadPayload(BinaryReader reader)
    {
        // The count sits after the padded area, so it is read first by jumping 511 bytes ahead.
        // Stepping back 513 bytes, the 511 plus the two count bytes, returns to the block start.
        reader.BaseStream.Position += 511L;
        SetCount(BinaryHelper.ReadInt16(reader));
        reader.BaseStream.Position -= 513L;
        // The inclusive bound reads count + 1 offsets, for example 4 offsets for 3 records.
        for (short i = 0; i <= GetCount(); i++)
        {
            GetOffsets().Add(BinaryHelper.ReadOffset(reader));
        }
        for (short i = 0; i < GetCount(); i++)
        {
            ShortRecord record = new ShortRecord();
            record.Read(reader);
            GetRecords().Add(record);
        }
    }

    protected override void WritePayload(BinaryWriter writer)
    {
        if (GetOffsets().Count - 1 != GetRecords().Count)
        {
            throw new Exception(StringTable5.Lookup(-843757939));
        }
        if (GetRecords().Count != GetCount())
        {
            throw new Exception(StringTable5.Lookup(-843757939));
        }
        long start = writer.BaseStream.Position;
        foreach (long offset in GetOffsets())
        {
            BinaryHelper.WriteOffset(writer, offset);
        }
        foreach (ShortRecord record in GetRecords())
        {
            record.Write(writer);
        }
        short size = (short)(writer.BaseStream.Position - start);
        // The table and records must fit in 511 bytes. For example, with a size of 400, 111 zero
        // bytes are written before the count.
        if (size <= 511)
        {
            writer.Write(new byte[511 - size]);
        }
        else
        {
            throw new Exception(StringTable5.Lookup(-843757927));
        }
        BinaryHelper.WriteInt16(writer, GetCount());
    }
}
