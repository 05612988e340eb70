/*
 * Extracts the file entries of a CPIO archive into separate rewound MemoryStreams and yields each
 * under its entry name. Directory entries are skipped, so only file contents reach conversion.
 */
using System.Runtime.Versioning;
using Aspose.Zip.Cpio;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Cpio contains files archiver
/// </summary>
internal sealed partial class CpioHandler : ArchiveWrapper<CpioArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        using (var enumerator = this.Source().Entries.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                // Directory entries have no content to convert, so they are skipped before any
                // MemoryStream is allocated.
                if (entry.IsDirectory)
                {
                    continue;
                }
                var memoryStream = new MemoryStream();
                entry.Extract(memoryStream);
                memoryStream.Seek(0L, SeekOrigin.Begin);
                yield return new EntryStream(entry.Name, memoryStream);
            }
        }
    }
}
