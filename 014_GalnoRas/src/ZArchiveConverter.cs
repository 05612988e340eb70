/*
 * Converts a Bzip2ArchiveSource into a Z archive. The source content is extracted fully into
 * memory and set as the source of a new Z archive, which is then saved to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Z;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ZArchiveConverter : CompressionConverterBase<Bzip2ArchiveSource>
{
    public ZArchiveConverter(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<Bzip2ArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(Bzip2Loader.CanLoad, new FileType[] { CompressionFileType.Z });

    protected override void WriteOutput(Bzip2ArchiveSource source, Stream output, CancellationToken cancellationToken = default)
    {
        var archiveSource = source;
        using var archive = DocumentLoader2.CreateZArchive();

        // The whole extracted content is held in memory, so memory use grows with the size of the
        // extracted data.
        using var mem = new MemoryStream();
        archiveSource.GetDocument().Extract(mem);
        // The stream is rewound after Extract so that SetSource and Save read from the start. The
        // using keeps the stream open until the method ends, after Save has run.
        mem.Position = 0;
        archive.SetSource(mem);

        archive.Save(output);
    }
}
