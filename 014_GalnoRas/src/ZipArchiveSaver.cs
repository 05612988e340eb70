/*
 * Saves an archive as one POSIX Compress (.Z) stream. The loaded archive is extracted into a
 * memory stream, rewound, set as the source of a new ZArchive, and saved to the output. CanSaveTo
 * pairs each type ZFormatLoader can load with the Z target.
 */
using System;
using System.Collections.Generic;
using sys_os = System.OperatingSystem;
using System.Threading;
using Aspose.Zip.Z;
using System.IO;
using static GalnoRas.Conversion.Exceptions.GalnoRasConversionException;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Saves the contents of an archive as a POSIX Compress (.Z) file.
/// </summary>
/// <seealso cref="Aspose.Zip.Z.ZArchive"/>
internal sealed class ZipArchiveSaver : CompressionConverterBase<ZipArchiveWrapper>
{
    public ZipArchiveSaver(ConversionRequest request)
        : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = ConverterBase<ZipArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs(ZFormatLoader.CanLoad, new FileType[] { CompressionFileType.Z });

    protected override void WriteOutput(ZipArchiveWrapper loadedDocument,
        Stream outputStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var loadedDocument1 = loadedDocument;
        using (var zArchive = DocumentLoader2.CreateZArchive())
        {
            // All extracted content is buffered in memory before compression, and the finally
            // block disposes the buffer even if extraction or saving throws.
            var outputStream1 = new MemoryStream();
            try
            {
                loadedDocument1.GetDocument().Extract(outputStream1);
                // The stream is rewound because extraction leaves its position at the end, where
                // the archive would find nothing left to read.
                outputStream1.Position = 0;

                zArchive.SetSource(outputStream1);
                zArchive.Save(outputStream, null);
            }
            finally { outputStream1.Dispose(); }
        }
    }
}
