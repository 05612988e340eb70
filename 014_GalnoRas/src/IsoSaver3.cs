/*
 * Repacks an LHA archive as an ISO image. Each entry is extracted into its own memory stream,
 * rewound, and added to a new ISO archive under the entry's name. The finished image is then saved
 * to the output stream.
 */
using Aspose.Zip.Iso;
using Aspose.Zip.Lha;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.IO;
using System.Threading;
using System.Collections.Generic;

internal sealed class IsoSaver3 : CompressionConverterBase<LhaArchiveSource>
{
    public IsoSaver3(ConversionRequest request) : base(request) { }

    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<LhaArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(LhaLoaderFactory.CanLoad, new FileType[] { CompressionFileType.Iso });

    /// <summary>
    /// Saves the entries of an archive as an ISO image to a stream.
    /// </summary>
    protected override void WriteOutput(LhaArchiveSource archive, Stream stream, CancellationToken cancel = default)
    {
        var item = archive;
        using (IsoArchive iso = DocumentLoader2.CreateIsoArchive())
        {
            foreach (LhaArchiveEntry entry in item.GetDocument().Entries)
            {
                var memory = new MemoryStream();
                entry.Extract(memory);
                // Without rewinding, CreateEntry would read from the end of the stream and get no
                // data.
                memory.Position = 0;
                iso.CreateEntry(entry.Name, memory);
            }
            // Saved only after the loop, once every entry has been added.
            iso.Save(stream, null);
        }
    }
}
