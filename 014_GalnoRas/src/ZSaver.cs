/*
 * Converts a gzip archive into a Z archive. The gzip content is extracted into memory, rewound,
 * and set as the Z archive's source, and the archive is then saved to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;

internal sealed class ZSaver : CompressionConverterBase<GzipArchiveWrapper>
{
    public ZSaver(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(GzipArchiveLoader.CanLoad,
                                                                                                            new FileType[] { CompressionFileType.Z });

    protected override void WriteOutput(GzipArchiveWrapper document, Stream stream, CancellationToken cancellationToken = default)
    {
        using (var archive = DocumentLoader2.CreateZArchive())
        using (var content = new MemoryStream())
        {
            document.GetDocument().Extract(content);
            // Rewinding to 0 after extraction lets the Z archive read the content from its first
            // byte instead of from where writing stopped.
            content.Position = 0;
            archive.SetSource(content);
            archive.Save(stream, null);
        }
    }
}
