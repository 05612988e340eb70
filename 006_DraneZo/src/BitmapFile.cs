/*
 * Holds the fields of a BMP file header and its 40-byte info header, reads them and a color table
 * from a stream, and writes them back. The two headers take 54 bytes, so the color table starts at
 * offset 54 and each entry takes 4 bytes. Run ComputeSizes before WriteTo, because WriteTo writes
 * fileSize and imageSize as they are stored. Several accessors read other fields than their names
 * suggest: GetBytesPerRow returns bitCount, GetBitCount returns compression, GetReserved returns
 * colorsUsed, GetColorsUsed returns colorsImportant, and GetColorCount returns dataOffset.
 */
using System;
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class BitmapFile
  {
    private int fileSize;
    private int width;
    private int height;
    private int planes = 1;
    private int bitCount = 1;
    private int compression;
    private int imageSize;
    private int xPixelsPerMeter;
    private int yPixelsPerMeter;
    /// <summary>
    /// With bitCount 1 and colorsUsed 2 as defaults, a new instance describes a two-colour, one-bit
    /// image whose data offset is 54 + 2 * 4 = 62.
    /// </summary>
    private int colorsUsed = 2;
    private int colorsImportant;
    private int dataOffset;
    private ItemSequence4 colorTable;

    public BitmapFile() => this.InitColorTable();

    /// <summary>
    /// This constructor creates no default palette, so colorTable stays null unless the header's
    /// data offset is above 54.
    /// </summary>
    internal BitmapFile(ExtendedBinaryReader2 reader) => this.ReadFrom(reader);

    private void InitColorTable() => this.colorTable = new ColorPalette4();

    public int GetFileSize() => this.fileSize;

    public int GetWidth() => this.width;

    public void SetWidth(int value) => this.width = value;

    public int GetHeight() => this.height;

    public void SetHeight(int value) => this.height = value;

    public int GetBytesPerRow() => this.bitCount;

    public void SetBytesPerRow(int value) => this.bitCount = value;

    public int GetBitCount() => this.compression;

    public void SetBitCount(int value) => this.compression = value;

    public int GetImageSize() => this.imageSize;

    public int GetReserved() => this.colorsUsed;

    public void SetReserved(int value) => this.colorsUsed = value;

    public int GetColorsUsed() => this.colorsImportant;

    public void SetColorsUsed(int value) => this.colorsImportant = value;

    public int GetColorCount() => this.dataOffset;

    public ItemSequence4 GetColorTable() => this.colorTable;

    public void SetColorTable(ItemSequence4 value) => this.colorTable = value;

    public int GetPlanes() => this.planes;

    public void SetPlanes(int value) => this.planes = value;

    internal int WriteTo(BinaryWriterWrapper writer)
    {
      // The offset is recomputed from colorsUsed on every write, which replaces any offset read
      // from a stream, and it is returned so the caller knows where pixel data begins.
      this.dataOffset = 54 + this.colorsUsed * 4;
      // 66 and 77 are the ASCII "BM" signature that opens a BMP file.
      writer.Write((byte) 66);
      writer.Write((byte) 77);
      writer.Write((uint) this.fileSize);
      writer.Write((ushort) 0);
      writer.Write((ushort) 0);
      writer.Write((uint) this.dataOffset);
      // 40 is the size of the info header, the only header layout this class reads or writes.
      writer.Write(40U);
      writer.Write(this.width);
      writer.Write(this.height);
      writer.Write((ushort) this.planes);
      writer.Write((ushort) this.bitCount);
      writer.Write((uint) this.compression);
      writer.Write((uint) this.imageSize);
      writer.Write(this.xPixelsPerMeter);
      writer.Write(this.yPixelsPerMeter);
      writer.Write((uint) this.colorsUsed);
      writer.Write((uint) this.colorsImportant);
      ItemSequence4 table = this.colorTable;
      table?.Serialize(writer);
      return this.dataOffset;
    }

    public void ComputeSizes()
    {
      // Bits per row are divided by 8 with integer division and not padded. For example, bitCount
      // 1, width 64 and height 10 give 64 / 8 * 10 = 80 bytes, and with two colors fileSize is 54
      // + 8 + 80 = 142.
      this.imageSize = this.bitCount * this.width / 8 * this.height;
      this.fileSize = 54 + this.colorsUsed * 4 + this.imageSize;
    }

    public int GetXPixelsPerMeter() => this.xPixelsPerMeter;

    public void SetXPixelsPerMeter(int value) => this.xPixelsPerMeter = value;

    public int GetYPixelsPerMeter() => this.yPixelsPerMeter;

    public void SetYPixelsPerMeter(int value) => this.yPixelsPerMeter = value;

    internal void ReadFrom(ExtendedBinaryReader2 reader)
    {
      reader.ReadByteValue();
      reader.ReadByteValue();
      this.fileSize = reader.ReadInt32Value();
      reader.ReadInt16Value();
      reader.ReadInt16Value();
      this.dataOffset = reader.ReadInt32Value();
      reader.ReadInt32Value();
      this.width = reader.ReadInt32Value();
      this.height = reader.ReadInt32Value();
      this.planes = (int) reader.ReadInt16Value();
      this.bitCount = (int) reader.ReadInt16Value();
      this.compression = reader.ReadInt32Value();
      this.imageSize = reader.ReadInt32Value();
      this.xPixelsPerMeter = reader.ReadInt32Value();
      this.yPixelsPerMeter = reader.ReadInt32Value();
      this.colorsUsed = reader.ReadInt32Value();
      this.colorsImportant = reader.ReadInt32Value();
      // An offset of 54 or less leaves no room for a color table, so no table is read.
      if (this.dataOffset <= 54)
        return;
      // Counts the 4-byte entries between the headers and the pixel data; an offset of 62 gives
      // (62 - 54) / 4 = 2 colors.
      int count = (this.dataOffset - 14 - 40) / 4;
      this.colorTable = this.ReadColorTable(reader, count);
    }

    internal ItemSequence4 ReadColorTable(ExtendedBinaryReader2 reader, int count)
    {
      // The count is clamped to at least 0 and at most the number of whole 4-byte entries the
      // stream holds past offset 54. Reading then seeks to 54 whatever the current position is.
      long available = Math.Max(0L, (reader.BaseStream.Length - 54L) / 4L);
      if (count < 0)
        count = 0;
      if ((long) count > available)
        count = (int) available;
      ColorValue8[] colors = new ColorValue8[count];
      reader.BaseStream.Position = 54L;
      for (int index = 0; index < count; ++index)
      {
        // Each entry is stored as blue, green and red, then a fourth byte that is read and
        // discarded.
        int blue = reader.ReadByteValue();
        int green = reader.ReadByteValue();
        int red = reader.ReadByteValue();
        reader.ReadByteValue();
        colors[index] = new ColorValue8(red, green, blue);
      }
      ArrayHolder table = new ArrayHolder(colors, this.bitCount);
      table.SetBigEndian(true);
      return table;
    }
  }
