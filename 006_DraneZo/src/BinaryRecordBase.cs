/*
 * Base for records read from a big-endian reader. Each subclass implements Read, and ReadRecord
 * calls it only after checking that the checksum seeded by a constructor is nonzero. Static
 * helpers read fixed-count or count-prefixed collections of 16-bit values.
 */
using System.Collections.Generic;
using System.Text;

internal abstract class BinaryRecordBase
{
    protected uint Checksum;
    internal abstract void Read(BigEndianReader reader);

    protected BinaryRecordBase(long offset)
    {
        // The checksum is the offset truncated to its low 32 bits.
        this.Checksum = (uint)offset;
    }

    protected BinaryRecordBase(long offset, long previous)
    {
        // A zero previous value throws before the checksum is set; otherwise the checksum is the
        // low 32 bits of offset plus previous.
        if (previous == 0)
        {
            throw new BindingException(StringDecoder2.GetString(1580478752));
        }

        this.Checksum = (uint)(offset + previous);
    }

    public uint GetChecksum()
    {
        return this.Checksum;
    }

    internal static Dictionary<string, long> ReadStringLongDictionary(int count, BigEndianReader reader)
    {
        Dictionary<string, long> dictionary = new Dictionary<string, long>();
        for (int i = 0; i < count; i++)
        {
            // Each entry is a four-character ASCII key followed by a 16-bit value widened to long;
            // a repeated key makes Dictionary.Add throw.
            string key = reader.ReadAscii(4);
            long value = reader.ReadUInt16();
            dictionary.Add(key, value);
        }

        return dictionary;
    }

    internal static List<ushort> ReadUShortList(BigEndianReader reader)
    {
        // A 16-bit count prefix comes first, then that many 16-bit values.
        ushort count = reader.ReadUInt16();
        List<ushort> list = new List<ushort>((int)count);
        for (int i = 0; i < count; i++)
        {
            ushort value = reader.ReadUInt16();
            list.Add(value);
        }

        return list;
    }

    internal static T ReadRecord<T>(T record, BigEndianReader reader) where T : BinaryRecordBase
    {
        // A zero checksum, for example from offset 0, throws before any bytes are read.
        if (record.GetChecksum() == 0U)
        {
            throw new BindingException(StringDecoder2.GetString(1580478752));
        }

        record.Read(reader);
        return record;
    }

    internal static List<SetType> CreateEmptyList<SetType, RuleTableType>(BigEndianReader reader)
        where SetType : new()
        where RuleTableType : BinaryRecordBase
    {
        List<SetType> list = new List<SetType>();
        return list;
    }
}
