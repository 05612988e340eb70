/// <summary>
/// Adapts a System.IO.FileInfo to the FileSourceBase contract. Each query forwards to the matching
/// FileInfo property, and each open call opens the file through FileInfo and wraps the resulting
/// FileStream.
/// </summary>
internal sealed class FileInfoSource : FileSourceBase
{
    private readonly System.IO.FileInfo fileInfo;

    public FileInfoSource(System.IO.FileInfo fileInfo)
    {
        this.fileInfo = fileInfo;
    }

    public override bool Exists()
    {
        // FileInfo caches file state on first access, and nothing here calls Refresh, so Exists
        // and Length can reflect an earlier state of the file.
        return fileInfo.Exists;
    }

    public override string GetExtension()
    {
        return fileInfo.Extension;
    }

    public override string GetFullName()
    {
        return fileInfo.FullName;
    }

    public override System.DateTime GetLastWriteTime()
    {
        return fileInfo.LastWriteTime;
    }

    /// <summary>
    /// Returns only the file name with its extension; GetFullName gives the full path.
    /// </summary>
    public override string GetLocation()
    {
        return fileInfo.Name;
    }

    public override long GetLength()
    {
        // FileInfo.Length throws FileNotFoundException when the file does not exist.
        return fileInfo.Length;
    }

    public override ReadOnlyStreamWrapper GetStream()
    {
        return new ReadOnlyStreamWrapper(fileInfo.OpenRead());
    }

    public override ReadOnlyStreamWrapper Open(System.IO.FileMode mode, System.IO.FileAccess access)
    {
        return new ReadOnlyStreamWrapper(fileInfo.Open(mode, access));
    }

    public override ReadOnlyStreamWrapper Open(System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share)
    {
        return new ReadOnlyStreamWrapper(fileInfo.Open(mode, access, share));
    }

    public override BufferedOutputStream OpenRaw(System.IO.FileMode mode, System.IO.FileAccess access)
    {
        // Unlike the Open overloads, this wraps the stream in a BufferedOutputStream rather than a
        // ReadOnlyStreamWrapper.
        return new BufferedOutputStream(fileInfo.Open(mode, access));
    }
}
