/*
 * Repackages a document as a Zstandard archive: its content is extracted into memory and then
 * compressed again into the output.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Zstandard;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed class ZstandardConverter : CompressionConverterBase<UueArchiveSource>
{
    public ZstandardConverter(ConversionRequest a)
        : base(a)
    {
    }

    /// <summary>
    /// Pairs each type DjVuSource can load with Zst as the only target, typed on UueArchiveSource.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<UueArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(DjVuSource.CanLoad, new FileType[]
    {
        FileTypes.CompressionFileType.Zst
    });

    protected override void WriteOutput(UueArchiveSource a, Stream b, CancellationToken c = default(CancellationToken))
    {
        UueArchiveSource d = a;
        using (ZstandardArchive e = DocumentLoader2.CreateZstandardArchive())
        {
            MemoryStream f = new MemoryStream();
            try
            {
                d.GetDocument().Extract(f);
                // Rewinds the buffer after extraction so the archive reads its source from the
                // start. The whole content stays in memory until the save finishes.
                f.Position = 0L;
                e.SetSource(f);
                e.Save(b, null);
            }
            finally
            {
                f.Dispose();
            }
        }
    }
}
