using System.IO;

/// <summary>
/// Builds a file-backed source from a path.
/// </summary>
internal sealed class FileSourceFactory : FileSourceFactoryBase
{
    public FileSource2 CreateFileSource(string filePath)
    {
        // Nothing is checked here, so a bad or missing path only fails later when the file is
        // used.
        FileInfo file = new FileInfo(filePath);
        FileSource2 stream = new FileSource(file);
        return stream;
    }
}
