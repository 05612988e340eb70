using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents a converter for converting compression documents to compression format.
/// </summary>
internal sealed class CpioArchiveConverter2 : CompressionConverterBase<TarArchiveDocument>
{
    /// <summary>
    /// Pairs every TAR-loadable source with CPIO as the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        TarInputLoader.CanLoad, new FileType[] { CompressionFileType.Cpio });

    public CpioArchiveConverter2(ConversionRequest settings) : base(settings)
    {
    }

    protected override void WriteOutput(TarArchiveDocument document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var info = document;
        using (var archive = DocumentLoader2.CreateCpioArchive())
        {
            // Files are copied through memory; directories become empty entries whose names end in
            // a slash.
            foreach (var entry in info.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    // The extracted stream is rewound before it is handed to the archive, so the
                    // entry receives the whole content.
                    var entryStream = new MemoryStream();
                    entry.Extract(entryStream);
                    entryStream.Position = 0;
                    archive.CreateEntry(entry.Name, entryStream);
                }
                else
                {
                    archive.CreateEntry(entry.Name + @"/", System.IO.Stream.Null);
                }
            }

            // Output is always written in the old ASCII CPIO layout.
            archive.Save(stream, Aspose.Zip.Cpio.CpioFormat.OldAscii);
        }
    }
}
