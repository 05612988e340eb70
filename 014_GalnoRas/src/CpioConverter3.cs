using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Cpio;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class CpioConverter3 : CompressionConverterBase<ArchiveEntryExporter>
{
    public CpioConverter3(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Only sources that IsoLoader can read are listed, each paired with a CPIO target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ArchiveEntryExporter, CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoader.CanLoad, new FileType[] { CompressionFileType.Cpio });

    protected override void WriteOutput(ArchiveEntryExporter source, Stream output, CancellationToken cancellationToken = default)
    {
        var exporter = source;
        using var archive = DocumentLoader2.CreateCpioArchive();
        foreach (var e in exporter.GetDocument().Entries)
        {
            if (!e.IsDirectory)
            {
                // Each file is extracted whole into memory before it is added to the archive.
                var mem = new MemoryStream();
                e.Extract(mem);
                mem.Position = 0;
                // The memory stream is rewound after the extract, and it is left open so the
                // archive can read it until Save.
                archive.CreateEntry(e.Name, mem);
            }
            else
            {
                // Create a dummy file that identifies the file as a directory
                archive.CreateEntry(e.Name + "/", Stream.Null);
            }
        }

        // The old ASCII CPIO format is always used.
        archive.Save(output, CpioFormat.OldAscii);
    }
}
