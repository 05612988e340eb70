/*
 * Wraps a file path in a FileInfoSource backed by a new FileInfo.
 */
using System.IO;

internal sealed class FileSourceFactory : IServicePool
{
    public FileSourceFactory()
    {
    }

    public FileSourceBase CreateSource(string filePath)
    {
        return new FileInfoSource(new FileInfo(filePath));
    }
}
