using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Saving;
using Aspose.Zip.Tar;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Converts Tar archives into Zip archives.
/// </summary>
internal sealed class CompressionConverter2 : CompressionConverterBase<TarArchiveDocument>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CompressionConverter2" /> class.
    /// </summary>
    /// <param name="request">The conversion request.</param>
    public CompressionConverter2(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Gets can save static lists of pairs of source and destination file types.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<TarArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(
        TarInputLoader.CanLoad,
        new FileType[] {CompressionFileType.Zip}
    );

    /// <summary>
    /// Writes all archive entries into a zip archive.
    /// </summary>
    /// <param name="document">The tar document.</param>
    /// <param name="stream">The output stream.</param>
    /// <param name="cancel">Flag for cancelation action.</param>
    protected override void WriteOutput(TarArchiveDocument document, Stream stream, CancellationToken cancel = default(CancellationToken))
    {
        var options = GetConvertOptions();
        TraditionalEncryptionSettings encryption = null;
        // Encryption is applied only when a non-empty password is set. Otherwise the archive is
        // written unencrypted.
        if (!string.IsNullOrEmpty(options.Password))
        {
            encryption = new TraditionalEncryptionSettings(options.Password);
        }

        using (var archive = DocumentLoader2.CreateZipArchive(new ArchiveEntrySettings(null, encryption)))
        {
            foreach (TarEntry entry in document.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    // Each file entry is extracted fully into memory before it is added, so memory
                    // use grows with the size of the entry.
                    var entryStream = new MemoryStream();
                    entry.Extract(entryStream);
                    entryStream.Position = 0;
                    archive.CreateEntry(entry.Name, entryStream);
                }
                else
                {
                    // Directories become empty entries with a suffix appended to the name, and
                    // they carry no content.
                    archive.CreateEntry(entry.Name + ResourceStrings.dgc(1061117492), Stream.Null);
                }
            }

            // The Zip output is written only after all entries are added.
            archive.Save(stream);
        }
    }
}
