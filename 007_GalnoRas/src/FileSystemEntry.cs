using System.IO;

/// <summary>
/// Represents a file entry for <see cref="FileInfo"/>.
/// </summary>
internal sealed class FileSystemEntry : FileEntryBase
{
    /// <summary>
    /// The instance of <see cref="FileInfo"/> class.
    /// </summary>
    private readonly FileInfo fileInfo;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSystemEntry"/> class.
    /// </summary>
    /// <param name="fileInfo">The instance of <see cref="FileInfo"/> class.</param>
    public FileSystemEntry(FileInfo fileInfo)
    {
        // No null check; every member dereferences fileInfo, so a null argument fails on first
        // use.
        this.fileInfo = fileInfo;
    }

    /// <inheritdoc />
    public override bool FileExists
    {
        // FileInfo caches its state on first access, so Exists and Length can describe an earlier
        // state of the file until Refresh is called.
        get { return this.fileInfo.Exists; }
    }

    /// <inheritdoc />
    public override string Extension
    {
        // Includes the leading dot, e.g. ".pdf"; strip it before passing it to
        // FormatRegistry.GetFormat.
        get { return this.fileInfo.Extension; }
    }

    /// <inheritdoc />
    public override string FullName
    {
        get { return this.fileInfo.FullName; }
    }

    /// <inheritdoc />
    public override System.DateTime LastWriteTime
    {
        get { return this.fileInfo.LastWriteTime; }
    }

    /// <inheritdoc />
    public override string Name
    {
        get { return this.fileInfo.Name; }
    }

    /// <inheritdoc />
    public override long Length
    {
        // Throws FileNotFoundException when the file does not exist.
        get { return this.fileInfo.Length; }
    }

    /// <inheritdoc />
    public override StreamReaderWrapper OpenRead()
    {
        return new StreamReaderWrapper(this.fileInfo.OpenRead());
    }

    /// <inheritdoc />
    public override StreamReaderWrapper Open(FileMode mode, FileAccess access)
    {
        return new StreamReaderWrapper(this.fileInfo.Open(mode, access));
    }

    /// <inheritdoc />
    public override StreamReaderWrapper OpenWithShare(FileMode mode, FileAccess access, FileShare share)
    {
        return new StreamReaderWrapper(this.fileInfo.Open(mode, access, share));
    }

    /// <inheritdoc />
    public override DeferredWriteStream OpenAsBuffer(FileMode mode, FileAccess access)
    {
        // The mode acts at once (Create truncates when opened), but written bytes reach the file
        // only when the returned stream is closed.
        return new DeferredWriteStream(this.fileInfo.Open(mode, access));
    }
}
