/// <summary>
/// Keeps a zip archive in entries, loaded from a stream by Load, and rebuilds it in memory.
/// CloneContents copies an archive's whole backing stream into a MemoryStream and reopens it.
/// SaveExcept writes a new deflated in-memory archive that leaves out every entry named by a key of
/// the hashtable. Load must run before SaveExcept, which reads the current archive and then closes
/// it.
/// </summary>
internal sealed class ContentStreamHolder
{
    internal ZipArchive entries;
    public ContentStreamHolder()
    {
    }
    internal void Load(System.IO.Stream stream)
    {
        entries = ZipArchive.Open(stream);
    }

    public static ZipArchive CloneContents(ZipArchive archive)
    {
        System.IO.Stream source = archive.OpenStream();
        if (source == null)
        {
            return null;
        }
        // Rewinds so the copy starts at byte 0 wherever the archive left the stream; the int cast
        // of Length only presizes the buffer.
        source.Seek(0L, System.IO.SeekOrigin.Begin);
        System.IO.MemoryStream copy = Aspose.Cells.CustomImplementationFactory.Instance.CreateMemoryStream((int)source.Length);
        StreamUtilities.CopyStream(source, copy);
        copy.Position = 0L;
        return ZipArchive.Open(copy);
    }

    internal bool SaveExcept(System.Collections.Hashtable excludedNames)
    {
        if (excludedNames == null)
        {
            return true;
        }
        ArchiveEntryStream output;
        System.IO.Stream buffer;
        ArchiveEntry entry;
        ZipArchive clone;
        // An empty exclusion set is handled by a whole-stream clone. If the archive has no stream,
        // control falls through and every entry is copied one at a time instead.
        if (excludedNames.Count < 1)
        {
            clone = CloneContents(entries);
            if (clone != null)
            {
                entries = clone;
                return true;
            }
        }
        buffer = Aspose.Cells.CustomImplementationFactory.Instance.CreateMemoryStream();
        output = new ArchiveEntryStream(buffer);
        output.SetCompressionMethod(CompressionMethod.Deflated);
        System.Collections.IEnumerator enumerator = entries.GetEnumerator();
        bool written = false;
        while (enumerator.MoveNext())
        {
            entry = (ArchiveEntry)enumerator.Current;
            if (!excludedNames.ContainsKey(entry.GetName()))
            {
                written = true;
                output.CreateEntry(entry.GetName());
                PackageEntryHelper.CopyEntryToStream(entries, entry, output);
            }
        }
        entries.Close();
        // When every entry was excluded or there were none, false is returned and no new archive
        // is opened.
        if (!written)
        {
            return false;
        }
        output.Flush();
        output.Finish();
        // Rewinds the finished buffer so ZipArchive.Open reads the new archive from its start.
        buffer.Position = 0L;
        entries = ZipArchive.Open(buffer);
        return true;
    }
}
