/*
 * Saves a document as an XZ archive. The document's content is extracted into memory, the stream
 * is rewound, and it is set as the archive source. The archive is then saved to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Xz;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class XzSaveConverter : CompressionConverterBase<XzArchiveDocument>
{
    public XzSaveConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Each source type XzConverter2 can load is paired with CompressionFileType.Xz.
    /// </summary>
    public static new readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<XzArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(XzConverter2.CanLoad, new FileType[] { CompressionFileType.Xz });

    protected override void WriteOutput(XzArchiveDocument versionedFile, Stream outStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        XzArchiveDocument document = versionedFile;
        using (XzArchive archive = DocumentLoader2.CreateXzArchive())
        {
            // The whole extracted content is held in memory before compression starts.
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                document.GetDocument().Extract(memoryStream);
                // Rewinding is needed after Extract leaves the position at the end. Without it the
                // archive would read from the end of the stream.
                memoryStream.Position = 0;
                archive.SetSource(memoryStream);
                archive.Save(outStream);
            }
            finally { memoryStream.Dispose(); }
        }
    }
}
