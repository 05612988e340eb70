/// <summary>
/// Represents any file implementation based on .net <see cref="T:System.IO.FileInfo" />
/// </summary>
internal sealed class FileInfoReference : DocumentReference {
    private readonly System.IO.FileInfo fileInfo;
    /// <summary>
    /// The FileInfo is stored as given, and every member reads from it.
    /// </summary>
    public FileInfoReference(System.IO.FileInfo fileInfo) {
        this.fileInfo = fileInfo;
    }
    /// <summary>
    /// Gets a value indicating whether a file exists.
    /// </summary>
    /// <value>true if the file exists; otherwise, false.</value>
    public override bool Exists {
        get {
            // FileInfo caches its state after the first query, so a file created or deleted later
            // may not show until the FileInfo is refreshed.
            return this.fileInfo.Exists;
        }
    }
    /// <summary>
    /// Gets the file's extension.
    /// </summary>
    /// <value>The extension of the file.</value>
    public override string Extension {
        get {
            return this.fileInfo.Extension;
        }
    }
    /// <summary>
    /// Gets the fully qualified path of the directory or file.
    /// </summary>
    /// <value>The fully qualified path of the file's directory.</value>
    public override string FullName {
        get {
            return this.fileInfo.FullName;
        }
    }
    /// <summary>
    /// Gets the time the current file or directory was last written to.
    /// </summary>
    /// <value>The time the current file or directory was last written to.</value>
    public override System.DateTime LastWriteTime {
        get {
            return this.fileInfo.LastWriteTime;
        }
    }
    /// <summary>
    /// Gets the name of the file.
    /// </summary>
    /// <value>The name of the file.</value>
    public override string Name {
        get {
            return this.fileInfo.Name;
        }
    }
    /// <summary>
    /// Gets the size, in bytes, of the current file.
    /// </summary>
    /// <value>The size of the current file in bytes.</value>
    public override long Length {
        get {
            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            return this.fileInfo.Length;
        }
    }
    /// <summary>
    /// Opens a binary file, reads the contents of the file into a byte array, and then closes the file.
    /// </summary>
    /// <returns>
    /// A byte array containing the contents of the file.
    /// </returns>
    public override BytePackage OpenPackage() {
        // OpenRead opens an existing file for reading and lets other readers share it.
        return new BytePackage((System.IO.Stream)this.fileInfo.OpenRead());
    }
    /// <summary>
    /// Opens a binary file, reads the contents of the file into a byte array, and then closes the file.
    /// </summary>
    /// <param name="fileMode">File mode.</param>
    /// <param name="fileAccess">File access mode.</param>
    /// <returns>
    /// A byte array containing the contents of the file.
    /// </returns>
    public override BytePackage OpenPackage(System.IO.FileMode fileMode, System.IO.FileAccess fileAccess) {
        // FileInfo.Open without a share argument opens the file with FileShare.None, so other
        // opens fail until this stream is closed.
        return new BytePackage((System.IO.Stream)this.fileInfo.Open(fileMode, fileAccess));
    }
    /// <summary>
    /// Opens a binary file, reads the contents of the file into a byte array, and then closes the file.
    /// </summary>
    /// <param name="fileMode">File mode.</param>
    /// <param name="fileAccess">File access mode.</param>
    /// <param name="fileShare">File share mode.</param>
    /// <returns>
    /// A byte array containing the contents of the file.
    /// </returns>
    public override BytePackage OpenPackage(System.IO.FileMode fileMode, System.IO.FileAccess fileAccess, System.IO.FileShare fileShare) {
        return new BytePackage((System.IO.Stream)this.fileInfo.Open(fileMode, fileAccess, fileShare));
    }
    /// <summary>
    /// Opens a file in the specified mode with read, write, or read/write access and no sharing.
    /// </summary>
    /// <param name="fileMode">A FileMode value that specifies whether a file is created if one does not exist, and determines whether the contents of existing files are retained or overwritten.</param>
    /// <param name="fileAccess">A FileAccess value that specifies the operations that can be performed on the file.</param>
    /// <returns>
    /// An unshared System.IO.FileStream that provides access to the file with the specified
    /// path, FileMode and FileAccess.
    /// </returns>
    public override CopyOnCloseStream OpenStream(System.IO.FileMode fileMode, System.IO.FileAccess fileAccess) {
        // The FileStream is opened with no sharing and is wrapped as is.
        return new CopyOnCloseStream((System.IO.Stream)this.fileInfo.Open(fileMode, fileAccess));
    }
}
