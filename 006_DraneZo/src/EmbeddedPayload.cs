/*
 * Checks a binary header and returns the payload bytes at its end, or null when a check fails.
 * ExtractPayload reads a total length, a payload count, a kind code and a flag word. It then skips
 * fixed and length-prefixed fields, and which fields it skips depends on the kind. Finally it
 * requires the payload to end exactly at the end of the stream. ToPayloadKind maps the kind code,
 * and XorDecode undoes a byte-wise XOR when a flag bit asks for it.
 */
using System.IO;

#nullable disable
internal sealed partial class EmbeddedPayload
{
  public static byte[] ExtractPayload(byte[] contentBytes)
  {
    // Empty or null input returns null before any read. Input too short for the header makes
    // BinaryReader throw instead.
    if (contentBytes == null || contentBytes.Length == 0)
      return (byte[]) null;
    using (MemoryStream input = new MemoryStream(contentBytes))
    {
      using (BinaryReader binaryReader = new BinaryReader((Stream) input))
      {
        // The first Int32 must equal the whole buffer length, so a 200-byte array must begin with
        // 200.
        if (binaryReader.ReadInt32() != binaryReader.BaseStream.Length)
          return (byte[]) null;
        int count = binaryReader.ReadInt32();
        EmbeddedPayload.PayloadKind kind = EmbeddedPayload.ToPayloadKind(binaryReader.ReadInt32());
        if (kind == EmbeddedPayload.PayloadKind.Undefined)
          return (byte[]) null;
        int flags = binaryReader.ReadInt32();
        // Skips 18 bytes, then requires a fixed 16-bit marker.
        binaryReader.BaseStream.Position += 18L;
        if ((int) binaryReader.ReadInt16() != 20556)
          return (byte[]) null;
        binaryReader.BaseStream.Position += 46L;
        // Four blocks follow, each a 16-bit length plus that many bytes. The first three blocks
        // are each followed by 2 more bytes.
        int num2 = (int) binaryReader.ReadInt16();
        binaryReader.BaseStream.Position += (long) num2 + 2L;
        short num3 = binaryReader.ReadInt16();
        binaryReader.BaseStream.Position += (long) num3 + 2L;
        short num4 = binaryReader.ReadInt16();
        binaryReader.BaseStream.Position += (long) num4 + 2L;
        short num5 = binaryReader.ReadInt16();
        binaryReader.BaseStream.Position += (long) num5;
        // ObjectStream and EmbeddedFile add another length-prefixed block after 2 bytes.
        // EmbeddedFile also skips 10 bytes, a 16-bit-length block, 4 bytes and a 32-bit-length
        // block.
        if (kind == EmbeddedPayload.PayloadKind.ObjectStream || kind == EmbeddedPayload.PayloadKind.EmbeddedFile)
        {
          binaryReader.BaseStream.Position += 2L;
          short num6 = binaryReader.ReadInt16();
          binaryReader.BaseStream.Position += (long) num6;
          if (kind == EmbeddedPayload.PayloadKind.EmbeddedFile)
          {
            binaryReader.BaseStream.Position += 10L;
            short num7 = binaryReader.ReadInt16();
            binaryReader.BaseStream.Position += (long) num7;
            binaryReader.BaseStream.Position += 4L;
            int num8 = binaryReader.ReadInt32();
            binaryReader.BaseStream.Position += (long) num8;
          }
        }
        // The payload must fill exactly the rest of the buffer. For example, position 150 with
        // count 50 needs length 200.
        if (binaryReader.BaseStream.Position + (long) count != binaryReader.BaseStream.Length)
          return (byte[]) null;
        // Data with bit 4 of the flags set is rejected before the payload is read.
        if (BitUtils.AnyBitSet(flags, 4))
          return (byte[]) null;
        byte[] numArray = binaryReader.ReadBytes(count);
        // The payload is decoded in place only when this flag bit is set.
        if (BitUtils.AnyBitSet(flags, 268435456))
          EmbeddedPayload.XorDecode(numArray);
        return numArray;
      }
    }
  }

  /// <summary>
  /// Any code other than these three exact values maps to Undefined, which makes ExtractPayload
  /// return null.
  /// </summary>
  private static EmbeddedPayload.PayloadKind ToPayloadKind(int version) => version != 65536 ? (version != 131073 ? (version != 131074 ? EmbeddedPayload.PayloadKind.Undefined : EmbeddedPayload.PayloadKind.EmbeddedFile) : EmbeddedPayload.PayloadKind.ObjectStream) : EmbeddedPayload.PayloadKind.Stream;

  /// <summary>
  /// XORs every byte with 80 in place. Running it twice gives back the original bytes.
  /// </summary>
  private static void XorDecode(byte[] data)
  {
    for (int index = 0; index < data.Length; ++index)
      data[index] ^= (byte) 80;
  }
}
