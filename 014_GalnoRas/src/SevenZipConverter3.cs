/*
 * Repacks a RAR archive as 7z. Each file entry is extracted into its own MemoryStream and added
 * under the same name, while directory entries become empty entries whose names end in a slash.
 * When the target options carry a non-empty password, the new archive uses 7z AES encryption with
 * it; otherwise no encryption settings are passed. The archive is saved to the output stream and
 * disposed even if extraction throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class SevenZipConverter3 : CompressionConverterBase<RarArchiveWrapper>
{
    public SevenZipConverter3(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<RarArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs(RarConverter.CanLoad, new FileType[] { CompressionFileType.SevenZ });

    protected override void WriteOutput(RarArchiveWrapper document, Stream outputStream, CancellationToken token = default)
    {
        var targetOptions = GetConvertOptions();
        SevenZipAESEncryptionSettings encryptionSettings = null;
        // A null or empty password leaves encryptionSettings null, so the archive is written
        // unencrypted.
        if (!string.IsNullOrEmpty(targetOptions.Password))
        {
            encryptionSettings = new SevenZipAESEncryptionSettings(targetOptions.Password);
        }

        Aspose.Zip.SevenZip.SevenZipArchive archive = DocumentLoader2.Create7ZipArchiveWithSettings(new SevenZipEntrySettings(null, encryptionSettings));

        try
        {
            foreach (var entry in document.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    // Each entry is fully buffered in memory, then rewound so CreateEntry reads it
                    // from the start.
                    var memoryStream = new MemoryStream();
                    entry.Extract(memoryStream, null);
                    memoryStream.Position = 0;
                    archive.CreateEntry(entry.Name, memoryStream, null);
                }
                else
                {
                    // The trailing slash marks the entry as a directory, and Stream.Null gives it
                    // no content.
                    archive.CreateEntry(entry.Name + "/", Stream.Null, null);
                }
            }

            // Saving happens only after every entry has been added.
            archive.Save(outputStream);
        }
        finally
        {
            if (archive != null)
                archive.Dispose();
        }
    }
}
