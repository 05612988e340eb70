/*
 * Lists the file entries of a TAR archive as named in-memory streams, read lazily one entry at a
 * time.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Tar;

internal sealed partial class TarArchiveSource : ArchiveHandlerBase<TarArchive>, IArchiveReader, IArchiveWriter, IExtractable
{
    internal IEnumerable<ArchiveEntry> TarEntryEnumerator()
    {
        foreach (TarEntry entry in ejo().Entries)
        {
            // Directory entries are skipped, so only file contents are produced.
            if (entry.IsDirectory)
            {
                continue;
            }
            MemoryStream stream = new MemoryStream();
            entry.Extract(stream);
            // The stream is rewound after extraction so that readers start at the first byte.
            stream.Seek(0L, SeekOrigin.Begin);
            yield return new NamedStream(entry.Name, stream);
        }
    }
}
