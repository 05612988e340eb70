/*
 * Writes a loaded archive source as a single gzip stream for the Gz and Gzip targets. The
 * document's contents are first extracted into memory and then compressed to the output.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class GzipConverter3 : CompressionConverterBase<UueArchiveSource>
{
    public GzipConverter3(ConversionRequest converterCommon) : base(converterCommon)
    {
    }

    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        ConverterBase<UueArchiveSource, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(
             DjVuSource.CanLoad,
        new GalnoRas.Conversion.FileTypes.FileType[]
        {
            GalnoRas.Conversion.FileTypes.CompressionFileType.Gz,
            GalnoRas.Conversion.FileTypes.CompressionFileType.Gzip
        });

    protected override void WriteOutput(UueArchiveSource document, System.IO.Stream output, System.Threading.CancellationToken cancellation = default(CancellationToken))
    {
        using (Aspose.Zip.Gzip.GzipArchive archive = DocumentLoader2.CreateGzipArchive())
        {
            using (System.IO.MemoryStream dest = new MemoryStream())
            {
                document.GetDocument().Extract(dest);
                // Rewinds the buffer so the gzip archive reads the extracted bytes from the start,
                // not from the end position left by Extract.
                dest.Position = 0;

                archive.SetSource(dest);
                // The save stays inside both using blocks because the archive reads from dest
                // while it saves.
                archive.Save(output);
            }
        }
    }
}
