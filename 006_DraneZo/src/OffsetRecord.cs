using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Specifying the offset and the record count of tables in subclass
/// </summary>
/// <typeparam name="T0">The type of the sub offset record entry</typeparam>
internal sealed class RecordList2<T0> : TableBase
    where T0 : MatchComparer, new()
{
    private readonly List<T0> _recordEntries;

    /// <summary>
    /// Initializes a new instance of the class for a given start offset (in subclass)
    /// </summary>
    /// <param name="offset">The start offset</param>
    internal RecordList2(long offset)
        : base(offset)
    {
        this._recordEntries = new List<T0>();
    }

    /// <summary>
    /// Gets the record count
    /// </summary>
    internal int GetCount()
    {
        return this._recordEntries.Count;
    }

    /// <summary>
    /// Gets the subclass record entry in [index] position
    /// </summary>
    [IndexerName("ForRecord")]
    internal T0 this[int index]
    {
        get
        {
            return this._recordEntries[index];
        }
    }

    /// <summary>
    /// Return the record entries
    /// </summary>
    public T0[] ToArray()
    {
        return this._recordEntries.ToArray();
    }

    /// <summary>
    /// Reads a list of 16-bit offsets at the table start. Each entry is read at the table start
    /// plus its offset, and entries are appended in list order.
    /// </summary>
    public override void Read(BigEndianReader2 sfnt)
    {
        sfnt.bhfp(this.dlfx);
        List<ushort> indices = TableBase.dlga(sfnt);

        int i = 0;
        while (i < indices.Count)
        {
            T0 recordEntry = new T0();
            recordEntry.bjdi(this.dlfx + indices[i], sfnt);
            this._recordEntries.Add(recordEntry);
            i += 1;
        }
    }
}
