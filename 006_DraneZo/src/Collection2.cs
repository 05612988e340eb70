/*
 * Holds named in-memory streams in a dictionary and hands them out wrapped in ArchiveEntry
 * objects, rewound before use. CopyStreamsTo replays every stored stream into another archive
 * under the same name. Dispose releases nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class Collection2 : ArchiveBase, IStreamOpener, IDisposable
{
    private Dictionary<string, Stream> streams = new Dictionary<string, Stream>();

    public Collection2()
    {
    }

    public ArchiveEntry OpenStream(string name, bool option = false)
    {
        Stream stream;
        if (streams.TryGetValue(name, out stream))
        {
            stream.Position = 0L;
            return new ArchiveEntry(stream, name);
        }
        // A missing name gives an entry whose stream is null rather than an exception, so callers
        // must check it.
        return new ArchiveEntry(null, name);
    }

    public ArchiveEntry CreateStream(string name)
    {
        Stream stream;
        if (!streams.TryGetValue(name, out stream))
        {
            stream = new MemoryEntryStream();
            streams.Add(name, stream);
        }
        // An existing stream comes back rewound and cleared.
        stream.SetLength(0L);
        stream.Position = 0L;
        return new ArchiveEntry(stream, name);
    }

    internal void CopyStreamsTo(ArchiveBase target)
    {
        foreach (string name in streams.Keys)
        {
            ArchiveEntry source = OpenStream(name, false);
            using (ArchiveEntry destination = target.CreateStream(name))
            {
                // Copies in 4096-byte chunks until Read returns 0; a 10,000-byte stream would take
                // reads of 4096, 4096 and 1808 bytes.
                byte[] buffer = new byte[4096];
                int read;
                while ((read = source.GetStream().Read(buffer, 0, 4096)) > 0)
                {
                    destination.GetStream().Write(buffer, 0, read);
                }
            }
        }
    }

    public void Dispose()
    {
    }
}
