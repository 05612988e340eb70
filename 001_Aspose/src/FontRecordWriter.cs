/*
 * Serializes an ObjectProperties instance into a tagged binary record with tag 425. It writes
 * fixed-position numeric fields, a Guid, two packed flag words and, last, an encoded name string.
 */
using System;
using Aspose.Cells;

internal sealed class FontRecordWriter : TaggedBlock
{
  internal FontRecordWriter()
  {
    this.SetTag((short) 425);
  }

  internal void WriteFontRecord(ObjectProperties properties)
  {
    byte[] bytes = StringCodec.acha(properties.bwbl);
    // 50 bytes of fixed layout come before the name, so 53 + name length leaves room for the name
    // plus 3 further bytes.
    this.SetSize((short) (53 + bytes.Length));
    this.Data = new byte[(int) this.GetSize()];
    // Bytes 0 to 3 are left zero, and the first field starts at offset 4.
    int offset = 4;
    Array.Copy((Array) BitConverter.GetBytes(properties.bwbc), 0, (Array) this.Data, offset, 2);
    // Only two bytes are copied but offset advances by 4, so bytes 6 and 7 stay zero. The Guid
    // occupies bytes 8 to 23.
    offset += 4;
    Array.Copy((Array) properties.bwbd.ToByteArray(), 0, (Array) this.Data, offset, 16);
    offset += 16;
    Array.Copy((Array) BitConverter.GetBytes(properties.bwbe), 0, (Array) this.Data, offset, 4);
    Array.Copy((Array) BitConverter.GetBytes(properties.bwbf), 0, (Array) this.Data, offset + 4, 4);
    Array.Copy((Array) BitConverter.GetBytes(properties.bwbg), 0, (Array) this.Data, offset + 8, 4);
    Array.Copy((Array) BitConverter.GetBytes(properties.bwbh), 0, (Array) this.Data, offset + 12, 4);
    // Bytes 24 to 39 hold four 4-byte values, and bwbj follows at byte 40.
    offset += 16;
    Array.Copy((Array) BitConverter.GetBytes(properties.bwbj), 0, (Array) this.Data, offset, 2);
    offset += 2;
    int flags = 0;
    if (properties.bwbm())
      flags |= 1;
    if (properties.bwbn())
      flags |= 2;
    // ImageDisplayMode.All sets neither bit 4 nor bit 8. Only Placeholders and None are encoded.
    switch (properties.bwbo())
    {
      case ImageDisplayMode.Placeholders:
        flags |= 4;
        break;
      case ImageDisplayMode.None:
        flags |= 8;
        break;
      case ImageDisplayMode.All:
        break;
    }
    if (properties.bwcb())
      flags |= 16;
    if (properties.bwbp())
      flags |= 32;
    if (properties.bwbq())
      flags |= 64;
    if (properties.bwca())
      flags |= 128;
    // ShapeDisplayType works the same way on bits 256 and 512, with All leaving both clear.
    switch (properties.bwbr())
    {
      case ShapeDisplayType.Placeholders:
        flags |= 256;
        break;
      case ShapeDisplayType.None:
        flags |= 512;
        break;
      case ShapeDisplayType.All:
        break;
    }
    if (properties.bwbs())
      flags |= 1024;
    if (properties.bwbt())
      flags |= 2048;
    if (properties.bwbu())
      flags |= 4096;
    if (properties.bwbv())
      flags |= 8192;
    if (properties.bwbw())
      flags |= 16384;
    if (properties.bwbx())
      flags |= 32768;
    // All sixteen bits fit in the two bytes written at offset 42, and the offset then jumps by 4,
    // leaving bytes 44 and 45 zero.
    Array.Copy((Array) BitConverter.GetBytes(flags), 0, (Array) this.Data, offset, 2);
    offset += 4;
    flags = 0;
    if (properties.bwby())
      flags |= 1;
    if (properties.bwbz())
      flags |= 2;
    // The second flag word goes at byte 46 and bwbk at byte 48. The name starts at byte 50.
    Array.Copy((Array) BitConverter.GetBytes(flags), 0, (Array) this.Data, offset, 2);
    offset += 2;
    Array.Copy((Array) BitConverter.GetBytes(properties.bwbk), 0, (Array) this.Data, offset, 2);
    offset += 2;
    StringCodec.acgy(this.Data, offset, bytes, properties.bwbl);
  }
}
