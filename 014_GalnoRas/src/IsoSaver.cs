/*
 * Converts documents in TarInputLoader formats into an ISO image. It copies each tar entry into a
 * new ISO archive and saves that archive to the result stream.
 */
using System.IO;
using System.Collections.Generic;
using System.Threading;
using GalnoRas.Conversion.FileTypes;

internal sealed class IsoSaver : CompressionConverterBase<TarArchiveDocument>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>>
        CanSaveTo = CreateSourceTargetPairs(TarInputLoader.CanLoad, new FileType[] { CompressionFileType.Iso });
    public IsoSaver(ConversionRequest prerequisites) : base(prerequisites) { }

    protected override void WriteOutput(TarArchiveDocument saveAs, Stream result, CancellationToken cancellationToken = new CancellationToken())
    {
        using (var archive = DocumentLoader2.CreateIsoArchive())
        {
            foreach (var entry in saveAs.GetDocument().Entries)
            {
                // Files are extracted into memory and rewound, so CreateEntry reads each one from
                // its start.
                if (!entry.IsDirectory)
                {
                    var ms = new MemoryStream();
                    entry.Extract(ms);
                    ms.Seek(0, SeekOrigin.Begin);
                    archive.CreateEntry(entry.Name, ms);
                }
                else
                {
                    // A directory becomes an entry whose name has a resource suffix appended, with
                    // an empty Stream.Null body.
                    archive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), Stream.Null);
                }
            }
            // Saving inside the using block writes the whole archive before it is disposed.
            archive.Save(result);
        }
    }
}
