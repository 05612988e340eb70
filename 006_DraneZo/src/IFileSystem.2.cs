/*
 * File access contract that checks whether a path exists, opens entries or raw streams by path,
 * copies one entry to another and saves a stream into an entry. It also acts as a document saver
 * and a byte serializer.
 */
using System.IO;

internal interface IFileSystem : IDocumentSaver, IByteSerializer
{
    bool Exists(string path);
    FileEntry Open(string path, FileEntry.OpenMode mode);
    Stream Open(string path);
    void Copy(FileEntry source, FileEntry destination);
    void Save2(FileEntry entry, Stream stream);
}
