/*
 * Extracts every CAB entry, one per MoveNext, into its own rewound MemoryStream and yields it
 * under the entry's name. Unlike the Tar, Cpio and Rar handlers, no entries are skipped as
 * directories.
 */
using System.Runtime.Versioning;
using Aspose.Zip.Cab;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Cab contains files archiver
/// </summary>
internal sealed partial class CabHandler : ArchiveWrapper<CabArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        using (var enumerator = this.Source().Entries.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                var memoryStream = new MemoryStream();
                // Extraction writes the full entry into memory before it is yielded, so large
                // entries are held entirely in RAM.
                entry.Extract(memoryStream);
                memoryStream.Seek(0L, SeekOrigin.Begin);
                yield return new EntryStream(entry.Name, memoryStream);
            }
        }
    }
}
