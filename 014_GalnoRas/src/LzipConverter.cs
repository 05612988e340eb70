/*
 * Repacks an archive loaded through the Bzip2 loader as an Lzip archive. The source is first
 * decompressed completely into a memory stream. That stream is then set as the source of a new
 * Lzip archive, which saves to the output stream.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class LzipConverter : CompressionConverterBase<Bzip2ArchiveSource>
{
    public LzipConverter(ConversionRequest request)
        : base(request)
    {
    }

    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<Bzip2ArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(Bzip2Loader.CanLoad, new FileType[] { CompressionFileType.Lz });

    protected override void WriteOutput(Bzip2ArchiveSource document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        Bzip2ArchiveSource archive = document;
        using (Aspose.Zip.Lzip.LzipArchive zipArchive = DocumentLoader2.CreateLzipArchive())
        {
            MemoryStream memoryStream = new MemoryStream();
            // The finally block disposes the buffer even when extraction or saving throws.
            try
            {
                archive.GetDocument().Extract(memoryStream);
                // Extract leaves the position at the end of the data, so rewinding lets the Lzip
                // archive read it from the start.
                memoryStream.Position = 0;
                zipArchive.SetSource(memoryStream);
                zipArchive.Save(outputStream);
            }
            finally
            {
                ((IDisposable)memoryStream).Dispose();
            }
        }
    }
}
