/*
 * Reads sfnt-style font files and font collections, and writes rebuilt or subset copies of them.
 * Each entry point sets reader on a fresh stream and calls SelectFont, which fills tables with the
 * directory of the chosen face. The Read*Table methods then seek by tag and parse into the fields
 * that BuildFontMetrics and the writers share. Writers use a two-pass layout: the directory is
 * written once to learn where table data starts, CopyTable and ReplaceTable append each table and
 * update its TableRecord, and the directory is written again at position 0 with the final offsets.
 * State from the last SelectFont and reads stays in the fields until a later call replaces it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
#nullable disable
internal sealed class FontFile
{
  /// <summary>
  /// Tags that GetOutputTables looks up when isCBF is false; tags the face lacks are dropped and
  /// the rest are sorted.
  /// </summary>
  private static readonly string[] TrueTypeTables = new string[10]
  {
    StringTable.xjd(-301357924),
    StringTable.xjd(-301357850),
    StringTable.xjd(-301300036),
    StringTable.xjd(-301300055),
    StringTable.xjd(-301300058),
    StringTable.xjd(-301300077),
    StringTable.xjd(-301300088),
    StringTable.xjd(-301300091),
    StringTable.xjd(-301299982),
    StringTable.xjd(-301299985)
  };
  /// <summary>
  /// Tags used when isCBF is true: the first five match TrueTypeTables, and the sixth is the table
  /// WriteFontSubset re-encodes with GlyphDataEncoder.
  /// </summary>
  private static readonly string[] CffTables = new string[6]
  {
    StringTable.xjd(-301357924),
    StringTable.xjd(-301357850),
    StringTable.xjd(-301300036),
    StringTable.xjd(-301300055),
    StringTable.xjd(-301300058),
    StringTable.xjd(-301299996)
  };
  /// <summary>
  /// Extra tags added only when writeSST is true; they are the tags ReadOs2Table, ReadPostTable and
  /// ReadKernTable seek to.
  /// </summary>
  private static readonly string[] LayoutTables = new string[3]
  {
    StringTable.xjd(-301300015),
    StringTable.xjd(-301300018),
    StringTable.xjd(-301300165)
  };
  private static readonly int[] EntrySelectors = new int[21]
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
  /// <summary>
  /// Input reader, replaced by each entry point; SeekToTable and the Read*Table methods move its
  /// stream position.
  /// </summary>
  private LittleEndianReader reader;
  private readonly SortedIntMap usedGlyphs = new SortedIntMap();
  /// <summary>
  /// Full name to collection member offset, filled by ReadCollectionFaces and read by SelectFont to
  /// find the face a key names.
  /// </summary>
  private readonly Hashtable faceOffsetsByName = CollectionHelper.CreateCaseInsensitiveTable();
  /// <summary>
  /// Family name to a Hashtable whose keys are every family name read for it, with zero values;
  /// returned by GetGlyphNameSets.
  /// </summary>
  private readonly Hashtable glyphNameSets = CollectionHelper.CreateCaseInsensitiveTable();
  /// <summary>
  /// Tag to TableRecord for the current face. Writers overwrite these records' offsets with output
  /// positions, and each entry point rebuilds them through SelectFont before use.
  /// </summary>
  private SortedList tables;
  private BinaryHeader header;
  private HmtxTable hheaTable;
  private MaxpTable maxpTable;
  private LocalizedNameTable nameTable;
  private Os2Table os2Table;
  private GlyphMap glyphMap;
  private GdefTable postTable;
  private KernTable kernTable;
  private BigEndianWriter writer;
  /// <summary>
  /// Replacement table bodies from GlyphTableRewriter and GlyphDataEncoder, written out by
  /// ReplaceTable.
  /// </summary>
  private MemoryStream locaStream;
  private MemoryStream glyfStream;
  private MemoryStream componentStream;
  private MemoryStream cffStream;
  /// <summary>
  /// Member directory offsets from the collection header; fontCount is their count and fontIndex
  /// the position SelectFontIndex found.
  /// </summary>
  private uint[] fontOffsets;
  private int fontCount;
  private int fontIndex;

  /// <summary>
  /// Returns the source content unchanged when GetRevision is below 1. Otherwise it rewrites every
  /// table of the selected face in sorted order into a new buffer, so a collection member comes out
  /// with a directory of its own.
  /// </summary>
  internal ContentBase WriteFont(FontMetrics font)
  {
    if (font.GetRevision() < 1)
      return font.GetPen();
    using (Stream input = font.GetPen().OpenStream())
    {
      this.reader = new LittleEndianReader(input);
      this.SelectFont(font.GetSourceText());
      MemoryStream memoryStream = new MemoryStream();
      this.writer = new BigEndianWriter((Stream) memoryStream);
      ArrayList sortElements = new ArrayList();
      foreach (TableRecord record in this.tables.Values)
        sortElements.Add((object) record);
      sortElements.Sort();
      // First pass writes the directory with the old records only to reserve its space; the return
      // value is where table data begins.
      int position = this.WriteTableDirectory(sortElements, font.GetIsDirty());
      this.writer.borv().Position = (long) position;
      // CopyTable moves each record's offset to its new place in memoryStream and keeps the length
      // and checksum it read.
      foreach (TableRecord record in sortElements)
        this.CopyTable(record.blmm);
      // Second pass overwrites the same bytes with records that now carry output offsets; the
      // record count is unchanged, so the size matches.
      this.writer.borv().Position = 0L;
      this.WriteTableDirectory(sortElements, font.GetIsDirty());
      return (ContentBase) new ByteArrayContent(memoryStream.ToArray());
    }
  }

  /// <summary>
  /// Reads the tables GlyphTableRewriter needs, then returns ExtractGlyphBytes over the two glyph
  /// tables for defaultFontSize, with no directory around them.
  /// </summary>
  internal byte[] WriteSubset(FontMetrics font, int defaultFontSize)
  {
    using (Stream input = font.GetPen().OpenStream())
    {
      this.reader = new LittleEndianReader(input);
      this.SelectFont(font.GetSourceText());
      this.ReadHeadTable();
      this.ReadHheaTable();
      this.ReadMaxpTable();
      this.ReadGlyphMapTable();
      // This flag is true when header.reserved3 is zero, the same test BuildFontMetrics passes to
      // SetIsSymbolic.
      bool isBigEndian = this.header.reserved3 == (short) 0;
      return new GlyphTableRewriter(this.reader, isBigEndian, true, this.glyphMap).ExtractGlyphBytes(this.GetTableRecord(StringTable.xjd(-301299982)), this.GetTableRecord(StringTable.xjd(-301299985)), defaultFontSize);
    }
  }

  /// <summary>
  /// Writes a font whose directory holds a first record built with zero fields, followed by the
  /// records the face has for five fixed tags. The records stay in the order added and are not
  /// sorted.
  /// </summary>
  internal byte[] BuildEmbeddedSubset(FontMetrics font)
  {
    using (Stream input = font.GetPen().OpenStream())
    {
      this.reader = new LittleEndianReader(input);
      this.SelectFont(font.GetSourceText());
      MemoryStream outputStream = new MemoryStream();
      this.writer = new BigEndianWriter((Stream) outputStream);
      ArrayList sortElements = new ArrayList();
      sortElements.Add((object) new TableRecord(StringTable.xjd(-301300176), 0, 0, 0));
      string[] sortElements1 = new string[5]
      {
        StringTable.xjd(-301300091),
        StringTable.xjd(-301300077),
        StringTable.xjd(-301357924),
        StringTable.xjd(-301300055),
        StringTable.xjd(-301300088)
      };
      this.AddExistingTables(sortElements1, sortElements);
      int position = this.WriteTableDirectory(sortElements, font.GetIsDirty());
      this.writer.borv().Position = (long) position;
      // Only the five tags are copied, so the first record gets no data and is written with the
      // zeros it was built with; CopyTable skips tags missing from the face.
      foreach (string itemId in sortElements1)
        this.CopyTable(itemId);
      this.writer.borv().Position = 0L;
      this.WriteTableDirectory(sortElements, font.GetIsDirty());
      return outputStream.ToArray();
    }
  }

  /// <summary>
  /// Writes a subset of the selected face to outputStream by one of three paths: a raw copy when
  /// isExcel3, a re-encoded table when GetIsDirty, and rebuilt glyph tables otherwise.
  /// </summary>
  internal void WriteFontSubset(FontMetrics font, SortedList idbptArr, SortedIntMap fontData, Stream outputStream, bool writeSST, bool isExcel3, bool checkSum)
  {
    if (font == null)
      throw new ArgumentNullException(StringTable.xjd(-301300179));
    if (fontData == null)
      throw new ArgumentNullException(StringTable.xjd(-301300198));
    if (outputStream == null)
      throw new ArgumentNullException(StringTable.xjd(-301300201));
    using (Stream input = font.GetPen().OpenStream())
    {
      this.reader = new LittleEndianReader(input);
      this.SelectFont(font.GetSourceText());
      if (isExcel3)
      {
        // A second stream is opened for the raw copy, so input keeps its position and nothing is
        // subset.
        using (Stream source = font.GetPen().OpenStream())
          BinaryHelpers.CopyStream(source, outputStream);
        return;
      }
      if (font.GetIsDirty())
      {
        // GlyphDataEncoder re-encodes the table only CffTables lists, from its offset and length,
        // for the glyphs in fontData.
        TableRecord entry1 = this.GetTableRecord(StringTable.xjd(-301299996));
        byte[] buffer = new GlyphDataEncoder(this.reader, entry1.blmr(), entry1.blms(), fontData).afou();
        this.cffStream = new MemoryStream(buffer);
        // Without writeSST only the encoded table bytes are written, with no directory around
        // them.
        if (writeSST)
          this.WriteTables(writeSST, font.GetIsDirty(), outputStream);
        else
          outputStream.Write(buffer, 0, buffer.Length);
      }
      else
      {
        this.ReadHeadTable();
        this.ReadHheaTable();
        this.ReadMaxpTable();
        this.ReadGlyphMapTable();
        // Post and kern tables are read only when writeSST asks for them, the same case in which
        // WriteTrueTypeTables uses postTable and kernTable.
        if (writeSST)
        {
          this.ReadPostTable();
          this.ReadKernTable();
        }
        GlyphTableRewriter rewriter = new GlyphTableRewriter(this.reader, this.header.reserved3 == (short) 0, checkSum, this.glyphMap);
        // AddGlyph builds new bodies for the two glyph tables and returns the count passed to
        // maxpTable.bjzn.
        ushort num1 = (ushort) rewriter.AddGlyph(this.GetTableRecord(StringTable.xjd(-301299982)), this.GetTableRecord(StringTable.xjd(-301299985)), fontData);
        this.locaStream = rewriter.GetLocaStream();
        this.glyfStream = rewriter.GetGlyfStream();
        this.componentStream = rewriter.GetComponentStream();
        this.maxpTable.bjzn(num1);
        // With checkSum the hhea count comes from the rewriter's entry count instead; AddGlyph
        // returning 12 with GetEntryCount 10 stores 12 through maxp and 10 through hhea.
        ushort num2 = !checkSum ? num1 : rewriter.GetEntryCount();
        this.hheaTable.boau(num2);
        if (writeSST)
        {
          this.postTable.bzqh(idbptArr);
          // kernTable is null when the face has no such table, and its update is then skipped.
          this.kernTable?.bgja(fontData, checkSum);
        }
        this.WriteTables(writeSST, font.GetIsDirty(), outputStream);
      }
    }
  }

  /// <summary>
  /// Reads only the head table of the selected face and returns the glyphs ExtractGlyphs picks for
  /// fontData and defaultFontSize, with the rewriter's checkSum argument false.
  /// </summary>
  internal Hashtable ReadGlyphMap(FontMetrics font, SortedIntMap fontData, int defaultFontSize)
  {
    if (font == null)
      throw new ArgumentNullException(StringTable.xjd(-301300212));
    if (fontData == null)
      throw new ArgumentNullException(StringTable.xjd(-301300103));
    using (Stream input = font.GetPen().OpenStream())
    {
      this.reader = new LittleEndianReader(input);
      this.SelectFont(font.GetSourceText());
      this.ReadHeadTable();
      bool isBigEndian = this.header.reserved3 == (short) 0;
      return new GlyphTableRewriter(this.reader, isBigEndian, false, this.glyphMap).ExtractGlyphs(this.GetTableRecord(StringTable.xjd(-301299982)), this.GetTableRecord(StringTable.xjd(-301299985)), fontData, defaultFontSize);
    }
  }

  /// <summary>
  /// Uses the same two-pass layout as WriteFont, writing into the caller's stream. The directory
  /// lists GetOutputTables, the body writer chosen by isCBF appends the tables, and the directory
  /// is rewritten at position 0.
  /// </summary>
  private void WriteTables(bool writeSST, bool isCBF, Stream outputStream)
  {
    this.writer = new BigEndianWriter(outputStream);
    ArrayList sortElements = this.GetOutputTables(writeSST, isCBF);
    int position = this.WriteTableDirectory(sortElements, isCBF);
    this.writer.borv().Position = (long) position;
    if (isCBF)
      this.WriteCffTables(writeSST);
    else
      this.WriteTrueTypeTables(writeSST);
    this.writer.borv().Position = 0L;
    this.WriteTableDirectory(sortElements, isCBF);
  }

  /// <summary>
  /// Writes the 12-byte header and then one 16-byte record per item, and returns the offset just
  /// past them. For 10 items the entry selector is floor(log2 10) = 3, the search range is 8 * 16 =
  /// 128, and the range shift is 160 - 128 = 32.
  /// </summary>
  private int WriteTableDirectory(ArrayList items, bool isCBF)
  {
    // isCBF picks which of the two version values accepted by ReadTableCount is written.
    if (isCBF)
      this.writer.borw(1330926671);
    else
      this.writer.borw(65536);
    this.writer.borw((ushort) items.Count);
    int num1 = (int) Math.Log((double) items.Count, 2.0);
    int num2 = (1 << num1) * 16;
    this.writer.borw((ushort) num2);
    this.writer.borw((ushort) num1);
    int num3 = items.Count * 16 - num2;
    this.writer.borw((ushort) num3);
    // Computed before the records are written: for 10 items starting at 0 this is 12 + 160 = 172.
    int num4 = (int) this.writer.borv().Position + items.Count * 16;
    foreach (object obj in items)
      ((TableRecord) obj).blmq(this.writer);
    return num4;
  }

  private ArrayList GetOutputTables(bool writeSST, bool isCBF)
  {
    ArrayList result = new ArrayList();
    this.AddExistingTables(isCBF ? FontFile.CffTables : FontFile.TrueTypeTables, result);
    if (writeSST)
      this.AddExistingTables(FontFile.LayoutTables, result);
    // Sort uses TableRecord's own ordering, so directory order does not depend on the order the
    // tags are listed.
    result.Sort();
    return result;
  }

  private void AddExistingTables(string[] itemIds, ArrayList result)
  {
    foreach (string itemId in itemIds)
    {
      TableRecord record = this.GetTableRecord(itemId);
      if (record != null)
        result.Add((object) record);
    }
  }

  /// <summary>
  /// Writes table bodies in a fixed order that can differ from directory order; each record's
  /// offset is set as its body is written. ReplaceTable needs every replaced tag to be present in
  /// tables, while CopyTable skips absent ones.
  /// </summary>
  private void WriteTrueTypeTables(bool writeSST)
  {
    this.CopyTable(StringTable.xjd(-301357924));
    this.CopyTable(StringTable.xjd(-301357850));
    this.ReplaceTable(StringTable.xjd(-301300036), this.hheaTable.boav());
    this.ReplaceTable(StringTable.xjd(-301300055), this.maxpTable.bjzo());
    this.ReplaceTable(StringTable.xjd(-301300058), this.componentStream);
    this.CopyTable(StringTable.xjd(-301300077));
    this.CopyTable(StringTable.xjd(-301300088));
    this.CopyTable(StringTable.xjd(-301300091));
    this.ReplaceTable(StringTable.xjd(-301299982), this.locaStream);
    this.ReplaceTable(StringTable.xjd(-301299985), this.glyfStream);
    if (!writeSST)
      return;
    this.CopyTable(StringTable.xjd(-301300015));
    this.ReplaceTable(StringTable.xjd(-301300018), this.postTable.bqdi());
    if (this.kernTable != null)
      this.ReplaceTable(StringTable.xjd(-301300165), this.kernTable.bqdi());
  }

  /// <summary>
  /// Only the re-encoded table is replaced; every other table, including the writeSST ones, is
  /// copied as read.
  /// </summary>
  private void WriteCffTables(bool writeSST)
  {
    this.CopyTable(StringTable.xjd(-301357924));
    this.CopyTable(StringTable.xjd(-301357850));
    this.CopyTable(StringTable.xjd(-301300036));
    this.CopyTable(StringTable.xjd(-301300055));
    this.CopyTable(StringTable.xjd(-301300058));
    this.ReplaceTable(StringTable.xjd(-301299996), this.cffStream);
    if (!writeSST)
      return;
    this.CopyTable(StringTable.xjd(-301300015));
    this.CopyTable(StringTable.xjd(-301300018));
    this.CopyTable(StringTable.xjd(-301300165));
  }

  private void ReadKernTable()
  {
    // Cleared first so that a face without the table leaves kernTable null instead of holding one
    // from an earlier face.
    this.kernTable = (KernTable) null;
    TableRecord record = this.GetTableRecord(StringTable.xjd(-301300165));
    if (record == null)
      return;
    this.SeekToTable(StringTable.xjd(-301300165));
    this.kernTable = new KernTable(this.reader, record.blms());
  }

  internal void ReadHeadTable()
  {
    this.SeekToTable(StringTable.xjd(-301357924));
    this.header = new BinaryHeader(this.reader);
  }

  internal void ReadHheaTable()
  {
    this.SeekToTable(StringTable.xjd(-301300036));
    this.hheaTable = new HmtxTable(this.reader);
  }

  internal void ReadMaxpTable()
  {
    this.SeekToTable(StringTable.xjd(-301300055));
    this.maxpTable = new MaxpTable(this.reader);
  }

  internal void ReadNameTable()
  {
    this.SeekToTable(StringTable.xjd(-301357850));
    this.ParseNameTable((int) this.reader.GetStream().Position);
  }

  internal void ReadOs2Table()
  {
    this.SeekToTable(StringTable.xjd(-301300015));
    this.os2Table = new Os2Table(this.reader);
  }

  /// <summary>
  /// ReadHheaTable and ReadMaxpTable must run first, because GlyphMap takes a count from each.
  /// </summary>
  internal void ReadGlyphMapTable()
  {
    if (this.hheaTable == null)
      throw new InvalidOperationException(StringTable.xjd(-301300106));
    if (this.maxpTable == null)
      throw new InvalidOperationException(StringTable.xjd(-301300158));
    this.SeekToTable(StringTable.xjd(-301300058));
    this.glyphMap = new GlyphMap(this.reader, this.hheaTable.boau(), this.maxpTable.bjzn());
  }

  internal void ReadPostTable()
  {
    this.SeekToTable(StringTable.xjd(-301300018));
    this.postTable = new GdefTable(this.reader);
  }

  /// <summary>
  /// Returns the absolute stream offset of the first record with platform 3 and encoding 0 or 1
  /// whose subtable starts with the ushort 4, or -1 if none does. The table's own first ushort must
  /// be 0.
  /// </summary>
  internal int FindCmapOffset()
  {
    this.SeekToTable(StringTable.xjd(-301300018));
    int position = (int) this.reader.GetStream().Position;
    if ((int) this.reader.ReadUInt16Le() != 0)
      throw new InvalidOperationException(StringTable.xjd(-301288347));
    int count = (int) this.reader.ReadUInt16Le();
    for (int index = 0; index < count; ++index)
    {
      int platformId = (int) this.reader.ReadUInt16Le();
      int encodingId = (int) this.reader.ReadUInt16Le();
      int offset = this.reader.ReadInt32Le();
      if (platformId == 3 && (encodingId == 1 || encodingId == 0))
      {
        int position1 = (int) this.reader.GetStream().Position;
        // Record offsets are relative to the table start, so a table at 1000 with offset 20 gives
        // 1020.
        int subtableOffset = position + offset;
        this.reader.GetStream().Position = (long) subtableOffset;
        if ((int) this.reader.ReadUInt16Le() == 4)
          return subtableOffset;
        // A subtable of another format sends the reader back to the record list, so the scan
        // continues with the next record.
        this.reader.GetStream().Position = (long) position1;
      }
    }
    return -1;
  }

  /// <summary>
  /// Builds FontMetrics from the header, nameTable, os2Table, hheaTable, maxpTable, glyphMap and
  /// postTable fields, which LoadFontStream fills first.
  /// </summary>
  internal FontMetrics BuildFontMetrics()
  {
    FontMetrics metrics = new FontMetrics();
    metrics.awuj(this.fontIndex);
    metrics.awtt((int) this.header.minorVersion);
    metrics.awuc((int) this.header.flags1);
    metrics.awud((int) this.header.flags2);
    metrics.awue((int) this.header.flags3);
    metrics.awuf((int) this.header.flags4);
    metrics.awtt(this.GetRequiredName(NameId.FamilyName));
    metrics.awtu(this.GetRequiredName(NameId.SubfamilyName));
    metrics.awtz(this.GetRequiredName(NameId.FullName));
    metrics.awtv(this.GetNameString(NameId.PostScriptName));
    TableRecord cffRecord = this.GetTableRecord(StringTable.xjd(-301299996));
    // A face that has the CffTables-only table but lacks either glyph table is flagged through
    // awtz(true), and the validator's ayek result is stored.
    if (cffRecord != null && (this.GetTableRecord(StringTable.xjd(-301299982)) == null || this.GetTableRecord(StringTable.xjd(-301299985)) == null))
    {
      metrics.awtz(true);
      TableChecksumValidator validator = new TableChecksumValidator(this.reader, cffRecord.blmr(), cffRecord.blms());
      validator.ayej();
      metrics.awtv(validator.ayek());
    }
    if (metrics.GetIsDirty())
    {
      // The sum bfst + bfsu is used only when it lies strictly between maxHeight / 1.8 and
      // maxHeight * 1.8. With GetMaxHeightScaled 1000 that range is about 555.6 to 1800, so 1200
      // passes and 2000 falls back to hhea.
      float num1 = metrics.GetMaxHeightScaled() / 1.8f;
      float num2 = metrics.GetMaxHeightScaled() * 1.8f;
      int num5 = this.os2Table.bfst + this.os2Table.bfsu;
      bool flag1 = (float) num5 < num2 && (float) num5 > num1;
      // hhea values are also used when bfsq and bfsr are both zero.
      bool useHhea = this.os2Table.bfsq == 0 && this.os2Table.bfsr == 0 || !flag1;
      int ascent;
      if (!useHhea)
        ascent = this.os2Table.bfst;
      else
        ascent = this.hheaTable.boae;
      metrics.awtu(ascent);
      // The hhea boaf is negated, so -200 gives 200, while the os2Table bfsu is used as is.
      metrics.awtz(useHhea ? -this.hheaTable.boaf : this.os2Table.bfsu);
      metrics.awtv(!useHhea && metrics.GetIsDirty() ? this.os2Table.bfst + this.os2Table.bfsu : this.hheaTable.boae - this.hheaTable.boaf + this.hheaTable.boag);
    }
    else
    {
      // This branch uses hhea values only, taking boaf and boag as absolute values.
      metrics.awtu((int) this.hheaTable.boae);
      metrics.awtz((int) Math.Abs(this.hheaTable.boaf));
      metrics.awtv(metrics.GetLeftBearing() + metrics.GetRightBearing() + Math.Abs(this.hheaTable.boag));
    }
    // When GetHeight reports zero, the span between GetMaxWidth and GetOffsetX is stored through
    // awtv and split 0.8 and 0.2 through awtu and awtz; a span of 1000 gives 800 and 200.
    if (metrics.GetHeight() == 0)
    {
      metrics.awtv(Math.Abs(metrics.GetMaxWidth() - metrics.GetOffsetX()));
      metrics.awtu((int) (metrics.GetHeight() * 0.8));
      metrics.awtz((int) (metrics.GetHeight() * 0.2));
    }
    // Converts the hhea boam/boal pair to degrees and negates it; boam 1 with boal 1 gives -45.
    metrics.awtz((float) (-Math.Atan2((double) this.hheaTable.boam, (double) this.hheaTable.boal) * 180.0 / Math.PI));
    metrics.awuh((int) this.hheaTable.boah);
    metrics.awtu(this.header.majorVersion);
    metrics.awuk((int) this.os2Table.bfse);
    metrics.awub((int) this.os2Table.bfsf);
    metrics.awty((int) this.os2Table.bfrx);
    metrics.awua((int) this.os2Table.bfrz);
    metrics.awtw((int) this.os2Table.bfsb);
    metrics.awtx((int) this.os2Table.bfsd);
    metrics.awtt(this.os2Table.bftc());
    // FontStyle.Bold is added when GetDisplayName contains that fixed text, even if the style
    // flags from os2Table lack it.
    if (BinaryHelpers.ContainsText(metrics.GetDisplayName(), StringTable.xjd(-301406556), false))
      metrics.awtt(metrics.GetStyleFlags() | FontStyle.Bold);
    metrics.awug((int) this.os2Table.bfsy);
    metrics.awtt(this.GetTableRecord(StringTable.xjd(-301299982)));
    metrics.awtu(this.GetTableRecord(StringTable.xjd(-301299985)));
    this.GetTableRecord(StringTable.xjd(-301299816));
    metrics.SetIsSymbolic(this.header.reserved3 == (short) 0);
    metrics.awtt(this.postTable.bzqh(this.glyphMap));
    metrics.awtt(this.postTable);
    metrics.awtt(new TableHeaderReader(this.reader, this.GetTableRecord(StringTable.xjd(-301299819)), metrics.GetFontTable().Count + 1));
    metrics.awtt(this.glyphMap);
    // True only when bit value 4 of bfrv is set and bit value 8 is clear, so 4 gives true and 12
    // gives false.
    metrics.awtu((this.os2Table.bfrv & 4) != 0 && (this.os2Table.bfrv & 8) == 0);
    metrics.awtt(this.os2Table);
    metrics.SetGlyphCode(this.maxpTable.bjzn());
    return metrics;
  }

  /// <summary>
  /// Precondition: itemId must be in tables, because a missing tag leaves record null and the call
  /// fails.
  /// </summary>
  internal void SeekToTable(string itemId)
  {
    TableRecord record = this.GetTableRecord(itemId);
    this.reader.GetStream().Position = (long) record.blmr();
  }

  /// <summary>
  /// Returns null for a tag the current face lacks.
  /// </summary>
  internal TableRecord GetTableRecord(string itemId) => (TableRecord) this.tables[(object) itemId];

  internal byte[] ReadTableBytes(string itemId)
  {
    TableRecord record = this.GetTableRecord(itemId);
    this.reader.GetStream().Position = (long) record.blmr();
    return this.reader.ReadBytes(record.blms());
  }

  internal string GetNameString(NameId code) => this.nameTable.FindName(code);

  internal string GetRequiredName(NameId code)
  {
    return this.GetNameString(code) ?? throw new InvalidOperationException(StringTable.xjd(-301299838));
  }

  /// <summary>
  /// Writes the bytes of stream at the writer position and sets the record's offset, checksum and
  /// unpadded length. Padding follows, so the next table starts on a 4-byte boundary. The tag must
  /// already be in tables.
  /// </summary>
  internal void ReplaceTable(string itemId, MemoryStream stream)
  {
    TableRecord record = this.GetTableRecord(itemId);
    record.blmr((int) this.writer.borv().Position);
    byte[] buffer = stream.ToArray();
    this.writer.borw(buffer, 0, buffer.Length);
    record.blmq(TableRecord.blmq(buffer, 0, buffer.Length));
    record.blms((int) stream.Length);
    this.PadToFourBytes();
  }

  /// <summary>
  /// Copies the original bytes unchanged and updates only the record's offset, keeping the length
  /// and checksum it read. Absent tags return at once, and any exception is swallowed.
  /// </summary>
  internal void CopyTable(string itemId)
  {
    try
    {
      TableRecord entry = this.GetTableRecord(itemId);
      if (entry == null)
        return;
      this.reader.GetStream().Position = (long) entry.blmr();
      byte[] buffer = this.reader.ReadBytes(entry.blms());
      entry.blmr((int) this.writer.borv().Position);
      this.writer.borw(buffer, 0, buffer.Length);
      this.PadToFourBytes();
    }
    catch
    {
    }
  }

  internal void PadToFourBytes() => BinaryHelpers.AlignPosition(this.writer.borv(), 4);

  /// <summary>
  /// Lists the faces in file: every member of a collection whose directory passes
  /// ReadTableDirectory, or the faces of a single font, each bound to file through buxk. file.bhrr
  /// receives whether the file was a collection. Returns an empty array for no data, and null when
  /// no valid directory is found or BuildEntries gives null.
  /// </summary>
  internal FontFace[] ReadFontFaces(ContentBase file)
  {
    if (!file.HasData())
      return new FontFace[0];
    Stream input = file.OpenStream();
    try
    {
      this.reader = new LittleEndianReader(input);
      if (this.ReadCollectionHeader())
      {
        FontFace[] faces = this.ReadCollectionFaces();
        foreach (FontFace face in faces)
          face.buxk(file);
        file.bhrr(true);
        return faces;
      }
      if (this.ReadTableDirectory(0))
      {
        this.ReadHeadTable();
        this.ReadNameTable();
        string obj1 = this.nameTable.FindName(NameId.FamilyName);
        string[] strArray = this.nameTable.GetAllNames(NameId.FamilyName);
        string obj2 = this.nameTable.FindName(NameId.SubfamilyName);
        try
        {
          // When the lowercased subfamily equals one of two fixed strings, FontDefault.yfi records
          // family, length and subfamily if this file is longer than the length already stored, so
          // the largest such file wins. Failures here are ignored.
          if (BinaryHelpers.HasText(obj2))
          {
            if (FontDefault.yfi.yfr() < input.Length && obj2.ToLower() == StringTable.xjd(-301261575))
            {
              FontDefault.yfi.yfp(obj1);
              FontDefault.yfi.yfp(input.Length);
              FontDefault.yfi.yfq(obj2);
            }
            if (FontDefault.yfi.yfu() < input.Length && obj2.ToLower() == StringTable.xjd(-301265937))
            {
              FontDefault.yfi.yfs(obj1);
              FontDefault.yfi.yfq(input.Length);
              FontDefault.yfi.yft(obj2);
            }
          }
        }
        catch (Exception)
        {
        }
        // Unlike the collection path, this replaces any set already stored for the family instead
        // of merging into it.
        if (BinaryHelpers.HasText(obj1) && strArray != null && strArray.Length != 0)
        {
          Hashtable hashtable = new Hashtable();
          this.glyphNameSets[(object) obj1] = (object) hashtable;
          foreach (string key in strArray)
            hashtable[(object) key] = (object) 0;
        }
        FontFace[] faces = this.nameTable.BuildEntries(this.header.fileSize);
        if (faces != null)
        {
          foreach (FontFace face in faces)
            face.buxk(file);
          file.bhrr(false);
          return faces;
        }
        return (FontFace[]) null;
      }
      return (FontFace[]) null;
    }
    finally
    {
      if (input != null)
        input.Dispose();
    }
  }

  /// <summary>
  /// Reads the collection tag and version from position 0, and returns false for anything else.
  /// </summary>
  private bool ReadCollectionHeader()
  {
    this.reader.GetStream().Position = 0L;
    if (new string(this.reader.ReadChars(4)) != StringTable.xjd(-301299773))
      return false;
    int version = this.reader.ReadInt32Le();
    switch (version)
    {
      case 65536:
      case 131072:
        int count = this.reader.ReadInt32Le();
        // Rejects a count that is negative or whose offset list would not fit in the bytes left:
        // with 20 bytes left, a count of 6 needs 24 and fails.
        long remaining = this.reader.GetStream().Length - this.reader.GetStream().Position;
        if (count < 0 || (long) count * 4L > remaining)
          return false;
        this.fontCount = count;
        this.fontOffsets = new uint[this.fontCount];
        for (int index = 0; index < this.fontCount; ++index)
          this.fontOffsets[index] = this.reader.ReadUInt32Le();
        // The larger version has three more uint32 after the offsets; they are read and discarded.
        if (131072 == version)
        {
          this.reader.ReadUInt32Le();
          this.reader.ReadUInt32Le();
          this.reader.ReadUInt32Le();
        }
        return true;
      default:
        return false;
    }
  }

  /// <summary>
  /// Reads each member's directory at its offset and skips members that fail ReadTableDirectory. It
  /// merges family names into glyphNameSets and maps each full name to the member offset, with a
  /// later member winning on a duplicate name. Throws when the header gave no members.
  /// </summary>
  private FontFace[] ReadCollectionFaces()
  {
    if (this.fontCount <= 0)
      throw new InvalidOperationException(StringTable.xjd(-301299912));
    ArrayList sortElements = new ArrayList();
    for (int index = 0; index < this.fontCount; ++index)
    {
      if (this.ReadTableDirectory((int) this.fontOffsets[index]))
      {
        this.ReadHeadTable();
        this.ReadNameTable();
        string str = this.nameTable.FindName(NameId.FamilyName);
        string[] strArray = this.nameTable.GetAllNames(NameId.FamilyName);
        if (BinaryHelpers.HasText(str) && strArray != null && strArray.Length != 0)
        {
          if (!this.glyphNameSets.ContainsKey((object) str))
            this.glyphNameSets[(object) str] = (object) new Hashtable();
          Hashtable hashtable = (Hashtable) this.glyphNameSets[(object) str];
          foreach (string key in strArray)
            hashtable[(object) key] = (object) 0;
        }
        foreach (string key in this.nameTable.GetAllNames(NameId.FullName))
          this.faceOffsetsByName[(object) key] = (object) this.fontOffsets[index];
        FontFace[] faces = this.nameTable.BuildEntries(this.header.fileSize);
        if (faces != null)
          FontFile.AddFaces(sortElements, faces);
      }
    }
    return FontFile.ToFaceArray(sortElements);
  }

  /// <summary>
  /// Finds offset in fontOffsets; an offset that is not listed leaves fontIndex at 0.
  /// </summary>
  private void SelectFontIndex(uint offset)
  {
    this.fontIndex = 0;
    for (int index = 0; index < this.fontOffsets.Length; ++index)
    {
      if ((int) offset == (int) this.fontOffsets[index])
      {
        this.fontIndex = index;
        break;
      }
    }
  }

  /// <summary>
  /// Parses the name table from the reader position bof: the version must be 0, then come the
  /// count, the string-area offset and the 12-byte records. Records with language 0, or with an
  /// encoding the switch leaves null, are skipped.
  /// </summary>
  private void ParseNameTable(int bof)
  {
    if ((int) this.reader.ReadUInt16Le() != 0)
      throw new InvalidOperationException(StringTable.xjd(-301299932));
    int count = (int) this.reader.ReadUInt16Le();
    int stringOffset = (int) this.reader.ReadUInt16Le();
    this.nameTable = new LocalizedNameTable();
    for (int index1 = 0; index1 < count; ++index1)
    {
      int platformId = (int) this.reader.ReadUInt16Le();
      int encodingId = (int) this.reader.ReadUInt16Le();
      int languageId = (int) this.reader.ReadUInt16Le();
      int nameId = (int) this.reader.ReadUInt16Le();
      int byteCount = (int) this.reader.ReadUInt16Le();
      int offset = (int) this.reader.ReadUInt16Le();
      Encoding encoding = (Encoding) null;
      bool flag = false;
      // Platform 0, and platform 3 with encoding 0, 1 or 10, decode as big-endian UTF-16. Platform
      // 1 with encoding 0, 1, 3 or 25 uses code page 1252. Platform 1/2 and 3/4 set flag and use a
      // named encoding.
      switch (platformId)
      {
        case 0:
          encoding = Encoding.BigEndianUnicode;
          break;
        case 1:
          if (encodingId == 0 || encodingId == 1 || encodingId == 3 || encodingId == 25)
          {
            encoding = Encoding.GetEncoding(1252);
            break;
          }
          if (encodingId == 2)
          {
            encoding = Encoding.GetEncoding(StringTable.xjd(-301288149));
            flag = true;
            break;
          }
          break;
        case 3:
          if (encodingId == 0 || encodingId == 1 || encodingId == 10)
          {
            encoding = Encoding.BigEndianUnicode;
            break;
          }
          if (encodingId == 4)
          {
            encoding = Encoding.GetEncoding(StringTable.xjd(-301288149));
            flag = true;
            break;
          }
          break;
      }
      if (encoding != null && languageId != 0)
      {
        int position = (int) this.reader.GetStream().Position;
        // String offsets are relative to bof + stringOffset; the record position is saved and
        // restored so the loop continues with the next record.
        this.reader.GetStream().Position = (long) (bof + stringOffset + offset);
        byte[] numArray1 = this.reader.ReadBytes(byteCount);
        string str;
        // Zero bytes are dropped before decoding, so 00 xx 00 yy decodes as the two bytes xx yy.
        if (flag)
        {
          byte[] numArray2 = new byte[numArray1.Length];
          int length = 0;
          foreach (byte num5 in numArray1)
          {
            if (num5 != (byte) 0)
              numArray2[length++] = num5;
          }
          str = encoding.GetString(numArray2, 0, length);
        }
        else
          str = encoding.GetString(numArray1);
        this.nameTable.SetEntry((NameId) nameId, languageId, str);
        this.reader.GetStream().Position = (long) position;
      }
    }
  }

  /// <summary>
  /// Loads the directory at dirStreamPos into a new tables list, where a later record replaces an
  /// earlier one with the same tag. The face is accepted only if it has both glyph tables, or if it
  /// has the CffTables-only table and TableChecksumValidator.ayej succeeds for it.
  /// </summary>
  private bool ReadTableDirectory(int dirStreamPos)
  {
    this.reader.GetStream().Position = (long) dirStreamPos;
    int num1 = this.ReadTableCount();
    if (num1 <= 0)
      return false;
    this.tables = new SortedList2();
    for (int index = 0; index < num1; ++index)
    {
      TableRecord record = new TableRecord(this.reader);
      this.tables[(object) record.blmm] = (object) record;
    }
    TableRecord cffRecord = this.GetTableRecord(StringTable.xjd(-301299996));
    if (cffRecord == null)
    {
      if (this.GetTableRecord(StringTable.xjd(-301299982)) == null || this.GetTableRecord(StringTable.xjd(-301299985)) == null)
        return false;
    }
    else if (!new TableChecksumValidator(this.reader, cffRecord.blmr(), cffRecord.blms()).ayej())
      return false;
    return true;
  }

  /// <summary>
  /// Accepts the two version values WriteTableDirectory writes, returns the table count and skips
  /// the three ushort search fields; any other version gives -1.
  /// </summary>
  private int ReadTableCount()
  {
    switch (this.reader.ReadInt32Le())
    {
      case 65536:
      case 1330926671:
        ushort num = this.reader.ReadUInt16Le();
        this.reader.ReadUInt16Le();
        this.reader.ReadUInt16Le();
        this.reader.ReadUInt16Le();
        return (int) num;
      default:
        return -1;
    }
  }

  internal Hashtable GetGlyphNameSets() => this.glyphNameSets;

  /// <summary>
  /// LoadFont owns and disposes the stream; LoadFontStream leaves disposal to its caller.
  /// </summary>
  internal FontMetrics LoadFont(ContentBase file, string key)
  {
    using (Stream stream = file.OpenStream())
    {
      FontMetrics metrics = this.LoadFontStream(stream, key);
      metrics.awtt(file);
      return metrics;
    }
  }

  internal FontMetrics LoadFontFile(string filename, string key)
  {
    return this.LoadFont((ContentBase) new FileFontSource(filename), key);
  }

  internal FontMetrics LoadFontBytes(byte[] bytes, string key)
  {
    return this.LoadFont((ContentBase) new ByteArrayContent(bytes), key);
  }

  /// <summary>
  /// The read order matters: hhea and maxp must come before the glyph map, and the name, os2Table
  /// and post reads must finish before BuildFontMetrics uses them.
  /// </summary>
  internal FontMetrics LoadFontStream(Stream stream, string key)
  {
    this.reader = new LittleEndianReader(stream);
    this.SelectFont(key);
    this.ReadHeadTable();
    this.ReadNameTable();
    this.ReadOs2Table();
    this.ReadHheaTable();
    this.ReadMaxpTable();
    this.ReadGlyphMapTable();
    this.ReadPostTable();
    return this.BuildFontMetrics();
  }

  /// <summary>
  /// Points tables at the face to use. For a collection, key must be a full name that
  /// ReadCollectionFaces recorded; an unknown key unboxes null and fails before ReadTableDirectory
  /// runs. For a single font, key is ignored and a valid directory at 0 is required.
  /// </summary>
  private void SelectFont(string key)
  {
    this.fontIndex = 0;
    if (this.ReadCollectionHeader())
    {
      this.ReadCollectionFaces();
      uint offset = (uint) this.faceOffsetsByName[(object) key];
      this.SelectFontIndex(offset);
      if (!this.ReadTableDirectory((int) offset))
        throw new InvalidOperationException(StringTable.xjd(-301299841));
    }
    else
    {
      if (!this.ReadTableDirectory(0))
        throw new InvalidOperationException(StringTable.xjd(-301299880));
    }
  }

  private static void AddFaces(ArrayList list, FontFace[] faces)
  {
    for (int index = 0; index < faces.Length; ++index)
      list.Add((object) faces[index]);
  }

  private static FontFace[] ToFaceArray(ArrayList list)
  {
    FontFace[] faces = new FontFace[list.Count];
    for (int index = 0; index < list.Count; ++index)
      faces[index] = (FontFace) list[index];
    return faces;
  }
}
