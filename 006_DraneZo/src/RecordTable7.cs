/*
 * Reads and rebuilds a big-endian table made of a 4-byte header followed by 8-byte directory
 * entries. Each entry holds two 16-bit key parts and a 32-bit offset to its record data.
 * RecordTable7 is the read-only view: it decodes entries on demand and finds records by key
 * through a cursor. The nested RecordIndex is the editable side: it loads every record into a
 * dictionary keyed by ProtocolVersion when first needed, accepts added records, and writes the
 * header, the directory and the record data back out. CreateTable turns its bytes into a new
 * RecordTable7.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed partial class RecordTable7 : SegmentOwner, IRecordSource2<RangeSequence>
{
  public static int DefaultValue;

  /// <summary>
  /// The first header field. The entry count that iteration uses is the second field, at offset 2.
  /// </summary>
  public int GetRowCount() => this.Table.ReadUInt16(0);

  public int GetValueCount() => this.Table.ReadUInt16(2);

  /// <summary>
  /// The header is 4 bytes and each entry is 8, so index 2 starts at 20: its key parts sit at 20
  /// and 22 and its offset at 24.
  /// </summary>
  private static int GetEntryOffset(int index) => 4 + index * 8;

  public ProtocolVersion GetKeyAt(int index) => ProtocolVersion.Create(this.ReadFirstInt(index), this.ReadSecondInt(index));

  public int ReadFirstInt(int index) => this.Table.ReadUInt16(RecordTable7.GetEntryOffset(index));

  public int ReadSecondInt(int index) => this.Table.ReadUInt16(2 + RecordTable7.GetEntryOffset(index));

  public int ReadThirdInt(int index) => this.Table.ReadInt32Checked(4 + RecordTable7.GetEntryOffset(index));

  public ICursor<RangeSequence> GetEnumerator() => new RecordTable7.RecordEnumerator(this);

  public ICursor<RangeSequence> GetEnumerator(RecordTable7.IKeyMatcher matcher)
  {
    return new RecordTable7.RecordEnumerator(this, matcher);
  }

  /// <summary>
  /// Entries whose record read throws an IOException are skipped. Each remaining entry prints its
  /// stored offset and then its record, with a separator between entries and ']' after the last
  /// index.
  /// </summary>
  public string ToString()
  {
    RangeSequence item = null;
    StringBuilder stringBuilder = new StringBuilder(this.GetTagName());
    stringBuilder.Append(StringDecoder2.GetString(1580483097));
    for (int index = 0; index < this.GetValueCount(); ++index)
    {
      try
      {
        item = this.GetItem(index);
      }
      catch (IOException)
      {
        continue;
      }
      stringBuilder.Append(StringDecoder2.GetString(1580483117));
      stringBuilder.Append(string.Format(StringDecoder2.GetString(1580473118), this.ReadThirdInt(index)));
      stringBuilder.Append(StringDecoder2.GetString(1580483111));
      stringBuilder.Append(item);
      if (index < this.GetValueCount() - 1)
        stringBuilder.Append(StringDecoder2.GetString(1580483129));
      else
        stringBuilder.Append(']');
    }
    stringBuilder.Append(StringDecoder2.GetString(1580483123));
    return stringBuilder.ToString();
  }

  public RangeSequence GetItem(int index)
  {
    return (RangeSequence) RecordTable7.RecordIndex.ReadRecord(this.GetTable(), index).CreateValue();
  }

  public RangeSequence GetItem(int first, int second) => this.FindItem(ProtocolVersion.Create(first, second));

  /// <summary>
  /// Returns the first entry whose key matches the version, or null when none does.
  /// </summary>
  public RangeSequence FindItem(ProtocolVersion version)
  {
    ICursor<RangeSequence> cursor = this.GetEnumerator(new RecordTable7.KeyMatcher(version));
    return cursor.MoveNext() ? cursor.GetCurrent() : null;
  }

  internal sealed partial class RecordIndex : SegmentOwner.SegmentBase
  {
    private int entryCount;
    private Dictionary<ProtocolVersion, RangeSequence.ProviderFactoryBase> records;

    public static RecordTable7.RecordIndex Create(SortableKey key, ByteStreamWriter2 writer)
    {
      return new RecordTable7.RecordIndex(key, writer);
    }

    /// <summary>
    /// Dropping the dictionary and clearing the changed flag makes the next access reload the
    /// records from the source table.
    /// </summary>
    protected override void Reset()
    {
      this.records = null;
      this.SetChanged(false);
    }

    /// <summary>
    /// The bounds come from the entry count at offset 2 of the same table, so the directory is
    /// never read past its stated length.
    /// </summary>
    internal static RangeSequence.ProviderFactoryBase ReadRecord(BigEndianTable table, int index)
    {
      if (index < 0 || index >= RecordTable7.RecordIndex.GetRecordCount(table))
        throw new IndexOutOfRangeException(StringDecoder2.GetString(1580483582));
      int dis = table.ReadUInt16(RecordTable7.GetEntryOffset(index));
      int unknownConst = table.ReadUInt16(2 + RecordTable7.GetEntryOffset(index));
      int btDis = table.ReadInt32Checked(4 + RecordTable7.GetEntryOffset(index));
      ProtocolVersion version = ProtocolVersion.Create(dis, unknownConst);
      return RangeSequence.ProviderFactoryBase.Create(table, btDis, version);
    }

    private void LoadRecords(BigEndianTable table)
    {
      this.records = new Dictionary<ProtocolVersion, RangeSequence.ProviderFactoryBase>();
      // Dictionary.Add throws on a repeated key, so two entries with the same key pair make
      // loading fail.
      for (int count = RecordTable7.RecordIndex.GetRecordCount(table), index = 0; index < count; ++index)
      {
        RangeSequence.ProviderFactoryBase record = RecordTable7.RecordIndex.ReadRecord(table, index);
        this.records.Add(record.GetTargetObject(), record);
      }
    }

    /// <summary>
    /// Loading counts as a change, so a RecordIndex that has only been read is still marked
    /// changed.
    /// </summary>
    private Dictionary<ProtocolVersion, RangeSequence.ProviderFactoryBase> GetRecordMap()
    {
      if (this.records != null)
        return this.records;
      this.LoadRecords(this.GetSourceTable());
      this.SetChanged();
      return this.records;
    }

    private static int GetRecordCount(BigEndianTable table) => table == null ? 0 : table.ReadUInt16(2);

    public int GetRecordCount() => this.GetRecordMap().Count;

    /// <summary>
    /// The size is the header, plus 8 bytes per record, plus the absolute size of each record. The
    /// total is negated when any record reports a size of zero or less. For example, record sizes
    /// of 10 and -6 give 4 + 16 + 10 + 6 = 36, which is returned as -36.
    /// </summary>
    internal override int GetSize()
    {
      if (this.records == null || this.records.Count == 0)
        return 0;
      bool flag = false;
      int diffVal = 4 + this.records.Count * 8;
      foreach (RangeSequence.ProviderFactoryBase record in this.records.Values)
      {
        int num = record.GetSize();
        diffVal += Math.Abs(num);
        flag |= num <= 0;
      }
      return !flag ? diffVal : -diffVal;
    }

    internal override bool IsValid()
    {
      // False until the records are loaded, and after that true only when every record has
      // segments.
      if (this.records == null)
        return false;
      foreach (RangeSequence.ProviderFactoryBase record in this.records.Values)
      {
        if (!record.HasSegments())
          return false;
      }
      return true;
    }

    /// <summary>
    /// The records must already be loaded, since they are read here without loading. The directory
    /// follows the header, and record data starts right after the whole directory. Each entry's
    /// offset field points to where its record is written, and every record's written length moves
    /// the data position along. With 2 records, data starts at 4 + 16 = 20. A first record of 30
    /// bytes puts the second at 50, and the end offset is returned.
    /// </summary>
    internal override int Write(ByteStreamWriter2 writer)
    {
      // The first header field holds the separately set entry count, not the number of records.
      int num1 = writer.WriteUInt16BigEndian(0, this.GetEntryCount());
      int num2 = num1 + writer.WriteUInt16BigEndian(2, this.records.Count);
      int bOffset = num2;
      int num3 = num2 + this.records.Count * 8;
      foreach (RangeSequence.ProviderFactoryBase record in this.records.Values)
      {
        bOffset += writer.WriteUInt16BigEndian(bOffset, record.GetFirstValue());
        bOffset += writer.WriteUInt16BigEndian(bOffset, record.GetSecondValue());
        bOffset += writer.WriteUInt32BigEndian(bOffset, num3);
        num3 += record.Write((ByteStreamWriter2) writer.Skip(num3));
      }
      return num3;
    }

    protected override CachedValue CreateTable(BigEndianTable table)
    {
      return new RecordTable7(this.GetKey(), table);
    }

    public ICursor<RangeSequence.ProviderFactoryBase> GetRecords()
    {
      return new CollectionEnumerator<RangeSequence.ProviderFactoryBase>(this.GetRecordMap().Values);
    }

    public int GetEntryCount() => this.entryCount;

    public void SetEntryCount(int value) => this.entryCount = value;

    public RangeSequence.ProviderFactoryBase AddRecord(ProtocolVersion version, BigEndianTable table)
    {
      // The table's bytes are copied into a fresh buffer, so the record reads from its own copy
      // starting at offset 0. A version that is already present throws.
      ByteStreamWriter2 writer = ByteStreamWriter2.Create(table.Capacity());
      table.Write(writer);
      RangeSequence.ProviderFactoryBase record = RangeSequence.ProviderFactoryBase.Create((BigEndianTable) writer, 0, version);
      this.GetRecordMap().Add(version, record);
      return record;
    }

    public RangeSequence.ProviderFactoryBase AddRecord(ProtocolVersion version, CmapFormat format)
    {
      RangeSequence.ProviderFactoryBase record = RangeSequence.ProviderFactoryBase.Create(format, version);
      this.GetRecordMap().Add(version, record);
      return record;
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException when the version is absent.
    /// </summary>
    public RangeSequence.ProviderFactoryBase GetRecord(ProtocolVersion version) => this.GetRecordMap()[version];
  }

  private sealed class RecordEnumerator : ICursor<RangeSequence>
  {
    private int index;
    private RecordTable7.IKeyMatcher matcher;
    private RecordTable7 table;

    internal RecordEnumerator(RecordTable7 table) => this.table = table;

    internal RecordEnumerator(RecordTable7 table, RecordTable7.IKeyMatcher matcher)
    {
      this.matcher = matcher;
      this.table = table;
    }

    /// <summary>
    /// MoveNext never advances past a matching entry; only GetCurrent does. Without a matcher it
    /// only checks bounds, and with one it skips forward to the next entry whose key matches.
    /// </summary>
    public bool MoveNext()
    {
      if (this.matcher == null)
        return this.index < this.table.GetValueCount();
      while (this.index < this.table.GetValueCount())
      {
        if (this.matcher.Matches(this.table.GetKeyAt(this.index)))
          return true;
        ++this.index;
      }
      return false;
    }

    /// <summary>
    /// Calling MoveNext here means GetCurrent can be called alone in a loop. An IOException from
    /// reading the record is rethrown as an InvalidOperationException.
    /// </summary>
    public RangeSequence GetCurrent()
    {
      if (!this.MoveNext())
        throw new InvalidOperationException();
      try
      {
        int current = this.index;
        this.index = current + 1;
        return this.table.GetItem(current);
      }
      catch (IOException)
      {
        throw new InvalidOperationException(StringDecoder2.GetString(1580483490));
      }
    }

    /// <summary>
    /// The cursor moves forward only, so a new pass needs a new enumerator.
    /// </summary>
    public void Reset()
    {
      throw new NotSupportedException(StringDecoder2.GetString(1580483153));
    }
  }

  internal sealed class KeyMatcher : RecordTable7.IKeyMatcher
  {
    private ProtocolVersion version;

    public KeyMatcher(ProtocolVersion version) => this.version = version;

    /// <summary>
    /// Equality is decided by ProtocolVersion.EqualsVersion on the entry's two key parts.
    /// </summary>
    public bool Matches(ProtocolVersion other)
    {
      return this.version.EqualsVersion(other);
    }
  }

  internal interface IKeyMatcher
  {
    bool Matches(ProtocolVersion version);
  }
}
