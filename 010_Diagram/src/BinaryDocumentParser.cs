/// <summary>
/// Reads a binary file made of tagged tables, either a single document or a collection of them,
/// into a FontFace, lists the names a file holds, and rewrites a document with rebuilt tables.
/// Every path first sets reader on a stream, then LocateTables or ReadTableDirectory fills entries,
/// a tag-to-ChunkHeader3 map whose GetFlags value is the seek position of each table. The Read*
/// methods seek by tag and keep each parsed table in a field. Writing reuses those fields:
/// WriteDocument parses and rebuilds buffers, and WriteOutput emits the directory, the table data
/// and a rewritten directory. Each call overwrites reader, entries and the table fields.
/// </summary>
internal sealed class BinaryDocumentParser
{
  private EndianReader reader;
  /// <summary>
  /// Tag-to-ChunkHeader3 map for the directory read last; each successful ReadTableDirectory
  /// replaces it, so lookups always refer to the most recently located document.
  /// </summary>
  private EntryMap entries;
  private FontHeader fontHeader;
  private BinaryHeader binaryHeader;
  private MatrixRecord matrix;
  private TextTable textTable;
  private FontHeader2 fontHeader2;
  private CellTable cellTable;
  private ColorTable colorTable;
  /// <summary>
  /// Filled only by ReadCodeTable, which WriteDocument calls only when includeOptional is true.
  /// </summary>
  private CompressedBlockRecord codeTable;
  private BlockWriter2 writer;
  /// <summary>
  /// Rebuilt table bodies taken from StreamBuffers in WriteDocument and written by WriteEntries:
  /// the first two go to the same two tags that StreamBuffers.ywn reads, the third to the cell
  /// table tag.
  /// </summary>
  private System.IO.MemoryStream primaryBuffer;
  private System.IO.MemoryStream secondaryBuffer;
  private System.IO.MemoryStream cellBuffer;
  /// <summary>
  /// Set by IsCollection when the stream starts with the collection header; ReadCollectionNames
  /// refuses to run while it is zero or less.
  /// </summary>
  private int collectionCount;
  /// <summary>
  /// Maps each full name found in a collection to the offset of the member directory holding it;
  /// LocateTables looks names up here. Keys from earlier reads are kept, and a later member with
  /// the same name overwrites the offset.
  /// </summary>
  private readonly System.Collections.IDictionary entryOffsets;
  private uint[] collectionOffsets;
  /// <summary>
  /// Tags written to the directory, in this order, by WriteDirectory; they are the same tags, in
  /// the same order, that WriteEntries writes before its includeOptional check. Tags absent from
  /// entries are left out of the directory.
  /// </summary>
  private static readonly string[] RequiredEntries = new string[9]
  {
    StringTable.GetString2(-231472197),
    StringTable.GetString2(-231348636),
    StringTable.GetString2(-231348609),
    StringTable.GetString2(-231348622),
    StringTable.GetString2(-231348667),
    StringTable.GetString2(-231348648),
    StringTable.GetString2(-231348653),
    StringTable.GetString2(-231348698),
    StringTable.GetString2(-231348679)
  };
  /// <summary>
  /// Tags added after RequiredEntries only when includeOptional is true; they match the tables
  /// WriteEntries writes after its includeOptional check.
  /// </summary>
  private static readonly string[] OptionalEntries = new string[4]
  {
    StringTable.GetString2(-231348724),
    StringTable.GetString2(-231423706),
    StringTable.GetString2(-231348729),
    StringTable.GetString2(-231348710)
  };
  /// <summary>
  /// Indexed by entry count, giving the largest e with 2^e not above the count (0 for a count of
  /// 0). WriteDirectory uses at most thirteen tags, which this table covers.
  /// </summary>
  private static readonly int[] SearchExponents = new int[21]
  {
    0,
    0,
    1,
    1,
    2,
    2,
    2,
    2,
    3,
    3,
    3,
    3,
    3,
    3,
    3,
    3,
    4,
    4,
    4,
    4,
    4
  };

  public BinaryDocumentParser() => this.entryOffsets = DictionaryFactory.ftc();

