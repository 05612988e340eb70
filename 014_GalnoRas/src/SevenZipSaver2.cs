/*
 * Repackages the entries of a CAB archive into a new 7z archive written to the output stream. Each
 * CAB entry is extracted into its own MemoryStream and added under its original name. The archive
 * is saved only after the loop over the entries ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Cab;
using Aspose.Zip.Saving;
using GalnoRas.Conversion.FileTypes;

internal sealed class SevenZipSaver2 : CompressionConverterBase<CabArchiveSource>
{
    public SevenZipSaver2(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(IsoLoadFormats.CanLoad,
                                                                                                            new FileType[] { CompressionFileType.SevenZ });

    protected override void WriteOutput(CabArchiveSource document, Stream stream, CancellationToken cancellationToken = default)
    {
        var convertOptions = GetConvertOptions();
        SevenZipAESEncryptionSettings encryptionSettings = null;
        // A null or empty password leaves encryptionSettings null, so no AES settings are applied;
        // any other password creates them for the archive.
        if (!string.IsNullOrEmpty(convertOptions.Password))
        {
            encryptionSettings = new SevenZipAESEncryptionSettings(convertOptions.Password);
        }

        using (var archive = DocumentLoader2.Create7ZipArchiveWithSettings(new SevenZipEntrySettings((SevenZipCompressionSettings)null, encryptionSettings)))
        {
            foreach (CabEntry entry in document.GetDocument().Entries)
            {
                // Cancellation is checked before each entry, so a cancelled request stops before
                // the archive is saved.
                cancellationToken.ThrowIfCancellationRequested();
                var entryStream = new MemoryStream();
                entry.Extract(entryStream);
                archive.CreateEntry(entry.Name, entryStream, (SevenZipEntrySettings)null);
            }

            archive.Save(stream);
        }
    }
}
