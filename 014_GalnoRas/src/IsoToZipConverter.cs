/*
 * Repacks the entries of an ISO image into a ZIP archive that is written to the output stream.
 * Traditional ZIP encryption is applied when a password is given. Folder entries are added first
 * as empty entries whose names get a suffix from the resource strings. Each file entry is then
 * extracted into memory and added under its ISO name.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip;
using Aspose.Zip.Iso;
using Aspose.Zip.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class IsoToZipConverter : CompressionConverterBase<IsoArchiveDocument>
{
    public IsoToZipConverter(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<IsoArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoaderFactory.CanLoad, new FileType[] { CompressionFileType.Zip });

    protected override void WriteOutput(IsoArchiveDocument context, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        CompressionConvertOptions options = GetConvertOptions();
        TraditionalEncryptionSettings encryption = null;
        // A null or empty password leaves the encryption settings null when the archive is
        // created.
        if (!string.IsNullOrEmpty(options.Password))
        {
            encryption = new TraditionalEncryptionSettings(options.Password);
        }

        using (Archive archive = DocumentLoader2.CreateZipArchive(new ArchiveEntrySettings(null, encryption)))
        {
            foreach (IsoEntry entry in context.GetDocument().Entries)
            {
                // Every folder entry is added before any file entry, because the entries are
                // walked in two passes.
                if (entry.IsDirectory)
                {
                    archive.CreateEntry(entry.Name + ResourceStrings.dgc(1061117492), Stream.Null);
                }
            }

            foreach (IsoEntry entry in context.GetDocument().Entries)
            {
                if (entry.IsDirectory)
                {
                    continue;
                }
                // Each file is buffered whole in its own MemoryStream and rewound, so the archive
                // reads the content from its start.
                MemoryStream content = new MemoryStream();
                entry.Extract(content);
                content.Position = 0;
                archive.CreateEntry(entry.Name, content);
            }

            archive.Save(stream);
        }
    }
}