  /// <summary>
  /// Opens the source, parses the named document and passes the source to face.sec; the stream is
  /// closed on return or when parsing throws.
  /// </summary>
  internal FontFace ReadFromSource(StreamSource source, string name)
  {
    using (System.IO.Stream input = source.OpenStream())
    {
      FontFace face = this.ReadFromStream(input, name);
      face.sec(source);
      return face;
    }
  }

  internal FontFace ReadFromFile(string path, string name) => this.ReadFromSource((StreamSource) new FileStreamSource(path), name);

  internal FontFace ReadFromBytes(byte[] data, string name) => this.ReadFromSource((StreamSource) new ByteSource(data), name);

  /// <summary>
  /// Order matters: LocateTables must fill entries before any seek by tag, and ReadBinaryHeader and
  /// ReadMatrix must precede ReadCellTable, which throws without them. Any tag these steps need
  /// that is missing makes RequireEntry throw.
  /// </summary>
  internal FontFace ReadFromStream(System.IO.Stream stream, string name)
  {
    this.reader = new EndianReader(stream);
    this.LocateTables(name);
    this.ReadFontHeader();
    this.ReadTextTable();
    this.ReadFontHeader2();
    this.ReadBinaryHeader();
    this.ReadMatrix();
    this.ReadCellTable();
    this.ReadColorTable();
    return this.BuildFontFace();
  }

  internal NamedNode[] ReadSheetsFromFile(string path) => this.ReadSheetsFromSource((StreamSource) new FileStreamSource(path));

  /// <summary>
  /// Returns an empty array for an invalid source, null when the stream is neither a collection nor
  /// has a readable directory, and otherwise name nodes: from every member of a collection, marked
  /// enabled, or from the single document's name table, marked not enabled.
  /// </summary>
  internal NamedNode[] ReadSheetsFromSource(StreamSource source)
  {
    if (!source.IsValid())
      return new NamedNode[0];
    using (System.IO.Stream stream = source.OpenStream())
    {
      this.reader = new EndianReader(stream);
      // IsCollection leaves collectionCount and collectionOffsets set, which ReadCollectionNames
      // depends on.
      if (this.IsCollection())
      {
        NamedNode[] nodes = this.ReadCollectionNames();
        foreach (NamedNode node in nodes)
        {
          node.SetParent(source);
          node.SetEnabled(true);
        }
        return nodes;
      }
      if (this.ReadTableDirectory(0))
      {
        this.ReadTextTable();
        NamedNode[] nodes = this.textTable.hqx();
        foreach (NamedNode node in nodes)
        {
          node.SetParent(source);
          node.SetEnabled(false);
        }
        return nodes;
      }
    }
    return (NamedNode[]) null;
  }

  /// <summary>
  /// Rewrites the face's document to output. With copyWhole set or face.sfe() true the bytes are
  /// copied unchanged; otherwise the tables are reparsed, two tables and the cell table are rebuilt
  /// from indexList by StreamBuffers, the count it reports goes into the matrix and binary header,
  /// and WriteOutput assembles the file. The input stream stays open through WriteOutput because
  /// CopyEntry reads unchanged tables from it.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  internal void WriteDocument(FontFace face, SortedObjectList paletteList, SortedObjectList indexList, System.IO.Stream output, bool includeOptional, bool copyWhole)
  {
    if (face == null)
      throw new System.ArgumentNullException(StringTable.GetString2(-231348499));
    if (indexList == null)
      throw new System.ArgumentNullException(StringTable.GetString2(-231348512));
    if (output == null)
      throw new System.ArgumentNullException(StringTable.GetString2(-231348485));
    using (System.IO.Stream input = face.sfh().OpenStream())
    {
      this.reader = new EndianReader(input);
      // Runs even when the whole stream is then copied, so a name not in the file throws before
      // anything is written.
      this.LocateTables(face.see());
      if (copyWhole || face.sfe())
      {
        // A second stream is opened so the copy starts at the beginning, independent of the
        // reader's position.
        using (System.IO.Stream source = face.sfh().OpenStream())
          DataConversionHelper.CopyStream(source, output);
      }
      else
      {
        this.ReadFontHeader();
        this.ReadBinaryHeader();
        this.ReadMatrix();
        this.ReadCellTable();
        if (includeOptional)
        {
          this.ReadColorTable();
          this.ReadCodeTable();
        }
        bool tab = this.fontHeader.Underline == (short) 0;
        StreamBuffers buffers = new StreamBuffers(this.reader, tab);
        ushort id = (ushort) buffers.ywn(this.RequireEntry(StringTable.GetString2(-231348698)), this.RequireEntry(StringTable.GetString2(-231348679)), this.cellTable, indexList);
        // The count from ywn must equal the number of items in indexList; 40 items with a result
        // of 39 throws before any output is written.
        if ((int) id != (int) indexList.GetCount())
          throw new System.InvalidOperationException(StringTable.GetString2(-231348530));
        this.primaryBuffer = buffers.ywn();
        this.secondaryBuffer = buffers.ywo();
        this.cellBuffer = buffers.ywp();
        // Both the matrix and the binary header receive the count before WriteEntries writes their
        // ToStream output.
        this.matrix.xnj(id);
        this.binaryHeader.SetChecksum(id);
        if (includeOptional)
        {
          this.colorTable.lgg(paletteList);
          this.codeTable.ApplyCodeTable(indexList);
        }
        this.WriteOutput(includeOptional, output);
      }
    }
  }

