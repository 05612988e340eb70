/// <summary>
/// Holds an archive header as public mutable fields with no behaviour, so any checks on its
/// offsets, lengths and counts fall to the code that fills or reads it.
/// </summary>
sealed class ArchiveHeader {
  public int TableId;
  public long TableOffset;
  public int TableLength;
  public int Flags;
  public long StartOffset;
  public long EndOffset;
  public int MajorVersion;
  public int MinorVersion;
  public int Revision;
  public long DataSize;
  public int EntryCount;
  public long Capacity;
}
