using System.IO;

internal sealed class TableParser
{
  /// <summary>
  /// Serializes the first byteSize/2 values of a name string; byteSize is a byte count and each
  /// value is two bytes, so a 12-byte name writes 6 values.
  /// </summary>
  private static byte[] WriteValues(BigEndianUInt16[] values, ushort byteSize)
  {
    using (MemoryStream memoryStream = new MemoryStream())
    {
      using (BinaryWriter binaryWriter = new BinaryWriter((Stream) memoryStream))
      {
        // An odd byteSize drops its last byte; a null values array with byteSize 0 writes nothing
        // and yields an empty array.
        uint num = (uint) ((int) byteSize / 2);
        for (int index = 0; (long) index < (long) num; ++index)
          binaryWriter.Write((ushort) values[index]);
        return memoryStream.ToArray();
      }
    }
  }

  /// <summary>
  /// Returns null when any table directory entry, the OS/2, head or name table, or a chosen name
  /// string would reach past length; length is the font's byte size.
  /// </summary>
  internal static SerializedHeader ReadFileInfo(Stream stream, uint length)
  {
    SerializedHeader header = new SerializedHeader();
    // These fields are set before the size checks, but a failed check discards the whole header.
    header.HeaderFlags = length;
    uint num1 = 131073;
    header.elca = num1;
    uint num2 = 0;
    header.HeaderLength = num2;
    // 12 bytes is the fixed part of the font header read below.
    if (length < 12U)
      return null;
    TableParser.FontHeader fontHeader = new TableParser.FontHeader();
    fontHeader.ReadFrom(stream);
    // Each table record takes 16 bytes, so 5 tables need at least 12 + 5*16 = 92 bytes.
    if ((long) length < 12L + (long) (ushort) fontHeader.numTables * 16L)
      return null;
    bool flag1 = false;
    bool flag2 = false;
    bool flag3 = false;
    BigEndianUInt16[] values1 = null;
    ushort byteSize1 = 0;
    BigEndianUInt16[] values2 = null;
    ushort byteSize2 = 0;
    BigEndianUInt16[] values3 = null;
    ushort byteSize3 = 0;
    BigEndianUInt16[] values4 = null;
    ushort byteSize4 = 0;
    for (int index = 0; index < (int) (ushort) fontHeader.numTables; ++index)
    {
      uint num3 = (uint) fontHeader.tableRecords[index].offset;
      uint num4 = (uint) fontHeader.tableRecords[index].length;
      // The separate offset and length checks keep each value within length on its own; the sum is
      // computed in long so it cannot wrap.
      if ((long) length < (long) num3 || (long) length < (long) num4 || (long) length < (long) num3 + (long) num4)
        return null;
      string tag = System.Text.Encoding.ASCII.GetString((byte[]) fontHeader.tableRecords[index].tag);
      if (tag == StringDecoder2.GetString(1580594259))
      {
        // The 96-byte minimum covers the OS/2 fields up to the code page ranges; the fields read
        // after those are not bounded by this check.
        if ((long) length < (long) num3 + 96L)
          return null;
        flag1 = true;
        TableParser.Os2Table os2Table = new TableParser.Os2Table();
        stream.Seek((long) num3, SeekOrigin.Begin);
        os2Table.ReadFrom(stream);
        header.HeaderPayload = new byte[10];
        for (int index1 = 0; index1 < 10; ++index1)
          header.HeaderPayload[index1] = os2Table.panose[index1];
        // Only bit 0 of the selection flags is kept.
        header.elce = (byte) ((ushort) os2Table.selection & 1);
        header.Offset = (ushort) os2Table.weightClass;
        header.MajorVersion = 0;
        header.Indices = new uint[4];
        for (int index2 = 0; index2 < 4; ++index2)
          header.Indices[index2] = (uint) os2Table.unicodeRanges[index2];
        header.Offsets = new uint[2];
        for (int index3 = 0; index3 < 2; ++index3)
          header.Offsets[index3] = (uint) os2Table.codePageRanges[index3];
      }
      else if (tag == StringDecoder2.GetString(1580594623))
      {
        // 54 bytes is the full size of the head table structure read here.
        if ((long) length < (long) num3 + 54L)
          return null;
        flag2 = true;
        TableParser.HeadTable headTable = new TableParser.HeadTable();
        stream.Seek((long) num3, SeekOrigin.Begin);
        headTable.ReadFrom(stream);
        header.elck = (uint) headTable.checksumAdjustment;
      }
      else if (tag == StringDecoder2.GetString(1580696750))
      {
        // 6 bytes covers format, count and stringOffset; each name record is checked for its own
        // 12 bytes in the loop.
        if ((long) length < (long) num3 + 6L)
          return null;
        flag3 = true;
        TableParser.NameTable2 nameTable = new TableParser.NameTable2();
        stream.Seek((long) num3, SeekOrigin.Begin);
        nameTable.ReadFrom(stream);
        for (int recordIndex = 0; recordIndex < (int) (ushort) nameTable.count; ++recordIndex)
        {
          // The check runs after the whole name table has been read, so it only rejects data
          // already consumed; record n ends at offset 6 + (n+1)*12.
          if ((long) length < (long) num3 + 6L + (long) ((recordIndex + 1) * 12))
            return null;
          // Only Windows platform, Unicode BMP encoding, US English (1033) records are used.
          if ((ushort) nameTable.nameRecords[recordIndex].platformId == (ushort) 3 && (ushort) nameTable.nameRecords[recordIndex].encodingId == (ushort) 1 && (ushort) nameTable.nameRecords[recordIndex].languageId == (ushort) 1033)
          {
            // The string lies at table offset + stringOffset + record offset and spans record
            // length bytes.
            if ((long) length < (long) num3 + (long) (ushort) nameTable.stringOffset + (long) (ushort) nameTable.nameRecords[recordIndex].offset + (long) (ushort) nameTable.nameRecords[recordIndex].length)
              return null;
            ushort num6 = (ushort) nameTable.nameRecords[recordIndex].length;
            stream.Seek((long) num3 + (long) (ushort) nameTable.stringOffset + (long) (ushort) nameTable.nameRecords[recordIndex].offset, SeekOrigin.Begin);
            BinaryReader binaryReader = new BinaryReader(stream);
            // The array holds length entries but only length/2 of them are ever written out, so
            // the unread tail stays zero.
            BigEndianUInt16[] values5 = new BigEndianUInt16[(int) num6];
            for (int index4 = 0; (long) index4 < (long) num6; ++index4)
            {
              // The read stops at the end of the stream rather than throwing; the remaining
              // entries stay zero.
              if (binaryReader.BaseStream.Length - binaryReader.BaseStream.Position >= 2L)
                values5[index4] = (BigEndianUInt16) binaryReader.ReadUInt16();
            }
            // Name IDs 1, 2, 4 and 5 are kept; when several records match, the last one wins.
            switch ((ushort) nameTable.nameRecords[recordIndex].nameId)
            {
              case 1:
                byteSize1 = num6;
                values1 = values5;
                continue;
              case 2:
                byteSize2 = num6;
                values2 = values5;
                continue;
              case 4:
                byteSize3 = num6;
                values3 = values5;
                continue;
              case 5:
                byteSize4 = num6;
                values4 = values5;
                continue;
              default:
                continue;
            }
          }
        }
      }
      // Scanning stops once all three tables have been seen; any tables after them are never
      // bounds-checked.
      if (flag1 && flag2 && flag3)
        break;
    }
    short num7 = 1;
    header.Mode = num7;
    short num8 = 20556;
    header.elch = num8;
    uint[] numArray = new uint[4];
    numArray[0] = 0U;
    numArray[1] = 0U;
    numArray[2] = 0U;
    numArray[3] = 0U;
    header.elcl = numArray;
    int num9 = 0;
    header.FirstBlockSize = num9;
    // Byte counts are cast to short, so a length above 32767 turns negative.
    short num10 = (short) byteSize1;
    header.FirstBlockCount = num10;
    // A name ID that was never found gives an empty block with count 0.
    byte[] numArray1 = TableParser.WriteValues(values1, byteSize1);
    header.elco = numArray1;
    short num11 = (short) byteSize2;
    header.SecondBlockCount = num11;
    byte[] numArray2 = TableParser.WriteValues(values2, byteSize2);
    header.elcr = numArray2;
    short num12 = (short) byteSize4;
    // ID 5 is stored in the third block and ID 4 in the fourth, so the order differs from the IDs.
    header.elct = num12;
    byte[] numArray3 = TableParser.WriteValues(values4, byteSize4);
    header.ThirdBlockData = numArray3;
    short num13 = (short) byteSize3;
    header.FourthBlockCount = num13;
    byte[] numArray4 = TableParser.WriteValues(values3, byteSize3);
    header.FourthBlockData = numArray4;
    // Total size is 100 fixed bytes, plus the four string byte counts, plus the font length; for
    // example, 100 + 12 + 14 + 0 + 20 + 5000 = 5146.
    uint num14 = (uint) (100 + (int) byteSize1 + (int) byteSize2 + (int) byteSize4 + (int) byteSize3) + length;
    header.elby = num14;
    return header;
  }

