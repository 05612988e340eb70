/*
 * Reads and writes a block made of TimedRecord headers followed by optional bodies. ReadContent
 * first reads recordCount headers. It then goes over them again, and for each header whose options
 * have flag B set and a positive timestamp, it chooses an owner object by entry kind and reads
 * that owner's body from the same reader. WriteContent writes every header, then the owner of each
 * record with flag B set, in header order.
 */
using System.Collections.Generic;
using System.IO;

#nullable disable

internal sealed class RecordBlock : BinaryRecord10
{
    private byte[] payload;

    private int recordCount;

    private List<TimedRecord> records = new List<TimedRecord>();

    /// <summary>
    /// Only count is kept; it fixes how many headers ReadContent reads, and the parameterless
    /// constructor leaves it at 0.
    /// </summary>
    public RecordBlock(int size, int count)
    {
        recordCount = count;
    }

    public RecordBlock()
    {
    }

    public List<TimedRecord> GetRecords()
    {
        return records;
    }

    public byte[] GetPayload()
    {
        return payload;
    }

    public void SetPayload(byte[] data)
    {
        payload = data;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        _ = reader.BaseStream.Position;
        for (int i = 0; i < recordCount; i++)
        {
            // All headers are read before any body because the bodies follow the whole header list
            // in the stream.
            TimedRecord record = new TimedRecord();
            record.ReadFrom(reader);
            GetRecords().Add(record);
        }
        foreach (TimedRecord item in GetRecords())
        {
            if (item.GetOptions().GetFlagB() && item.GetTimestamp() > 0)
            {
                switch (item.GetOptions().GetKind())
                {
                    case CacheEntry3.EntryKind.HostFactory:
                        item.GetOptions().SetOwner(new DefaultHostFactory());
                        break;
                    case CacheEntry3.EntryKind.RecordType:
                        item.GetOptions().SetOwner(new BinaryRecordType());
                        break;
                    case CacheEntry3.EntryKind.FontEngine:
                        item.GetOptions().SetOwner(new DefaultFontEngine());
                        break;
                    case CacheEntry3.EntryKind.Table:
                        item.GetOptions().SetOwner(new TableChunk());
                        break;
                    default:
                        // Any other kind gets a FixedByteBlock built from the timestamp cast to
                        // int.
                        item.GetOptions().SetOwner(new FixedByteBlock((int)item.GetTimestamp()));
                        break;
                }
                // The owner chosen above reads its body straight after the previous one, so the
                // owner types must match the stream's body order.
                item.GetOptions().GetOwner().ReadFrom(reader);
            }
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        TimedRecord current;
        foreach (TimedRecord item in GetRecords())
        {
            item.WriteTo(writer);
        }
        // Bodies are written only after every header, in the same record order, so the read pass
        // meets them where it expects.
        foreach (TimedRecord item2 in GetRecords())
        {
            if (!item2.GetOptions().GetFlagB())
            {
                continue;
            }
            current = item2;
            if (current.GetOptions().GetOwner() != null)
            {
                current.GetOptions().GetOwner().WriteTo(writer);
            }
        }
    }
}
