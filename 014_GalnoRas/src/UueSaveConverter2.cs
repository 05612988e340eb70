/*
 * Re-encodes the content of a bzip2 archive as UUE. The decompressed data is extracted into a
 * MemoryStream, set as the source of a new UUE archive, and saved to the output stream. The
 * archive and the buffer are both disposed when done.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class UueSaveConverter2 : CompressionConverterBase<Bzip2ArchiveSource>
{
    public UueSaveConverter2(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<Bzip2ArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(Bzip2Loader.CanLoad, new FileType[] { CompressionFileType.Uue });

    protected override void WriteOutput(Bzip2ArchiveSource document, Stream outputStream, CancellationToken token = default)
    {
        using (var archive = DocumentLoader2.CreateUueArchive())
        using (var sourceStream = new MemoryStream())
        {
            document.GetDocument().Extract(sourceStream);
            // Extraction leaves the position at the end, so it is rewound for the archive to read
            // from the first byte.
            sourceStream.Position = 0;
            archive.SetSource(sourceStream);
            archive.Save(outputStream, null);
        }
    }
}
