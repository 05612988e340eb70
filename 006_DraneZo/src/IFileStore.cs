/*
 * File store that also inherits entry writing and binary encoding, and checks, opens, moves and
 * writes FileEntry items by path.
 */
using System.IO;

internal interface IFileStore : IEntryWriter2, IBinaryEncoder
{
    bool Exists(string path);
    FileEntry Open(string path, FileEntry.OpenMode mode);
    Stream Open(string path);
    void Move(FileEntry source, FileEntry target);
    void Write2(FileEntry entry, Stream stream);
}