  /// <summary>
  /// The 16-byte directory entry; the four fields are read in order.
  /// </summary>
  private sealed class TableRecord
  {
    internal SwappedUInt32 tag;
    private SwappedUInt32 checkSum;
    internal SwappedUInt32 offset;
    internal SwappedUInt32 length;

    internal void ReadFrom(Stream stream)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      this.tag = (SwappedUInt32) binaryReader.ReadUInt32();
      this.checkSum = (SwappedUInt32) binaryReader.ReadUInt32();
      this.offset = (SwappedUInt32) binaryReader.ReadUInt32();
      this.length = (SwappedUInt32) binaryReader.ReadUInt32();
    }
  }

  private sealed class HeadTable
  {
    private uint version;
    private uint fontRevision;
    internal SwappedUInt32 checksumAdjustment;
    private SwappedUInt32 magicNumber;
    private BigEndianUInt16 flags;
    private BigEndianUInt16 unitsPerEm;
    private readonly uint[] created = new uint[2];
    private readonly uint[] modified = new uint[2];
    private BigEndianUInt16 xMin;
    private BigEndianUInt16 yMin;
    private BigEndianUInt16 xMax;
    private BigEndianUInt16 yMax;
    private BigEndianUInt16 macStyle;
    private BigEndianUInt16 lowestRecPpem;
    private BigEndianUInt16 fontDirectionHint;
    private BigEndianUInt16 indexToLocFormat;
    private BigEndianUInt16 glyphDataFormat;

    /// <summary>
    /// The fields are read in their on-disk order, 54 bytes in all; changing that order shifts
    /// every field after it.
    /// </summary>
    internal void ReadFrom(Stream stream)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      this.version = binaryReader.ReadUInt32();
      this.fontRevision = binaryReader.ReadUInt32();
      this.checksumAdjustment = (SwappedUInt32) binaryReader.ReadUInt32();
      this.magicNumber = (SwappedUInt32) binaryReader.ReadUInt32();
      this.flags = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.unitsPerEm = (BigEndianUInt16) binaryReader.ReadUInt16();
      for (int index = 0; index < 2; ++index)
        this.created[index] = binaryReader.ReadUInt32();
      for (int index = 0; index < 2; ++index)
        this.modified[index] = binaryReader.ReadUInt32();
      this.xMin = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.yMin = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.xMax = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.yMax = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.macStyle = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.lowestRecPpem = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.fontDirectionHint = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.indexToLocFormat = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.glyphDataFormat = (BigEndianUInt16) binaryReader.ReadUInt16();
    }
  }

  private sealed class Os2Table
  {
    internal byte[] panose = new byte[10];
    private BigEndianUInt16 version;
    private BigEndianUInt16 avgCharWidth;
    internal BigEndianUInt16 weightClass;
    private BigEndianUInt16 widthClass;
    private BigEndianUInt16 typeFlags;
    private BigEndianUInt16 subscriptXSize;
    private BigEndianUInt16 subscriptYSize;
    private BigEndianUInt16 subscriptXOffset;
    private BigEndianUInt16 subscriptYOffset;
    private BigEndianUInt16 superscriptXSize;
    private BigEndianUInt16 superscriptYSize;
    private BigEndianUInt16 superscriptXOffset;
    private BigEndianUInt16 superscriptYOffset;
    private BigEndianUInt16 strikeoutSize;
    private BigEndianUInt16 strikeoutPosition;
    private BigEndianUInt16 familyClass;
    internal BigEndianUInt16 selection;
    internal readonly SwappedUInt32[] unicodeRanges = new SwappedUInt32[4];
    private char[] vendorId = new char[4];
    private BigEndianUInt16 firstCharIndex;
    private BigEndianUInt16 lastCharIndex;
    private BigEndianUInt16 typoAscender;
    private BigEndianUInt16 typoDescender;
    private BigEndianUInt16 typoLineGap;
    private BigEndianUInt16 winAscent;
    private BigEndianUInt16 winDescent;
    internal readonly SwappedUInt32[] codePageRanges = new SwappedUInt32[2];
    private BigEndianUInt16 xHeight;
    private BigEndianUInt16 capHeight;
    private BigEndianUInt16 defaultChar;
    private BigEndianUInt16 breakChar;
    private BigEndianUInt16 maxContext;

    /// <summary>
    /// The read order must follow the on-disk layout exactly, with panose coming right after
    /// familyClass.
    /// </summary>
    internal void ReadFrom(Stream stream)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      this.version = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.avgCharWidth = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.weightClass = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.widthClass = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.typeFlags = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.subscriptXSize = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.subscriptYSize = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.subscriptXOffset = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.subscriptYOffset = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.superscriptXSize = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.superscriptYSize = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.superscriptXOffset = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.superscriptYOffset = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.strikeoutSize = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.strikeoutPosition = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.familyClass = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.panose = binaryReader.ReadBytes(10);
      for (int index = 0; index < 4; ++index)
        this.unicodeRanges[index] = (SwappedUInt32) binaryReader.ReadUInt32();
      // ReadChars uses the reader's default UTF-8 decoding, which can use a different number of
      // bytes than four if the data is not ASCII.
      this.vendorId = binaryReader.ReadChars(4);
      this.selection = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.firstCharIndex = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.lastCharIndex = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.typoAscender = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.typoDescender = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.typoLineGap = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.winAscent = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.winDescent = (BigEndianUInt16) binaryReader.ReadUInt16();
      for (int index = 0; index < 2; ++index)
        this.codePageRanges[index] = (SwappedUInt32) binaryReader.ReadUInt32();
      this.xHeight = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.capHeight = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.defaultChar = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.breakChar = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.maxContext = (BigEndianUInt16) binaryReader.ReadUInt16();
    }
  }

  /// <summary>
  /// A 12-byte entry made of six 16-bit fields.
  /// </summary>
  private sealed class NameRecord
  {
    internal BigEndianUInt16 platformId;
    internal BigEndianUInt16 encodingId;
    internal BigEndianUInt16 languageId;
    internal BigEndianUInt16 nameId;
    internal BigEndianUInt16 length;
    internal BigEndianUInt16 offset;

    internal void ReadFrom(Stream stream)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      this.platformId = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.encodingId = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.languageId = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.nameId = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.length = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.offset = (BigEndianUInt16) binaryReader.ReadUInt16();
    }
  }

  private sealed class FontHeader
  {
    private uint sfntVersion;
    internal BigEndianUInt16 numTables;
    private BigEndianUInt16 searchRange;
    private BigEndianUInt16 entrySelector;
    private BigEndianUInt16 rangeShift;
    internal TableParser.TableRecord[] tableRecords;

    internal void ReadFrom(Stream stream)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      this.sfntVersion = binaryReader.ReadUInt32();
      this.numTables = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.searchRange = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.entrySelector = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.rangeShift = (BigEndianUInt16) binaryReader.ReadUInt16();
      // A count of zero gives an empty directory; the table loop then finds nothing and every
      // block stays empty.
      this.tableRecords = new TableParser.TableRecord[(int) (ushort) this.numTables];
      for (int index = 0; index < (int) (ushort) this.numTables; ++index)
      {
        TableParser.TableRecord tableRecord = new TableParser.TableRecord();
        tableRecord.ReadFrom(stream);
        this.tableRecords[index] = tableRecord;
      }
    }
  }

  private sealed class NameTable2
  {
    internal BigEndianUInt16 format;
    internal BigEndianUInt16 count;
    internal BigEndianUInt16 stringOffset;
    internal TableParser.NameRecord[] nameRecords;

    internal void ReadFrom(Stream stream)
    {
      BinaryReader binaryReader = new BinaryReader(stream);
      this.format = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.count = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.stringOffset = (BigEndianUInt16) binaryReader.ReadUInt16();
      this.nameRecords = new TableParser.NameRecord[(int) (ushort) this.count];
      for (int index = 0; index < (int) (ushort) this.count; ++index)
      {
        TableParser.NameRecord nameRecord = new TableParser.NameRecord();
        nameRecord.ReadFrom(stream);
        this.nameRecords[index] = nameRecord;
      }
    }
  }
}
