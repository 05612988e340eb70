/*
 * Rewrites a loaded CPIO archive as a tar archive. Each file entry is copied through its own
 * memory stream into a new tar entry of the same name, and each directory becomes an empty entry.
 * The result is saved with the convert options.
 */
using System.Collections.Generic;
using System.Threading;
using Aspose.Zip.Cpio;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class TarConverter : CompressionConverterBase<CpioArchiveSource>
{
    public TarConverter(ConversionRequest settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<CpioArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(CpioLoaderFactory.CanLoad,
        new FileType[] { CompressionFileType.Tar });

    protected override void WriteOutput(CpioArchiveSource document, System.IO.Stream stream, CancellationToken cancellationToken = default)
    {
        var converter = document;
        // Created outside a using block; the finally below disposes it whether saving succeeds or
        // throws.
        var tar = DocumentLoader2.CreateTarArchive();
        try
        {
            foreach (CpioEntry entry in converter.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    var ms = new System.IO.MemoryStream();
                    entry.Extract(ms);
                    tar.CreateEntry(entry.Name, ms);
                }
                else
                {
                    // A trailing slash marks the entry as a directory, so "docs" becomes "docs/"
                    // with empty content.
                    tar.CreateEntry(entry.Name + "/", System.IO.Stream.Null);
                }
            }

            TarArchiveSaveExtensions.SaveTarArchive(tar, this.GetConvertOptions(), stream);
        }
        finally
        {
            if (tar != null)
            {
                tar.Dispose();
            }
        }
    }
}
