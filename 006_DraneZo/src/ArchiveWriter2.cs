/// <summary>
/// Builds an archive from in-memory entries. CreateEntry registers each new stream with an
/// ArchiveWriter over the target stream and also in a name-keyed map, and Finish has that writer
/// save. Dispose only disposes the target stream and never calls Save.
/// </summary>
internal sealed class ArchiveWriter2 : ArchiveBase, IStreamOpener, System.IDisposable {
    private System.IO.Stream stream;

    private ArchiveWriter writer;

    private System.Collections.Generic.Dictionary<string, System.IO.Stream> entries = new System.Collections.Generic.Dictionary<string, System.IO.Stream>();

    public ArchiveWriter2(System.IO.Stream stream)
    {
        this.stream = stream;
        writer = new ArchiveWriter(stream);
    }

    public ArchiveEntry OpenEntry(string name, bool forWriting = false)
    {
        System.IO.Stream value;
        if (entries.TryGetValue(name, out value))
        {
            // Callers get the stream returned by StreamCopier3.CopyToMemory rather than the stored
            // one. A name that was never created yields an entry with a null stream.
            return new ArchiveEntry(StreamCopier3.CopyToMemory(value, true), name);
        }
        return new ArchiveEntry(null, name);
    }

    public ArchiveEntry CreateEntry(string name)
    {
        System.IO.Stream value;
        if (entries.TryGetValue(name, out value))
        {
            // Creating an existing name again rewinds and empties its stream, so a duplicate name
            // never reaches the writer or Dictionary.Add.
            value.Position = 0L;
            value.SetLength(0L);
            return new ArchiveEntry(value, name);
        }

        MemoryEntryStream value2 = new MemoryEntryStream();
        writer.AddEntry(name, value2);
        entries.Add(name, value2);
        return new ArchiveEntry(value2, name);
    }

    public void Finish()
    {
        writer.Save();
    }

    public void Dispose()
    {
        stream.Dispose();
    }
}
