/*
 * Opens a compound document from a path or a stream and copies one named stream of its root
 * storage into memory. Parse then decodes that buffer: it reads the sector size, builds a
 * ReadContext and a header from offset 36, and from them derives the page tree, the page table and
 * the string decoder. Other readers fetch these through the getters. All three stay null until
 * Parse runs, while the cache exists from construction.
 */
using System.IO;

internal sealed class DocumentContext2
{
  private CompoundDocument compoundDocument;
  private byte[] fileBytes;
  private RecordNode pages;
  private StringTableLoader pageTable;
  private OperandDecoder stringTable;
  private int sectorSize;
  private CurrencyFormatter cache = new CurrencyFormatter();

  public DocumentContext2(string path)
  {
    this.compoundDocument = new CompoundDocument(path);
    this.LoadFileBytes();
  }

  public DocumentContext2(Stream stream)
  {
    this.compoundDocument = new CompoundDocument(stream);
    this.LoadFileBytes();
  }

  public RecordNode GetPages() => this.pages;

  internal CompoundDocument GetContainer() => this.compoundDocument;

  internal byte[] GetFileBytes() => this.fileBytes;

  internal StringTableLoader GetPageTable() => this.pageTable;

  internal int GetSectorSize() => this.sectorSize;

  internal CurrencyFormatter GetCache() => this.cache;

  internal OperandDecoder GetStringTable() => this.stringTable;

  public void Parse()
  {
    // Little-endian 16-bit value at offsets 26 and 27; bytes 0x00 and 0x02 give 512. The buffer
    // needs at least 28 bytes.
    this.sectorSize = (int) this.fileBytes[26] | (int) this.fileBytes[27] << 8;
    // Sizes below 3 or above 4096 go to DiagramErrors with a localized message before anything
    // else is read.
    if (this.sectorSize < 3)
      DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231421548)));
    if (this.sectorSize > 4096)
      DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231421850)));
    ReadContext context = new ReadContext(this.sectorSize);
    BinaryFormatHeader header = context.hoo(this.fileBytes, 36, this.sectorSize);
    this.pages = header.CreateReader(this.fileBytes, context);
    this.pageTable = new StringTableLoader(this.pages, this.sectorSize);
    this.stringTable = new OperandDecoder(this.sectorSize);
  }

  private void LoadFileBytes()
  {
    // The stream is read once at construction, and the MemoryStream is disposed after its bytes
    // are copied out.
    using (MemoryStream memoryStream = this.GetContainer().GetRootStorage().aaqs(StringTable.GetString2(-231421833)))
      this.fileBytes = memoryStream.ToArray();
  }
}
