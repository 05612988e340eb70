/*
 * Reads an index table at the base offset dmwc. The data is read in a fixed order: a primary
 * ushort list through dmwf, a count-prefixed tail list, a secondary list through dmwf, then a
 * count-prefixed list of IndexEntry pairs. The entries and the tail count go last to fxf.bsog. The
 * primary and secondary getters need ReadData to run first, because those lists are null until
 * then.
 */
using System.Collections.Generic;

internal sealed class IndexTable : IndexTableBase
{
  private List<ushort> primaryIndices;
  private List<ushort> secondaryIndices;
  private readonly List<ushort> tailIndices = new List<ushort>();
  private readonly List<IndexEntry> entries = new List<IndexEntry>();

  internal IndexTable(long offset)
    : base(offset)
  {
  }

  internal int GetPrimaryIndexCount() => this.primaryIndices.Count;

  internal ushort[] GetPrimaryIndices() => this.primaryIndices.ToArray();

  /// <summary>
  /// Returns one more than the values held, matching the stored count. A stored count of 4 reads 3
  /// values, and this returns 4.
  /// </summary>
  internal int GetTailIndexCount() => this.tailIndices.Count + 1;

  internal ushort[] GetTailIndices() => this.tailIndices.ToArray();

  internal int GetSecondaryIndexCount() => this.secondaryIndices.Count;

  internal ushort[] GetSecondaryIndices() => this.secondaryIndices.ToArray();

  internal int GetEntryCount() => this.entries.Count;

  internal IndexEntry[] GetEntries() => this.entries.ToArray();

  public IndexEntry GetEntry(int index) => this.entries[index];

  public override void ReadData(BinaryReader2 reader)
  {
    reader.disa(this.dmwc);
    this.primaryIndices = IndexTableBase.dmwf(reader);
    ushort tailCount = reader.dirp();
    // Only tailCount - 1 values follow in the data. A stored count of 0 gives -1 in int
    // arithmetic, so nothing is read.
    for (int index = 0; index < tailCount - 1; ++index)
      this.tailIndices.Add(reader.dirp());
    this.secondaryIndices = IndexTableBase.dmwf(reader);
    int entryCount = reader.dirp();
    for (int index = 0; index < entryCount; ++index)
      this.entries.Add(new IndexEntry(reader.dirp(), reader.dirp()));
    fxf.bsog(this.entries, this.GetTailIndexCount());
  }
}
