/// <summary>
/// Writes one ArchiveEntry either to a stream or to a path.
/// </summary>
internal interface IEntryWriter2
{
    void Write(ArchiveEntry entry, System.IO.Stream stream);
    void Write(ArchiveEntry entry, string path);
}
