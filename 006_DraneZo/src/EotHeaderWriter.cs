/*
 * Builds a font header in one preallocated buffer, followed by the font data. It serializes the
 * font, reads four name strings from one table and reads metrics from two others. It then writes
 * the fields one after another at a running offset and copies most of the values into the out
 * header. Each write helper returns the number of bytes it wrote, which moves the offset on. The
 * buffer size comes from ComputeSize before any write, so that total must match the sum of every
 * write below, including the version-dependent block and the final payload. All the constants are
 * static and are set once in the static constructor.
 */
using System.IO;

internal sealed class EotHeaderWriter
{
  /// <summary>
  /// When true, the payload is the PayloadBuilder output instead of the plain serialization, and
  /// the compressed flag bit is set.
  /// </summary>
  private bool compress;
  private ObjectTableReader objectWriter = ObjectTableReader.Create();
  private static long ReservedValue;
  private static short PaddingValue;
  private static long Version;
  private static short MagicNumber;
  private static long DefaultFlags;
  private static long CompressedFlag;
  private static byte DefaultCharset;
  private static long SignatureKey;

  public EotHeaderWriter() => this.compress = false;

  public EotHeaderWriter(bool flag) => this.compress = flag;

  public ByteBuffer CreateHeader(CharsetCodes font, out FontHeader2 header)
  {
    header = new FontHeader2();
    // The font is always serialized to memory first. AutoFlush makes sure the bytes are in the
    // MemoryStream before ToArray reads them.
    StreamWriter streamWriter = new StreamWriter((Stream) new MemoryStream());
    streamWriter.AutoFlush = true;
    this.objectWriter.WriteObject(font, streamWriter);
    byte[] buffer = ((MemoryStream) streamWriter.BaseStream).ToArray();
    CmapTable nameTable = (CmapTable) font.dujm(jsi.ckik);
    // The four names share the first three arguments and differ only in the last. Each result has
    // its bytes swapped in pairs, and a missing name becomes an empty array.
    byte[] familyName = EotHeaderWriter.SwapBytes(nameTable.GetBytes(3, 1, 1033, 1));
    byte[] styleName = EotHeaderWriter.SwapBytes(nameTable.GetBytes(3, 1, 1033, 2));
    byte[] versionName = EotHeaderWriter.SwapBytes(nameTable.GetBytes(3, 1, 1033, 5));
    byte[] fullName = EotHeaderWriter.SwapBytes(nameTable.GetBytes(3, 1, 1033, 4));
    long flags = EotHeaderWriter.DefaultFlags;
    if (this.compress)
    {
      // With CompressedFlag equal to 4 and DefaultFlags equal to 0, a compressed header carries
      // flags 4 and an uncompressed one carries 0.
      flags |= EotHeaderWriter.CompressedFlag;
      buffer = new PayloadBuilder().ToBytes(font);
    }
    // The size is computed after the compression choice, so the data length matches the bytes
    // actually appended at the end.
    long size = EotHeaderWriter.ComputeSize(familyName.Length, styleName.Length, versionName.Length, fullName.Length, buffer.Length);
    ByteBuffer memoryRange = EotHeaderWriter.AllocateBuffer((int) size);
    RegisterMap metrics = (RegisterMap) font.dujm(jsi.ckil);
    int offset = 0;
    offset += memoryRange.befn(offset, size);
    header.ckke = (uint) size;
    offset += memoryRange.befn(offset, buffer.Length);
    header.ckkf = (uint) buffer.Length;
    offset += memoryRange.befn(offset, EotHeaderWriter.Version);
    header.ckkg = (uint) EotHeaderWriter.Version;
    offset += memoryRange.befn(offset, flags);
    header.ckkh = (uint) flags;
    offset += EotHeaderWriter.WritePanose(offset, metrics, memoryRange);
    header.ckki = metrics.ReadBytesAt32();
    offset += memoryRange.befd(offset, EotHeaderWriter.DefaultCharset);
    header.ckkj = EotHeaderWriter.DefaultCharset;
    // Only the lowest bit of this metric is written, so any odd value becomes 1 and any even value
    // becomes 0.
    offset += memoryRange.befd(offset, (byte) (metrics.ReadIntAt62() & 1));
    header.ckkk = (byte) (metrics.ReadIntAt62() & 1);
    offset += memoryRange.befn(offset, metrics.ReadIntAt4());
    header.ckkl = (uint) metrics.ReadIntAt4();
    offset += memoryRange.befj(offset, (short) metrics.ReadIntAt8());
    header.ckkm = (ushort) metrics.ReadIntAt8();
    // MagicNumber is written here but is not copied into the out header.
    offset += memoryRange.befj(offset, EotHeaderWriter.MagicNumber);
    offset += EotHeaderWriter.WriteUnicodeRanges(offset, metrics, memoryRange);
    uint[] unicodeRanges = new uint[4];
    unicodeRanges[0] = (uint) metrics.ReadLongAt42();
    unicodeRanges[1] = (uint) metrics.ReadLongAt46();
    unicodeRanges[2] = (uint) metrics.ReadLongAt50();
    unicodeRanges[3] = (uint) metrics.ReadLongAt54();
    header.ckko = unicodeRanges;
    offset += EotHeaderWriter.WriteCodePageRanges(offset, metrics, memoryRange);
    uint[] codePageRanges = new uint[2];
    codePageRanges[0] = (uint) metrics.ReadLongAt78();
    codePageRanges[1] = (uint) metrics.ReadLongAt82();
    header.ckkp = codePageRanges;
    HeaderRecord3 headTable = (HeaderRecord3) font.dujm(jsi.ckig);
    offset += memoryRange.befn(offset, headTable.ReadCreatedTime());
    header.ckkq = (uint) headTable.ReadCreatedTime();
    // The four reserved values written here have no matching field in the out header.
    offset += EotHeaderWriter.WriteReserved(offset, memoryRange);
    offset += EotHeaderWriter.WritePadding(offset, memoryRange);
    header.ckks = (ushort) EotHeaderWriter.PaddingValue;
    offset += EotHeaderWriter.WriteName(offset, familyName, memoryRange);
    header.ckkt = (ushort) familyName.Length;
    header.ckku = familyName;
    offset += EotHeaderWriter.WritePadding(offset, memoryRange);
    header.ckkv = (ushort) EotHeaderWriter.PaddingValue;
    offset += EotHeaderWriter.WriteName(offset, styleName, memoryRange);
    header.ckkw = (ushort) styleName.Length;
    header.ckkx = styleName;
    offset += EotHeaderWriter.WritePadding(offset, memoryRange);
    header.ckky = (ushort) EotHeaderWriter.PaddingValue;
    offset += EotHeaderWriter.WriteName(offset, versionName, memoryRange);
    header.ckkz = (ushort) versionName.Length;
    header.ckla = versionName;
    offset += EotHeaderWriter.WritePadding(offset, memoryRange);
    header.cklb = (ushort) EotHeaderWriter.PaddingValue;
    offset += EotHeaderWriter.WriteName(offset, fullName, memoryRange);
    header.cklc = (ushort) fullName.Length;
    header.ckld = fullName;
    offset += EotHeaderWriter.WritePadding(offset, memoryRange);
    header.ckle = (ushort) EotHeaderWriter.PaddingValue;
    offset += EotHeaderWriter.WritePadding(offset, memoryRange);
    header.cklf = (ushort) EotHeaderWriter.PaddingValue;
    // Version is 131074, so this extra block is always written; it matches the 20 bytes that
    // ComputeSize adds under the same test.
    if (EotHeaderWriter.Version > 131073L)
    {
      offset += memoryRange.befn(offset, EotHeaderWriter.SignatureKey);
      offset += memoryRange.befn(offset, 0L);
      offset += EotHeaderWriter.WritePadding(offset, memoryRange);
      offset += EotHeaderWriter.WritePadding(offset, memoryRange);
      offset += memoryRange.befn(offset, 0L);
      offset += memoryRange.befn(offset, 0L);
    }
    // The payload goes right after the last header field, and the buffer is returned without the
    // final offset.
    memoryRange.befe(offset, buffer, 0, buffer.Length);
    return memoryRange;
  }

