/*
 * Repacks every entry of the loaded archive source into a new ZIP archive written to the output
 * stream. When the convert options carry a non-empty password, traditional ZIP encryption settings
 * are built from it and passed when the archive is created. Each entry is copied through its own
 * rewound memory buffer. Cancellation is checked before each entry, so a cancelled request stops
 * between entries and not in the middle of one.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Saving;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents a converter for converting CAB archives to ZIP format.
/// </summary>
internal sealed class ZipCompressionConverter : CompressionConverterBase<CabArchiveSource>
{
    public ZipCompressionConverter(ConversionRequest settings) : base(settings)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        IsoLoadFormats.CanLoad, new FileType[] { CompressionFileType.Zip });

    protected override void WriteOutput(CabArchiveSource document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var info = document;
        var options = GetConvertOptions();
        TraditionalEncryptionSettings encryption = null;
        if (!string.IsNullOrEmpty(options.Password))
        {
            encryption = new TraditionalEncryptionSettings(options.Password);
        }

        using (var archive = DocumentLoader2.CreateZipArchive(new ArchiveEntrySettings(null, encryption)))
        {
            foreach (var entry in info.GetDocument().Entries)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var entryStream = new MemoryStream();
                entry.Extract(entryStream);
                entryStream.Position = 0;
                // Passing null entry settings gives each entry no per-entry settings of its own;
                // the encryption is supplied only when the archive is created.
                archive.CreateEntry(entry.Name, entryStream, (ArchiveEntrySettings)null);
            }

            archive.Save(stream, (ArchiveSaveOptions)null);
        }
    }
}
