/*
 * Returns a BMP built from the StretchDib record at index 0 when aohs() returns 1, skipping that
 * payload's first 22 bytes; any other case returns null.
 */
using System;
sealed internal class ArchiveEntryReader
{
    private ArchiveEntryReader()
    {
    }

    public static byte[] ExtractPayload(ImageInfoReader c)
    {
      if (c.aohs() != 1)
        return (byte[]) null;
      WmfRecord record = c.aohg(0);
      if (record.RecordType() != RecordType2.StretchDib)
        return (byte[]) null;
      byte[] second = new byte[record.Payload().Length - 22];
      Array.Copy(record.Payload(), 22, second, 0, second.Length);
      return ImageFormatHelper.ConvertDibToBmp(second);
    }
}