  /// <summary>
  /// Adds 100 fixed bytes, the four name lengths, the data length and 20 more when Version is above
  /// 131073. For example, names of 10, 8, 12 and 14 bytes with 1000 data bytes give
  /// 100+10+8+12+14+1000+20 = 1164.
  /// </summary>
  private static long ComputeSize(int familyNameLength, int styleNameLength, int versionNameLength, int fullNameLength, int dataLength)
  {
    int val1 = 100 + familyNameLength + styleNameLength;
    int num;
    if (EotHeaderWriter.Version <= 131073L)
      num = 0;
    else
      num = 20;
    return (long) (val1 + versionNameLength + fullNameLength + dataLength + num);
  }

  private static int WritePanose(int offset, RegisterMap metrics, ByteBuffer buffer)
  {
    byte[] panose = metrics.ReadBytesAt32();
    return buffer.befe(offset, panose, 0, panose.Length);
  }

  /// <summary>
  /// Writes ReservedValue four times and returns the total number of bytes written.
  /// </summary>
  private static int WriteReserved(int offset, ByteBuffer buffer)
  {
    int position = offset;
    for (int index = 0; index < 4; ++index)
      position += buffer.befn(position, EotHeaderWriter.ReservedValue);
    return position - offset;
  }

  private static int WriteUnicodeRanges(int offset, RegisterMap metrics, ByteBuffer buffer)
  {
    int position = offset;
    position += buffer.befn(position, metrics.ReadLongAt42());
    position += buffer.befn(position, metrics.ReadLongAt46());
    position += buffer.befn(position, metrics.ReadLongAt50());
    position += buffer.befn(position, metrics.ReadLongAt54());
    return position - offset;
  }

