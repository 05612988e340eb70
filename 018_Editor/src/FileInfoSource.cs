/*
 * Adapts a System.IO.FileInfo to FileSourceBase: metadata getters forward to FileInfo properties,
 * and each open call opens the file anew and wraps the resulting FileStream.
 */
using System.IO;

internal sealed class FileInfoSource : FileSourceBase
{
    private readonly FileInfo m_file;

    public FileInfoSource(FileInfo file)
    {
        this.m_file = file;
    }

    /// <summary>
    /// FileInfo caches file state on first access, and Refresh is never called here, so Exists,
    /// Length and LastWriteTime can lag behind the disk.
    /// </summary>
    public override bool Exists()
    {
        return this.m_file.Exists;
    }

    public override string GetExtension()
    {
        return this.m_file.Extension;
    }

    public override string GetFullName()
    {
        return this.m_file.FullName;
    }

    public override System.DateTime GetLastWriteTime()
    {
        return this.m_file.LastWriteTime;
    }

    public override string GetName()
    {
        return this.m_file.Name;
    }

    /// <summary>
    /// FileInfo.Length throws FileNotFoundException when the file does not exist.
    /// </summary>
    public override long GetLength()
    {
        return this.m_file.Length;
    }

    /// <summary>
    /// Opens the file read-only with a new handle on every call.
    /// </summary>
    public override ReadOnlyMemoryStream GetFileStorage()
    {
        return new ReadOnlyMemoryStream(this.m_file.OpenRead());
    }

    public override ReadOnlyMemoryStream OpenFile(FileMode fileMode, FileAccess fileAccess)
    {
        return new ReadOnlyMemoryStream(this.m_file.Open(fileMode, fileAccess));
    }

    public override ReadOnlyMemoryStream OpenFile(FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
    {
        return new ReadOnlyMemoryStream(this.m_file.Open(fileMode, fileAccess, fileShare));
    }

    /// <summary>
    /// This is the one method that wraps the opened stream in BufferedStreamWriter rather than
    /// ReadOnlyMemoryStream.
    /// </summary>
    public override BufferedStreamWriter OpenStorageStream(FileMode fileMode, FileAccess fileAccess)
    {
        return new BufferedStreamWriter(this.m_file.Open(fileMode, fileAccess));
    }
}
