/*
 * Repackages a document loaded by LzmaLoader as an lzip archive: its content is extracted into
 * memory and then compressed again into the output.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Lzip;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed class LzipConverter4 : CompressionConverterBase<LzmaArchiveConverter2>
{
    public LzipConverter4(ConversionRequest a)
        : base(a)
    {
    }

    /// <summary>
    /// Every type LzmaLoader can load has Lz as its only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<LzmaArchiveConverter2, CompressionConvertOptions>.CreateSourceTargetPairs(LzmaLoader.CanLoad, new FileType[]
    {
        FileTypes.CompressionFileType.Lz
    });

    protected override void WriteOutput(LzmaArchiveConverter2 a, Stream b, CancellationToken c = default(CancellationToken))
    {
        LzmaArchiveConverter2 d = a;
        using (LzipArchive e = DocumentLoader2.CreateLzipArchive())
        {
            MemoryStream f = new MemoryStream();
            try
            {
                d.GetDocument().Extract(f);
                // Extraction leaves the buffer positioned at its end, so rewinding lets the new
                // archive read all of it. The full content is held in memory until the save
                // finishes.
                f.Position = 0L;
                e.SetSource(f);
                e.Save(b);
            }
            finally
            {
                f.Dispose();
            }
        }
    }
}