  private static int WriteCodePageRanges(int offset, RegisterMap metrics, ByteBuffer buffer)
  {
    int position = offset;
    position += buffer.befn(position, metrics.ReadLongAt78());
    position += buffer.befn(position, metrics.ReadLongAt82());
    return position - offset;
  }

  private static int WritePadding(int offset, ByteBuffer buffer)
  {
    return buffer.befj(offset, EotHeaderWriter.PaddingValue);
  }

  /// <summary>
  /// Writes the name length as a short and then the name bytes, and returns the combined size.
  /// </summary>
  private static int WriteName(int offset, byte[] name, ByteBuffer buffer)
  {
    int position = offset;
    position += buffer.befj(position, (short) name.Length);
    position += buffer.befe(position, name, 0, name.Length);
    return position - offset;
  }

  private static byte[] SwapBytes(byte[] data)
  {
    if (data == null)
      return new byte[0];
    // Swaps each adjacent byte pair in place and returns the same array, so [a, b, c, d] becomes
    // [b, a, d, c].
    for (int index = 0; index < data.Length; index += 2)
    {
      byte first = data[index];
      data[index] = data[index + 1];
      data[index + 1] = first;
    }
    return data;
  }

  private static ByteBuffer AllocateBuffer(int size)
  {
    return ByteBuffer.befc(size);
  }

  /// <summary>
  /// These values fix the header layout. Version in particular decides whether the extra block is
  /// written and whether the size gets 20 more bytes.
  /// </summary>
  static EotHeaderWriter()
  {
    EotHeaderWriter.ReservedValue = 0L;
    EotHeaderWriter.PaddingValue = (short) 0;
    EotHeaderWriter.Version = 131074L;
    EotHeaderWriter.MagicNumber = (short) 20556;
    EotHeaderWriter.DefaultFlags = 0L;
    EotHeaderWriter.CompressedFlag = 4L;
    EotHeaderWriter.DefaultCharset = (byte) 1;
    EotHeaderWriter.SignatureKey = 1346851650L;
  }
}
