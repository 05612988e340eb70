/*
 * Rewrites a loaded RAR archive as a CPIO archive. Each RAR entry is recreated in a new CPIO
 * archive, which is then saved to the output stream in the old ASCII CPIO format. The supported
 * pairs map every type RarConverter can load to the single CPIO target.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.IO;
using System.Threading;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

using Aspose.Zip.Cpio;

internal sealed class CpioConverter : CompressionConverterBase<RarArchiveWrapper>
{
    public CpioConverter(ConversionRequest request)
        : base(request)
    {
    }

    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<RarArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs(RarConverter.CanLoad, new FileType[] { CompressionFileType.Cpio });

    protected override void WriteOutput(RarArchiveWrapper document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        RarArchiveWrapper archive = document;
        using (Aspose.Zip.Cpio.CpioArchive cpioArchive = DocumentLoader2.CreateCpioArchive())
        {
            // Files are copied into memory streams; directories become empty entries with a
            // trailing forward slash.
            foreach (Aspose.Zip.Rar.RarArchiveEntry entry in archive.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    // Each file is extracted into its own memory stream that stays open until the
                    // archive is saved, so all file contents are in memory together before Save.
                    MemoryStream fileStream = new MemoryStream();
                    entry.Extract(fileStream, null);
                    cpioArchive.CreateEntry(entry.Name, fileStream);
                }
                else
                {
                    cpioArchive.CreateEntry(entry.Name + "/", Stream.Null);
                }
            }
            // Save runs only after every entry has been added, and it runs inside the using block,
            // so the archive is disposed after writing.
            cpioArchive.Save(outputStream, CpioFormat.OldAscii);
        }
    }
}
