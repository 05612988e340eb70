/*
 * Resolves a path to a file-backed source by wrapping a FileInfo for it.
 */
using System.IO;

sealed class FileEntryLoader : ILookup
{
    public FileSourceBase Find(string path)
    {
        return new FileInfoSource(new FileInfo(path));
    }
}
