/*
 * Writes a loaded XzArchiveDocument out as a Zst file. WriteOutput extracts the whole content into
 * a memory stream, rewinds it, and gives it to a new Zstandard archive as its source. It then
 * saves that archive to the output and disposes both the archive and the buffer.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;

#region Aspose adapters

internal sealed class ZstdSaver : CompressionConverterBase<XzArchiveDocument>
{
    public ZstdSaver(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<XzArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(
        XzConverter2.CanLoad, new FileType[]
        { CompressionFileType.Zst });

    protected override void WriteOutput(XzArchiveDocument document, Stream output, CancellationToken cancellationToken = default)
    {
        using (Aspose.Zip.Zstandard.ZstandardArchive archive = DocumentLoader2.CreateZstandardArchive())
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            document.GetDocument().Extract(memoryStream);
            // Without this rewind the archive would read from the end of the buffer and find no
            // data.
            memoryStream.Position = 0;
            archive.SetSource(memoryStream);
            archive.Save(output);
        }
    }
}

#endregion Aspose adapters
