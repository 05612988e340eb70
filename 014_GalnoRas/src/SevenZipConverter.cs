/*
 * Rewrites a loaded 7z archive as a new 7z archive saved to the output stream, AES-encrypted when
 * the convert options carry a password. Each file entry is read fully into memory and re-added
 * under its own name. Each directory becomes an empty entry whose name ends in a slash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Saving;
using Aspose.Zip.SevenZip;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class SevenZipConverter : CompressionConverterBase<SevenZipDocument>
{
    public SevenZipConverter(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<SevenZipDocument, CompressionConvertOptions>.CreateSourceTargetPairs(SevenZipLoader.CanLoad, new FileType[] { CompressionFileType.SevenZ });

    protected override void WriteOutput(SevenZipDocument document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        CompressionConvertOptions convertOptions = GetConvertOptions();
        // Stays null when no password is given, and the new archive is then written without
        // encryption.
        SevenZipAESEncryptionSettings encriptionSettings = null;

        // If user specified password in save options, it means that the result compression should be encrypted
        if (!String.IsNullOrEmpty(convertOptions.Password))
        {
            encriptionSettings = new SevenZipAESEncryptionSettings(convertOptions.Password);
        }

        using (SevenZipArchive resultZipFile = DocumentLoader2.Create7ZipArchiveWithSettings(new SevenZipEntrySettings(null, encriptionSettings)))
        {
            foreach (SevenZipArchiveEntry item in document.GetDocument().Entries)
            {
                if (!item.IsDirectory)
                {
                    // Get stream to process
                    var entryStream = new MemoryStream(ConverterBase<SevenZipDocument, CompressionConvertOptions>.ReadAllBytes(item.Open()));

                    // Create new entry in target compression
                    resultZipFile.CreateEntry(item.Name, entryStream);
                }
                else
                {
                    // The trailing slash with an empty stream marks the entry as a directory, so
                    // an entry named docs is written as docs/.
                    resultZipFile.CreateEntry(item.Name + "/", Stream.Null);
                }
            }
            // Save target compression
            resultZipFile.Save(stream);
        }
    }
}
