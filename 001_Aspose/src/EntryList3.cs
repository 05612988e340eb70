/*
 * Keeps RecordBuffer entries in an ArrayList sorted ascending by their tfh() key, with
 * binary-search lookup and sorted insertion; the scans and searches rely on that order. It also
 * exposes the keys as an int array, carries a ShadingOptions created on first request, and can
 * rebuild its entries from another list.
 */
using System.Collections;
using System.Runtime.CompilerServices;

internal sealed class EntryList3 : hxu
{
  /// <summary>
  /// Must stay sorted ascending by tfh() with no duplicate keys. Adding entries only through
  /// GetOrAddEntry keeps it that way.
  /// </summary>
  internal ArrayList entries = new ArrayList();
  internal ShadingOptions shading;
  internal bool isMarked;

  [SpecialName]
  public int Count() => this.entries.Count;

  public int GetValueAt(int index) => ((RecordBuffer) this.entries[index]).tfh();

  public IAttemptTracker Sheet() => new IntArrayEnumerator(this);

  [SpecialName]
  public bool IsHidden() => false;

  public int[] Columns()
  {
    int[] values = new int[this.entries.Count];
    for (int index = 0; index < values.Length; ++index)
      values[index] = ((RecordBuffer) this.entries[index]).tfh();
    return values;
  }

  internal ShadingOptions GetOrCreateExtra()
  {
    if (this.shading == null)
      this.shading = new ShadingOptions();
    return this.shading;
  }

  /// <summary>
  /// Copies the mark and rebuilds the list from new RecordBuffer objects. Each is created with the
  /// source key and then handed the source entry through tfh, so the two lists hold no common entry
  /// objects. Shading is not copied.
  /// </summary>
  internal void CopyFrom(EntryList3 other)
  {
    this.isMarked = other.isMarked;
    this.entries = new ArrayList(other.entries.Count);
    for (int index = 0; index < other.entries.Count; ++index)
    {
      RecordBuffer sourceEntry = (RecordBuffer) other.entries[index];
      RecordBuffer copy = new RecordBuffer(sourceEntry.tfh());
      this.entries.Add((object) copy);
      copy.tfh(sourceEntry);
    }
  }

  internal int LastValue() => this.entries.Count == 0 ? 0 : ((RecordBuffer) this.entries[this.entries.Count - 1]).tfh();

  internal int FirstValue() => this.entries.Count == 0 ? 0 : ((RecordBuffer) this.entries[0]).tfh();

  internal bool HasEntries() => this.entries.Count != 0;

  /// <summary>
  /// Returns the index of the first entry whose key lies in [start, end]. Keys {2,5,9}: the range
  /// 4..6 gives 1, while 6..8 stops at 9 and gives -1.
  /// </summary>
  internal int IndexOfRange(int start, int end)
  {
    if (this.entries.Count == 0)
      return -1;
    for (int index = 0; index < this.entries.Count; ++index)
    {
      RecordBuffer entry = (RecordBuffer) this.entries[index];
      if (entry.tfh() > end)
        return -1;
      if (entry.tfh() >= start)
        return index;
    }
    return -1;
  }

  internal RecordBuffer FindEntry(int value)
  {
    if (this.entries.Count == 0)
      return (RecordBuffer) null;
    int low = 0;
    int high = this.entries.Count - 1;
    int middle = 0;
    // The last entry is checked first, so a value above the largest key returns null without a
    // search.
    RecordBuffer entry = (RecordBuffer) this.entries[high];
    if (entry.tfh() == value)
      return entry;
    if (entry.tfh() < value)
      return (RecordBuffer) null;
    do
    {
      middle = (low + high) / 2;
      entry = (RecordBuffer) this.entries[middle];
      if (entry.tfh() == value)
        return entry;
      if (entry.tfh() < value)
        low = middle + 1;
      else
        high = middle - 1;
    }
    while (low <= high);
    return (RecordBuffer) null;
  }

  internal RecordBuffer GetEntryAt(int index) => (RecordBuffer) this.entries[index];

  internal int IndexOfValue(int value) => agw.tdd((hxu) this, value, 0);

  /// <summary>
  /// Returns a record only when the lookup on that row's entry leaves bwab equal to column. In that
  /// case bwab is decremented and written back at the returned position. Otherwise, or when no
  /// entry has the row, the result is null.
  /// </summary>
  internal CellRecord4 ExtractRange(int row, int column)
  {
    RecordBuffer entry = this.FindEntry(row);
    if (entry != null)
    {
      CellRecord4 record = new CellRecord4(column);
      int position = entry.tfh(record, -1, (short) -1, false, true);
      if (record.bwab == column)
      {
        --record.bwab;
        entry.tfh(position, record);
        return record;
      }
    }
    return (CellRecord4) null;
  }

  internal RecordBuffer GetOrAddEntry(int value)
  {
    if (this.entries.Count == 0)
    {
      RecordBuffer entry = new RecordBuffer(value);
      this.entries.Add((object) entry);
      return entry;
    }
    int low = 0;
    int high = this.entries.Count - 1;
    int middle = 0;
    // A value above the last key is appended without searching.
    RecordBuffer current = (RecordBuffer) this.entries[high];
    if (current.tfh() == value)
      return current;
    if (current.tfh() < value)
    {
      RecordBuffer appended = new RecordBuffer(value);
      this.entries.Add((object) appended);
      return appended;
    }
    do
    {
      middle = (low + high) / 2;
      current = (RecordBuffer) this.entries[middle];
      if (current.tfh() == value)
        return current;
      if (current.tfh() < value)
        low = middle + 1;
      else
        high = middle - 1;
    }
    while (low <= high);
    // When the value is not found, middle is the last probe: insert after it when its key is
    // smaller, otherwise at its place. Keys {2,5,9}, value 6: the probes are 5 and then 9, and
    // since 9 > 6 the insert goes at 2, giving {2,5,6,9}.
    RecordBuffer inserted = new RecordBuffer(value);
    if (current.tfh() < value)
      this.entries.Insert(middle + 1, (object) inserted);
    else
      this.entries.Insert(middle, (object) inserted);
    return inserted;
  }
}
