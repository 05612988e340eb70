/*
 * Wraps the file at a given path in a FileSystemEntry built from a FileInfo.
 */
using System.IO;

internal sealed class FileSourceFactory : IFileResolver
{
    public FileEntryBase Resolve(string path)
    {
        FileInfo file = new FileInfo(path);
        return new FileSystemEntry(file);
    }
}
