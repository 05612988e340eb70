using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Cpio;
using Aspose.Zip.Lha;
using System.Threading;

/// <summary>
/// Converts Compression files to Cpio format.
/// </summary>
/// <seealso cref="Converter" />
internal sealed class CpioConverter4 : CompressionConverterBase<LhaArchiveSource>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CpioConverter4"/> class.
    /// </summary>
    /// <param name="owner">The owner.</param>
    public CpioConverter4(ConversionRequest owner)
        : base(owner)
    {
    }

    /// <summary>
    /// List of supported conversions.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = CreateSourceTargetPairs(LhaLoaderFactory.CanLoad,
                                    new FileType[] { CompressionFileType.Cpio });

    /// <summary>
    /// Save to stream method implementation.
    /// </summary>
    protected override void WriteOutput(LhaArchiveSource document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        LhaArchiveSource inputDocument = document;
        using (CpioArchive archive = DocumentLoader2.CreateCpioArchive())
        {
            foreach (LhaArchiveEntry entry in inputDocument.GetDocument().Entries)
            {
                // Each entry gets its own buffer, which the new archive reads when it is saved.
                MemoryStream memorystream = new MemoryStream();

                entry.Extract(memorystream);

                archive.CreateEntry(entry.Name, memorystream);
            }

            // Entries are written in the old ASCII cpio layout.
            archive.Save(outputStream, CpioFormat.OldAscii);
        }
    }
}
