/// <summary>
/// Reads a table directory from a big-endian stream. A header is read at the given base address and
/// must report subsystem zero. One record is then read for each unit of the header's data size, the
/// records are validated together, and each table is read into a map keyed by tag in ordinal order.
/// </summary>
internal sealed class TableReader : StreamTableParser, ISortedTableProvider
{
  private BigEndianReader reader;
  private uint baseAddress;
  private ImageHeader3 header;
  public TableReader(BigEndianReader reader, uint baseAddress)
  {
    this.reader = reader;
    this.baseAddress = baseAddress;
  }
  public System.Collections.Generic.SortedDictionary<string, FontWriter2.TableEntry> CreateSortedMap()
  {
    System.Collections.Generic.SortedDictionary<string, FontWriter2.TableEntry> sortedDictionary = new System.Collections.Generic.SortedDictionary<string, FontWriter2.TableEntry>(System.StringComparer.Ordinal);
    header = new ImageHeader3();
    header.SetBaseAddress(baseAddress);
    ReadTableHeader(reader, header);
    if (header.GetSubsystem() != 0)
      throw new DataFormatException(StringDecoder2.GetString(1580490879));
    System.Collections.Generic.List<StreamTableParser.TableRecord> recordList = new System.Collections.Generic.List<StreamTableParser.TableRecord>();
    for (int index = 0; index < header.GetDataSize(); index++)
    {
      recordList.Add(ReadRecord(reader));
    }
    StreamTableParser.TableRecord[] records = recordList.ToArray();
    ValidateRecords(records, header);
    for (int index = 0; index < records.Length; index++)
    {
      // A repeated tag overwrites the earlier entry, since the indexer assigns rather than adds.
      sortedDictionary[records[index].GetTag()] = ReadTable(reader, records[index]);
    }
    return sortedDictionary;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public ImageHeader3 GetHost()
  {
    // Null until CreateSortedMap has run.
    return header;
  }
}
