/*
 * Copies the entries of a loaded archive into a new ZIP archive and writes it to the output
 * stream. The ZIP uses traditional encryption when a password is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip;
using Aspose.Zip.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ZipCompressionConverter2 : CompressionConverterBase<ArchiveEntryExporter> {
    public ZipCompressionConverter2(ConversionRequest a) : base(a) {
    }
    /// <summary>
    /// Pairs every format the ISO loader can load with Zip, the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ArchiveEntryExporter,
        CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoader.CanLoad, new FileType[] { CompressionFileType.Zip });
    protected override void WriteOutput(ArchiveEntryExporter a, Stream b, CancellationToken c = default) {
        CompressionConvertOptions g = this.GetConvertOptions();
        TraditionalEncryptionSettings h = null;
        if (!string.IsNullOrEmpty(g.Password)) {
            h = new TraditionalEncryptionSettings(g.Password);
        }
        Archive d = DocumentLoader2.CreateZipArchive(new
            ArchiveEntrySettings(null, h));
        try {
            foreach (ArchiveEntry f in a.GetDocument().Entries) {
                if (!f.IsDirectory) {
                    // The entry is buffered in memory and rewound to 0 so that the new entry reads
                    // its content from the start.
                    MemoryStream i = new MemoryStream();
                    f.Extract(i);
                    i.Position = 0;
                    d.CreateEntry(f.Name, i, null);
                }

                else {
                    // A directory becomes an empty entry whose name ends in a slash.
                    d.CreateEntry(f.Name + "/", Stream.Null, null);
                }
            }

            d.Save(b);
        }

        finally {
            // This runs in finally, so the archive is disposed even when extracting or saving
            // throws.
            if (d != null)
                ((IDisposable) d).Dispose();
        }
    }
}
