/*
 * Reads and writes a fixed 512-byte block: offsets, then header entries, zero padding, and the
 * entry count in the last byte. Writing requires exactly count entries and count + 1 offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;

#nullable disable
namespace DraneZo;

internal sealed class IndexBlock : BinaryRecord10
{
  private short count;
  private readonly List<HeaderRecord2> entries = new List<HeaderRecord2>();
  private readonly List<long> offsets = new List<long>();

  internal List<HeaderRecord2> GetEntries() => this.entries;

  internal List<long> GetOffsets() => this.offsets;

  internal short GetCount() => this.count;

  internal void SetCount(short value) => this.count = value;

  protected override void ReadContent(BinaryReader reader)
  {
    // Reads the count from byte 511, then steps back 512 (511 skipped plus that byte) to the
    // start. A count of 2 yields three 4-byte offsets, then two entries.
    reader.BaseStream.Position += 511L;
    this.SetCount(BinaryHelper.ReadUInt8(reader));
    reader.BaseStream.Position -= 512L;
    for (short num = 0; (int) num <= (int) this.GetCount(); ++num)
      this.GetOffsets().Add(BinaryHelper.ReadUInt32(reader));
    for (short index = 0; (int) index < (int) this.GetCount(); ++index)
    {
      HeaderRecord2 entry = new HeaderRecord2();
      entry.ReadFrom(reader);
      this.GetEntries().Add(entry);
    }
  }

  protected override void WriteContent(BinaryWriter writer)
  {
    if (this.GetOffsets().Count - 1 != this.GetEntries().Count || this.GetEntries().Count != (int) this.GetCount())
      throw new Exception(StringDecoder2.GetString(1579469000));
    long start = writer.BaseStream.Position;
    foreach (long offset in this.GetOffsets())
      BinaryHelper.WriteInt32(writer, offset);
    foreach (HeaderRecord2 entry in this.GetEntries())
      entry.WriteTo(writer);
    short written = (short) (writer.BaseStream.Position - start);
    // Content must fit in 511 bytes; zero padding puts the count byte at position 511.
    if ((int) written <= 511)
      writer.Write(new byte[(int) (ushort) (511 - (int) written)]);
    else
      throw new Exception(StringDecoder2.GetString(1579469012));
    BinaryHelper.WriteByte(writer, this.GetCount());
  }
}
