/*
 * Turns a Zstandard source into a GZIP or GZ file. WriteOutput extracts the source's whole content
 * into a memory buffer, rewinds the buffer, sets it as the GZIP archive's single source and saves
 * the archive to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents a converter for converting Zstandard archives to GZIP format.
/// </summary>
internal sealed class GzipCompressionConverter : CompressionConverterBase<ZstandardArchiveSource>
{
    public GzipCompressionConverter(ConversionRequest settings) : base(settings)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        ZstLoader.CanLoad, new FileType[] { CompressionFileType.Gz, CompressionFileType.Gzip });

    protected override void WriteOutput(ZstandardArchiveSource document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var info = document;
        using (var archive = DocumentLoader2.CreateGzipArchive())
        using (var content = new MemoryStream())
        {
            info.GetDocument().Extract(content);
            // Extract leaves the position at the end of the written data, so the buffer must be
            // rewound or the archive would read nothing.
            content.Position = 0L;
            archive.SetSource(content);
            archive.Save(stream);
        }
    }
}
