/*
 * Repackages RAR archives as ZIP. Each RAR entry is recreated in a new ZIP archive: files by
 * extracting their content into memory, and directories as empty entries under a suffixed name.
 * The archive is then saved to the output stream. A non-empty password in the convert options
 * applies traditional ZIP encryption to the new entries.
 */
using Aspose.Zip;
using Aspose.Zip.Rar;
using Aspose.Zip.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class RarToZipConverter : CompressionConverterBase<RarArchiveWrapper>
{
    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<RarArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs((IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)RarConverter.CanLoad, (IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[1]
  {
    (GalnoRas.Conversion.FileTypes.FileType) CompressionFileType.Zip
  });

    public RarToZipConverter(ConversionRequest request)
      : base(request) { }

    protected override void WriteOutput(RarArchiveWrapper document, Stream output, CancellationToken cancellationToken = default(CancellationToken))
    {
        RarArchiveWrapper rarDocument = document;
        CompressionConvertOptions convertOptions = this.GetConvertOptions();
        TraditionalEncryptionSettings settings = (TraditionalEncryptionSettings)null;
        if (!string.IsNullOrEmpty(convertOptions.Password))
            settings = new TraditionalEncryptionSettings(convertOptions.Password);
        // Compression settings are left null, and encryption settings stay null unless a password
        // was given.
        Archive archive = DocumentLoader2.CreateZipArchive(new ArchiveEntrySettings((CompressionSettings)null, (EncryptionSettings)settings));
        try
        {
            foreach (RarArchiveEntry entry in rarDocument.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    // Each file is fully extracted into memory and rewound so CreateEntry reads it
                    // from the start; every extracted entry stays in memory until the archive is
                    // saved.
                    MemoryStream memoryStream = new MemoryStream();
                    entry.Extract((Stream)memoryStream);
                    memoryStream.Position = 0;
                    archive.CreateEntry(entry.Name, (Stream)memoryStream);
                }
                else
                    archive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), Stream.Null);
            }
            archive.Save(output);
        }
        finally
        {
            // The archive is disposed even when extraction or saving throws.
            archive?.Dispose();
        }
    }
}
