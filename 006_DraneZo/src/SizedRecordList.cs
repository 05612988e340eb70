/*
 * Reads and writes a size-bounded record: ReadBody reads a count and then sub-records until
 * GetSize() bytes from the start of the body are consumed, and WriteBody writes the count, unless
 * omitCount is set, followed by each sub-record. RecalculateSize rebuilds size from the
 * sub-records, so size must be set before ReadBody and recalculated after items change.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A record holding a count and a list of sub-records, with its size in bytes.
/// </summary>
internal sealed class SizedRecordList : RecordBase
{
    /// <summary>
    /// When true, WriteBody skips the count, while ReadBody still always reads one.
    /// </summary>
    internal bool omitCount;
    private int count;
    private int size;
    private List<SubRecord> items = new List<SubRecord>();

    public SizedRecordList()
    {
    }

    internal List<SubRecord> GetItems()
    {
        return items;
    }

    internal int GetCount()
    {
        return count;
    }

    internal void SetCount(int value)
    {
        count = value;
    }

    internal int GetSize()
    {
        return size;
    }

    internal void SetSize(int value)
    {
        size = value;
    }

    protected override void ReadBody(BinaryReader reader)
    {
        // end is fixed before the count is read, so size includes the count; a sub-record that
        // runs past end is still added, and the loop then stops.
        long end = reader.BaseStream.Position + GetSize();
        SetCount(BinaryHelper.dust(reader));
        while (reader.BaseStream.Position < end)
        {
            SubRecord record = new SubRecord();
            record.__n2e989c95ad6d181aa354ae13(reader);
            GetItems().Add(record);
        }
    }

    protected override void WriteBody(BinaryWriter writer)
    {
        if (!omitCount)
        {
            BinaryHelper.dusw(writer, GetCount());
        }
        foreach (SubRecord record in GetItems())
        {
            record.__nb1df53e9ec9c7f113e06fdf1(writer);
        }
    }

    /// <summary>
    /// Compares count, size, item total and each item's Equals in order; omitCount is not compared.
    /// </summary>
    public override bool Equals(object obj)
    {
        SizedRecordList other = obj as SizedRecordList;
        if (other == null)
        {
            return false;
        }
        if (GetCount() != other.GetCount())
        {
            return false;
        }
        if (GetSize() != other.GetSize())
        {
            return false;
        }
        if (GetItems().Count != other.GetItems().Count)
        {
            return false;
        }
        for (int i = 0; i < GetItems().Count; i++)
        {
            if (!GetItems()[i].Equals(other.GetItems()[i]))
            {
                return false;
            }
        }
        return true;
    }

    internal void RecalculateSize()
    {
        // Starts at 2 and adds each record's fenb(), e.g. records of 6 and 10 give 18; omitCount
        // is not taken into account.
        SetSize(2);
        foreach (SubRecord record in GetItems())
        {
            SetSize(GetSize() + record.fenb());
        }
    }
}
