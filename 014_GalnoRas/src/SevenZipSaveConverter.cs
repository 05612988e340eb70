/*
 * Repackages a TAR archive as a 7z archive, which is AES-encrypted when the convert options carry
 * a password. Each file entry is copied into memory and added under its own name, and each
 * directory is added as an empty entry with a trailing slash. The finished archive is then saved
 * to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Saving;
using Aspose.Zip.Tar;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class SevenZipSaveConverter : CompressionConverterBase<TarArchiveDocument>
{
    public SevenZipSaveConverter(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<TarArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(TarInputLoader.CanLoad, new FileType[] { CompressionFileType.SevenZ });

    protected override void WriteOutput(TarArchiveDocument document, Stream stream, CancellationToken cancellationToken = default)
    {
        var tar = document;
        var convertOptions = GetConvertOptions();
        // The settings stay null for a null or empty password; only a non-empty password creates
        // AES settings.
        Aspose.Zip.Saving.SevenZipAESEncryptionSettings encryptionSettings = null;
        if (!string.IsNullOrEmpty(convertOptions.Password))
        {
            encryptionSettings = new SevenZipAESEncryptionSettings(convertOptions.Password);
        }
        using (var sevenZipArchieve = DocumentLoader2.Create7ZipArchiveWithSettings(new SevenZipEntrySettings(null, encryptionSettings)))
        {

            foreach (TarEntry entry in tar.GetDocument().Entries)
            {
                // Only file entries have data to extract; directories take the branch below.
                if (!entry.IsDirectory)
                {
                    var entryStream = new MemoryStream();
                    entry.Extract(entryStream);
                    sevenZipArchieve.CreateEntry(entry.Name, entryStream);
                }
                else
                {
                    {
                        // Stream.Null serves as the body because directories carry no data, and
                        // the trailing slash marks the name as a folder.
                        sevenZipArchieve.CreateEntry(entry.Name + "/", Stream.Null);
                    }
                }
            }

            // Saving happens once, after all entries have been added, and inside the using block
            // so it comes before disposal.
            sevenZipArchieve.Save(stream);
        }            
    }
}
