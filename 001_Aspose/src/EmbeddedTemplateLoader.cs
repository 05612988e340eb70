/// <summary>
/// Validates an archive entry built from another. Its inherited identifier string must equal a
/// fixed hex value, and its buffer's last nonzero byte must lie at index 16 or later. The bytes
/// from index 16 through that last nonzero byte are parsed into Template. For example, a last
/// nonzero byte at index 20 gives a five-byte stream. A result whose reference is null or whose zal
/// collection is empty is rejected with a FileFormat CellsException, and the stream is disposed on
/// every path.
/// </summary>
internal sealed class EmbeddedTemplateLoader : ArchiveEntryBase
{
    public NameResolver Template;

    internal EmbeddedTemplateLoader(ArchiveEntryBase val)
        : base(val)
    {

        if (aauq != "2A 86 48 86 F7 0D 06 07 02")
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, "OrayACSignatureTimestamp");
        }

        // Trailing zero bytes are trimmed; the scan stops at the start of the buffer.
        int endIndex = aaur.Length - 1;
        while (endIndex >= 0 && aaur[endIndex] == 0)
        {
            endIndex--;
        }
        if (endIndex < 16)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, "DecodeSignatureTimestampError");
        }
        System.IO.MemoryStream ms = new System.IO.MemoryStream(aaur, 4 + 12, endIndex - 15);
        try
        {
            Template = TablePartReader.ReadFromStream(ms);

            if (Template.reference == null || Template.reference.zal.Count == 0)
            {
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, "DecodeSignatureTimestampError");
            }
        }
        finally
        {
            ms.Dispose();
        }
    }


}