  /// <summary>
  /// Parses only the directory and the first header, then lets StreamBuffers build a Hashtable from
  /// the same two tables WriteDocument rebuilds, given indexList and count; nothing is written.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  internal System.Collections.Hashtable BuildIndex(
    FontFace face,
    SortedObjectList indexList,
    int count)
  {
    if (face == null)
      throw new System.ArgumentNullException(StringTable.GetString2(-231348566));
    if (indexList == null)
      throw new System.ArgumentNullException(StringTable.GetString2(-231348547));
    using (System.IO.Stream input = face.sfh().OpenStream())
    {
      this.reader = new EndianReader(input);
      this.LocateTables(face.see());
      this.ReadFontHeader();
      bool tab = this.fontHeader.Underline == (short) 0;
      StreamBuffers buffers = new StreamBuffers(this.reader, tab);
      return buffers.ywn(this.RequireEntry(StringTable.GetString2(-231348698)), this.RequireEntry(StringTable.GetString2(-231348679)), indexList, count);
    }
  }

  private void ReadCodeTable()
  {
    this.SeekToEntry(StringTable.GetString2(-231348710));
    this.codeTable = new CompressedBlockRecord(this.reader);
  }

  /// <summary>
  /// Reads a directory header at the current position: a 32-bit version that must be one of two
  /// accepted values, then a 16-bit table count and three 16-bit fields that are skipped. Any other
  /// version returns -1 after consuming only the version.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  private int ReadTableCount()
  {
    int version = this.reader.ReadInt();
    switch (version)
    {
      case 65536:
      case 1330926671:
        int count = this.reader.ReadUShort();
        this.reader.ReadUShort();
        this.reader.ReadUShort();
        this.reader.ReadUShort();
        return count;
      default:
        return -1;
    }
  }

  /// <summary>
  /// For a collection, reads all member names and then loads the directory of the member whose full
  /// name equals name; otherwise reads the directory at offset 0. Either way failure throws, so on
  /// return entries is ready for seeking.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  private void LocateTables(string name)
  {
    if (this.IsCollection())
    {
      this.ReadCollectionNames();
      object found = this.entryOffsets[(object) name];
      if (found == null || !this.ReadTableDirectory((int) (uint) found))
        throw new System.InvalidOperationException(StringTable.GetString2(-231348560));
    }
    else
    {
      if (this.ReadTableDirectory(0))
        return;
      throw new System.InvalidOperationException(StringTable.GetString2(-231348585));
    }
  }

  /// <summary>
  /// Seeks to offset and reads count directory records into a new map keyed by tag. Returns false,
  /// leaving entries unchanged, for an unknown version or a count of 0.
  /// </summary>
  private bool ReadTableDirectory(int offset)
  {
    this.reader.GetBaseStream().Position = (long) offset;
    int count = this.ReadTableCount();
    if (count <= 0)
      return false;
    this.entries = new EntryMap();
    for (int index = 0; index < count; ++index)
    {
      ChunkHeader3 entry = new ChunkHeader3(this.reader);
      this.entries.Add((object) entry.Tag, (object) entry);
    }
    return true;
  }

  private void ReadFontHeader()
  {
    this.SeekToEntry(StringTable.GetString2(-231472197));
    this.fontHeader = new FontHeader(this.reader);
  }

  private void ReadBinaryHeader()
  {
    this.SeekToEntry(StringTable.GetString2(-231348636));
    this.binaryHeader = new BinaryHeader(this.reader);
  }

  private void ReadMatrix()
  {
    this.SeekToEntry(StringTable.GetString2(-231348609));
    this.matrix = new MatrixRecord(this.reader);
  }

  /// <summary>
  /// The start offset is taken after the seek because ReadNameTable resolves string offsets
  /// relative to it.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  private void ReadTextTable()
  {
    this.SeekToEntry(StringTable.GetString2(-231423706));
    int tableStart = (int) this.reader.GetBaseStream().Position;
    this.ReadNameTable(tableStart);
  }

  private void ReadFontHeader2()
  {
    this.SeekToEntry(StringTable.GetString2(-231348724));
    this.fontHeader2 = new FontHeader2(this.reader);
  }

  /// <summary>
  /// Needs the binary header and matrix already parsed, since the cell table is read with a value
  /// from each; calling it first throws InvalidOperationException.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  private void ReadCellTable()
  {
    if (this.binaryHeader == null)
      throw new System.InvalidOperationException(StringTable.GetString2(-231348898));
    if (this.matrix == null)
      throw new System.InvalidOperationException(StringTable.GetString2(-231348942));
    this.SeekToEntry(StringTable.GetString2(-231348622));
    this.cellTable = new CellTable(this.reader, this.binaryHeader.GetChecksum(), this.matrix.Flags());
  }

  private void ReadColorTable()
  {
    this.SeekToEntry(StringTable.GetString2(-231348729));
    this.colorTable = new ColorTable(this.reader);
  }

  /// <summary>
  /// Copies header values into a new FontFace, then chooses vertical metrics: fontHeader2 values
  /// are kept only when they fall inside a band around face.sej(); otherwise binaryHeader or
  /// fontHeader values replace them.
  /// </summary>
  private FontFace BuildFontFace()
  {
    FontFace face = new FontFace();
    face.sec((int) this.fontHeader.Charset);
    face.sel((int) this.fontHeader.Ascent);
    face.sem((int) this.fontHeader.Descent);
    face.sen((int) this.fontHeader.LineGap);
    face.seo((int) this.fontHeader.XHeight);
    // This tag is optional; when present, its record is parsed from its position and the result
    // flag is stored.
    ChunkHeader3 entry = this.FindEntry(StringTable.GetString2(-231348764));
    if (entry != null)
    {
      face.sed(true);
      this.reader.GetBaseStream().Position = (long) entry.GetFlags();
      StreamRecordReader recordReader = new StreamRecordReader(this.reader);
      face.sef(recordReader.HasResult());
    }
    // Band from face.sej(): with 1000 it is above 555.6 and below 1800, so a Coverage plus Variant
    // of 1200 counts as in range and 2000 does not.
    float minRatio = face.sej() / 1.8f;
    float maxRatio = face.sej() * 1.8f;
    int ascentSpan = this.fontHeader2.Baseline - this.fontHeader2.Ascender;
    int coverageSum = this.fontHeader2.Coverage + this.fontHeader2.Variant;
    bool coverageInRange = coverageSum < maxRatio && coverageSum > minRatio;
    face.sec(this.textTable);
    // Header values are used when fontHeader2 has both Baseline and Ascender at zero, or when
    // Coverage plus Variant falls outside the band.
    bool useHeaderMetrics = this.fontHeader2.Baseline == 0 && this.fontHeader2.Ascender == 0 || !coverageInRange;
    int ascent;
    if (!useHeaderMetrics)
      ascent = this.fontHeader2.Coverage;
    else
      ascent = this.binaryHeader.Word1;
    face.sed(ascent);
    face.see(useHeaderMetrics ? -this.binaryHeader.Word2 : this.fontHeader2.Variant);
    face.sef(!useHeaderMetrics && face.sfe() ? this.fontHeader2.Coverage + this.fontHeader2.Variant : this.binaryHeader.Word1 - this.binaryHeader.Word2 + this.binaryHeader.Word3);
    // Falls back to fontHeader values when Ascender is positive and the Baseline-minus-Ascender
    // span, the coverage sum and face.sen() all miss the band, with sen() of 0 also counting as a
    // miss. Otherwise a positive Word2 forces the same values without the final sec call.
    if (this.fontHeader2.Ascender > 0 && (ascentSpan > maxRatio || ascentSpan < minRatio) && !coverageInRange && (face.sen() == 0 || face.sen() > maxRatio || face.sen() < minRatio))
    {
      face.sed((int) this.fontHeader.XHeight);
      face.see(-this.fontHeader.Descent);
      face.sef(face.sek() + face.sel());
      face.sec(face.sen());
    }
    else if (this.binaryHeader.Word2 > 0)
    {
      face.sed((int) this.fontHeader.XHeight);
      face.see(-this.fontHeader.Descent);
      face.sef(face.sek() + face.sel());
    }
    // Angle in degrees from Word9 over Word8, negated: Word8 = 100 and Word9 = 100 give atan2 of
    // 45 degrees, stored as -45.
    face.sec((float) (-System.Math.Atan2((double) this.binaryHeader.Word9, (double) this.binaryHeader.Word8) * 180.0 / System.Math.PI));
    face.seg((int) this.fontHeader2.ShiftX);
    face.sek((int) this.fontHeader2.ShiftY);
    face.sei((int) this.fontHeader2.Spacing);
    face.sej((int) this.fontHeader2.OffsetY);
    face.seq((int) this.fontHeader2.ScaleY);
    face.seh((int) this.fontHeader2.SkewY);
    // Style comes from fontHeader2 unless its StyleFlags is 0; bold and italic are then added when
    // face.sed() contains the matching text, and no flag is ever removed here.
    face.sec(this.fontHeader2.StyleFlags == 0 ? this.fontHeader.GetFontStyle() : this.fontHeader2.GetFontStyle());
    if (DataConversionHelper.ContainsText(face.sed(), StringTable.GetString2(-231348737), true))
      face.sec(face.sei() | System.Drawing.FontStyle.Bold);
    if (DataConversionHelper.ContainsText(face.sed(), StringTable.GetString2(-231457192), true))
      face.sec(face.sei() | System.Drawing.FontStyle.Italic);
    face.sep((int) this.fontHeader2.Top);
    // colorTable is used without a null check, so ReadColorTable must have run first, as
    // ReadFromStream ensures.
    face.sec(this.colorTable.lgg(this.cellTable));
    face.sec(this.colorTable);
    // True only when bit value 4 of Leading is set and 8 is clear: Leading 4 or 5 gives true, 12
    // gives false.
    face.sec(((int) this.fontHeader2.Leading & 4) != 0 && ((int) this.fontHeader2.Leading & 8) == 0);
    return face;
  }

  /// <summary>
  /// Treats the GetFlags value as an absolute stream offset; a missing tag throws through
  /// RequireEntry.
  /// </summary>
  private void SeekToEntry(string name)
  {
    ChunkHeader3 entry = this.RequireEntry(name);
    this.reader.GetBaseStream().Position = (long) entry.GetFlags();
  }

  [ConditionalWriteAttribute(true)]
  internal ChunkHeader3 RequireEntry(string name)
  {
    ChunkHeader3 entry = this.FindEntry(name);
    if (entry == null)
      throw new System.InvalidOperationException(string.Format(StringTable.GetString2(-231348750), (object) name));
    return entry;
  }

  /// <summary>
  /// Returns null when the tag is absent; entries must already be set by a directory read.
  /// </summary>
  internal ChunkHeader3 FindEntry(string name) => (ChunkHeader3) this.entries[(object) name];

  /// <summary>
  /// Reads GetCount bytes from the entry's stored position, leaving the reader just past them.
  /// </summary>
  internal byte[] ReadEntryBytes(string name)
  {
    ChunkHeader3 entry = this.RequireEntry(name);
    this.reader.GetBaseStream().Position = (long) entry.GetFlags();
    return this.reader.ReadBytes(entry.GetCount());
  }

  /// <summary>
  /// Writes the directory header and records at the writer's position and returns where table data
  /// may start. With the nine required tags SearchExponents gives 3, so the search range is 8 * 16
  /// = 128 and the shift is 9 * 16 - 128 = 16; with all thirteen the exponent is still 3, giving
  /// 128 and 80.
  /// </summary>
  private int WriteDirectory(bool includeOptional)
  {
    this.writer.abdm(65536);
    System.Collections.ArrayList al = new System.Collections.ArrayList();
    this.CollectEntries(BinaryDocumentParser.RequiredEntries, al);
    if (includeOptional)
      this.CollectEntries(BinaryDocumentParser.OptionalEntries, al);
    this.writer.abdn(al.Count);
    int index = BinaryDocumentParser.SearchExponents[al.Count];
    int searchRange = (1 << index) * 16;
    this.writer.abdn(searchRange);
    this.writer.abdn(index);
    int rangeShift = al.Count * 16 - searchRange;
    this.writer.abdn(rangeShift);
    // Computed before the records are written: the position after the header plus 16 bytes per
    // record, where the records end.
    int dataStart = (int) this.writer.abdm().Position + al.Count * 16;
    foreach (ChunkHeader3 entry in al)
      entry.WriteTo(this.writer);
    return dataStart;
  }

  private void CollectEntries(string[] names, System.Collections.ArrayList list)
  {
    foreach (string name in names)
    {
      ChunkHeader3 entry = this.FindEntry(name);
      if (entry != null)
        list.Add((object) entry);
    }
  }

  /// <summary>
  /// Writes each table in sequence from the writer's position, each followed by AlignOutput. Tables
  /// rebuilt in memory go through WriteEntryData, which throws if the tag is missing; unchanged
  /// tables go through CopyEntry, which skips missing tags.
  /// </summary>
  private void WriteEntries(bool includeOptional)
  {
    this.CopyEntry(StringTable.GetString2(-231472197));
    this.WriteEntryData(StringTable.GetString2(-231348636), this.binaryHeader.ToStream());
    this.WriteEntryData(StringTable.GetString2(-231348609), this.matrix.ToStream());
    this.WriteEntryData(StringTable.GetString2(-231348622), this.cellBuffer);
    this.CopyEntry(StringTable.GetString2(-231348667));
    this.CopyEntry(StringTable.GetString2(-231348648));
    this.CopyEntry(StringTable.GetString2(-231348653));
    this.WriteEntryData(StringTable.GetString2(-231348698), this.primaryBuffer);
    this.WriteEntryData(StringTable.GetString2(-231348679), this.secondaryBuffer);
    if (!includeOptional)
      return;
    this.CopyEntry(StringTable.GetString2(-231348724));
    this.CopyEntry(StringTable.GetString2(-231423706));
    this.WriteEntryData(StringTable.GetString2(-231348729), this.colorTable.ToStream());
    this.WriteEntryData(StringTable.GetString2(-231348710), this.codeTable.ToStream());
  }

  /// <summary>
  /// Stores the new offset, the checksum via SetVersion and the length, so the second
  /// WriteDirectory pass writes current values. Only data.Length bytes of the stream's buffer are
  /// written.
  /// </summary>
  private void WriteEntryData(string name, System.IO.MemoryStream data)
  {
    ChunkHeader3 entry = this.RequireEntry(name);
    entry.SetFlags((int) this.writer.abdm().Position);
    this.writer.abdm(data.GetBuffer(), 0, (int) data.Length);
    entry.SetVersion(ChunkHeader3.ComputeChecksum(data.GetBuffer(), 0, (int) data.Length));
    entry.SetCount((int) data.Length);
    this.AlignOutput();
  }

  /// <summary>
  /// Copies the table bytes from their old input position and updates only the offset; the checksum
  /// and length from the input directory still describe the unchanged bytes.
  /// </summary>
  private void CopyEntry(string name)
  {
    ChunkHeader3 entry = this.FindEntry(name);
    if (entry == null)
      return;
    this.reader.GetBaseStream().Position = (long) entry.GetFlags();
    byte[] buffer = this.reader.ReadBytes(entry.GetCount());
    entry.SetFlags((int) this.writer.abdm().Position);
    this.writer.abdm(buffer, 0, buffer.Length);
    this.AlignOutput();
  }

  private void AlignOutput() => DataConversionHelper.AlignStreamTo(this.writer.abdm(), 4);

  /// <summary>
  /// Checks from offset 0 for the collection header: a four-character tag, one of two versions,
  /// then a member count and one offset per member. Returns false without setting collectionCount
  /// when the count is negative or its offsets would not fit in the remaining bytes (10 members
  /// need 40). The larger version has three more values, read and discarded.
  /// </summary>
  private bool IsCollection()
  {
    this.reader.GetBaseStream().Position = 0L;
    string tag = new string(this.reader.ReadByteChars(4));
    if (tag != StringTable.GetString2(-231348830))
      return false;
    int version = this.reader.ReadInt();
    switch (version)
    {
      case 65536:
      case 131072:
        int count = this.reader.ReadInt();
        System.IO.Stream baseStream = this.reader.GetBaseStream();
        if (count < 0 || (long) count * 4L > baseStream.Length - baseStream.Position)
          return false;
        this.collectionCount = count;
        this.collectionOffsets = new uint[this.collectionCount];
        for (int index = 0; index < this.collectionCount; ++index)
          this.collectionOffsets[index] = (uint) this.reader.ReadUInt();
        if (131072 == version)
        {
          this.reader.ReadUInt();
          this.reader.ReadUInt();
          this.reader.ReadUInt();
        }
        return true;
      default:
        return false;
    }
  }

  /// <summary>
  /// Visits each member directory and, wherever the name-table tag appears, reads that table and
  /// records every full name against the member's offset. Throws when there are no members or a
  /// member's directory header is unreadable. The directory position is saved and restored around
  /// each name-table read so the remaining records are still read in sequence.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  private NamedNode[] ReadCollectionNames()
  {
    if (this.collectionCount <= 0)
      throw new System.InvalidOperationException(StringTable.GetString2(-231348811));
    System.Collections.ArrayList list = new System.Collections.ArrayList();
    for (int index1 = 0; index1 < this.collectionCount; ++index1)
    {
      this.reader.GetBaseStream().Position = (long) this.collectionOffsets[index1];
      int count = this.ReadTableCount();
      if (count <= 0)
        throw new System.InvalidOperationException(StringTable.GetString2(-231348811));
      for (int index2 = 0; index2 < count; ++index2)
      {
        ChunkHeader3 entry = new ChunkHeader3(this.reader);
        if (entry.Tag == StringTable.GetString2(-231423706))
        {
          int position = entry.GetFlags();
          long directoryPosition = this.reader.GetBaseStream().Position;
          this.reader.GetBaseStream().Position = (long) position;
          this.ReadNameTable(position);
          this.reader.GetBaseStream().Position = directoryPosition;
          string[] strArray = this.textTable.hqz(TextEncodingKind.FullName);
          foreach (string key in strArray)
            this.entryOffsets[(object) key] = (object) this.collectionOffsets[index1];
          NamedNode[] nodes = this.textTable.hqx();
          if (nodes != null)
            BinaryDocumentParser.AddRange(list, nodes);
        }
      }
    }
    return BinaryDocumentParser.ToNodeArray(list);
  }

  /// <summary>
  /// Reads a format-0 name table from the current position: a count, a storage offset, then six
  /// 16-bit fields per record. Strings are decoded only for three platform values with the listed
  /// encodings; other records are skipped. Each string lies at tableStart + storageOffset + offset,
  /// e.g. 1000 + 78 + 20 = 1098, and the record position is restored afterwards. textTable is
  /// replaced, so it holds only the last table read.
  /// </summary>
  [ConditionalWriteAttribute(true)]
  private void ReadNameTable(int tableStart)
  {
    ushort format = this.reader.ReadUShort();
    if ((int) format != 0)
      throw new System.InvalidOperationException(StringTable.GetString2(-231348839));
    ushort count = this.reader.ReadUShort();
    ushort storageOffset = this.reader.ReadUShort();
    this.textTable = new TextTable();
    for (int index = 0; index < (int) count; ++index)
    {
      int platformId = (int) this.reader.ReadUShort();
      int encodingId = (int) this.reader.ReadUShort();
      int languageId = (int) this.reader.ReadUShort();
      int nameId = (int) this.reader.ReadUShort();
      int length = (int) this.reader.ReadUShort();
      int offset = (int) this.reader.ReadUShort();
      System.Text.Encoding encoding = (System.Text.Encoding) null;
      switch (platformId)
      {
        case 0:
          encoding = System.Text.Encoding.BigEndianUnicode;
          break;
        case 1:
          if (encodingId == 0 || encodingId == 1 || encodingId == 2 || encodingId == 3 || encodingId == 25)
            encoding = System.Text.Encoding.GetEncoding(1252);
          break;
        case 3:
          if (encodingId == 0 || encodingId == 1 || encodingId == 10)
            encoding = System.Text.Encoding.BigEndianUnicode;
          break;
      }
      if (encoding != null)
      {
        int position = (int) this.reader.GetBaseStream().Position;
        this.reader.GetBaseStream().Position = (long) (tableStart + (int) storageOffset + offset);
        byte[] bytes = this.reader.ReadBytes(length);
        string text = encoding.GetString(bytes);
        this.textTable.hqx((TextEncodingKind) nameId, languageId, text);
        this.reader.GetBaseStream().Position = (long) position;
      }
    }
  }

  private static void AddRange(System.Collections.ArrayList list, NamedNode[] nodes)
  {
    for (int index = 0; index < nodes.Length; ++index)
      list.Add((object) nodes[index]);
  }

  private static NamedNode[] ToNodeArray(System.Collections.ArrayList list)
  {
    NamedNode[] nodes = new NamedNode[list.Count];
    for (int index = 0; index < list.Count; ++index)
      nodes[index] = (NamedNode) list[index];
    return nodes;
  }

  /// <summary>
  /// Writes the directory once to reserve space and learn where data starts, writes the tables from
  /// there, updating each entry's offset, checksum and length, then rewinds and writes the
  /// directory again over the first copy; the output stream must therefore support seeking.
  /// </summary>
  private void WriteOutput(bool includeOptional, System.IO.Stream output)
  {
    this.writer = new BlockWriter2(output);
    int dataStart = this.WriteDirectory(includeOptional);
    this.writer.abdm().Position = (long) dataStart;
    this.WriteEntries(includeOptional);
    this.writer.abdm().Position = 0L;
    this.WriteDirectory(includeOptional);
  }

  /// <summary>
  /// Copies the raw bytes of one optional table from the face's document to output; face.sfe() must
  /// be true and the tag must exist, otherwise InvalidOperationException.
  /// </summary>
  internal void WriteSheetBytes(FontFace face, System.IO.Stream output)
  {
    if (face == null)
      throw new System.ArgumentNullException(StringTable.GetString2(-231349130));
    if (output == null)
      throw new System.ArgumentNullException(StringTable.GetString2(-231349175));
    if (!face.sfe())
      throw new System.InvalidOperationException(StringTable.GetString2(-231349156));
    using (System.IO.Stream input = face.sfh().OpenStream())
    {
      this.reader = new EndianReader(input);
      this.LocateTables(face.see());
      ChunkHeader3 entry = this.FindEntry(StringTable.GetString2(-231348764));
      if (entry == null)
        throw new System.InvalidOperationException(StringTable.GetString2(-231349236));
      this.reader.GetBaseStream().Position = (long) entry.GetFlags();
      byte[] buffer = new byte[entry.GetCount()];
      this.reader.GetBaseStream().Read(buffer, 0, buffer.Length);
      output.Write(buffer, 0, buffer.Length);
    }
  }
}
