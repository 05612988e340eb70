/*
 * Packs a saved CharMapBuilder into a named ResourceEntry5. The builder is saved to memory, and
 * the bytes are written to the entry as they are or after an XOR pass. Which path is taken depends
 * on the output name's extension. The XOR key comes from the file name, which must parse as a
 * Guid.
 */
using System;
using System.IO;

#nullable disable
internal static class EnvelopeBuilder
{
  public static ResourceEntry5 Package(
    CharMapBuilder imageCodec,
    string outname,
    bool flag1)
  {
    byte[] bytes;
    using (MemoryStream memoryStream = new MemoryStream())
    {
      // flag1 is passed negated as the third argument to Save.
      imageCodec.Save((Stream) memoryStream, true, !flag1);
      byte[] numArray = UtilityHelpers.ReadAllBytes(memoryStream);
      bytes = numArray;
    }
    ResourceEntry5 outname1 = EnvelopeBuilder.Package(bytes, outname);
    return outname1;
  }

  private static ResourceEntry5 Package(byte[] bytes, string outname)
  {
    string extension = Path.GetExtension(outname);
    if (extension == StringDecoder2.GetString(1580698058) || extension == StringDecoder2.GetString(1581224645))
    {
      ResourceEntry5 entry = new ResourceEntry5(outname, StringDecoder2.GetString(1581224670));
      entry.OpenStream().Write(bytes, 0, bytes.Length);
      return entry;
    }
    byte[] outbytes = EnvelopeBuilder.Obfuscate(bytes, outname);
    ResourceEntry5 outname1 = new ResourceEntry5(outname, StringDecoder2.GetString(1580713723));
    outname1.OpenStream().Write(outbytes, 0, outbytes.Length);
    return outname1;
  }

  private static byte[] Obfuscate(byte[] bytes, string outname)
  {
    byte[] key = EnvelopeBuilder.GetKey(outname);
    int index = 0;
    while (index < 32)
    {
      // Only the first 32 bytes change, in place, and the key is walked backwards. With a 16-byte
      // key, index 0 uses key[15] and index 16 wraps back to key[15]. Input under 32 bytes makes
      // this loop throw IndexOutOfRangeException.
      int num = key.Length - index % key.Length - 1;
      bytes[index] ^= key[num];
      ++index;
    }
    return bytes;
  }

  private static byte[] GetKey(string outname)
  {
    // The name without its extension must be a Guid string, otherwise the Guid constructor throws
    // FormatException.
    return UtilityHelpers.GuidToBigEndianBytes(new Guid(Path.GetFileNameWithoutExtension(outname)));
  }
}
