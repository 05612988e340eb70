/*
 * Turns the loaded tar archive's file entries into named in-memory streams, one per non-directory
 * entry, produced lazily as the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Tar;

internal sealed partial class TarArchiveDocument : LoadedDocument<TarArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument, IDocumentLoader
{
    public IEnumerable<ArchiveEntry2> anv()
    {
        foreach (var entry in this.GetDocument()
                               .Entries)
        {
            // Directory entries have no content to extract and are never yielded.
            if (entry.IsDirectory)
            {
                continue;
            }

            // Each entry is copied whole into memory, then rewound so readers start at its first
            // byte. Enumerating again extracts into new streams.
            MemoryStream stream = new MemoryStream();
            entry.Extract(stream);
            stream.Seek(0L, SeekOrigin.Begin);
            yield return new NamedStream2(entry.Name, stream);
        }
    }
}
