/*
 * Extracts the file entries of a TAR archive into separate rewound MemoryStreams and yields each
 * under its entry name. Directory entries are skipped, so only file contents are passed on.
 */
using System.Runtime.Versioning;
using Aspose.Zip.Tar;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Tar contains files archiver
/// </summary>
internal sealed partial class TarHandler : ArchiveWrapper<TarArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        using (var enumerator = this.Source().Entries.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                if (entry.IsDirectory)
                {
                    // Directories carry no data, so skipping them avoids yielding empty streams
                    // named after folders.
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
