using System.IO;

/// <summary>
/// Defines a storage of the file to be processed.
/// </summary>
internal abstract class FileStorage
{
    /// <summary>
    /// Gets the password of the stored file.
    /// </summary>
    public abstract string GetPassword();

    /// <summary>
    /// Gets the name of the stored file.
    /// </summary>
    public abstract string GetName();

    /// <summary>
    /// Gets the stored file stream.
    /// </summary>
    public abstract ReadOnlyMemoryStream GetFileStorage();

    /// <summary>
    /// Opens the stored file.
    /// </summary>
    /// <param name="fileMode">The file mode.</param>
    /// <param name="fileAccess">The file access.</param>
    public abstract ReadOnlyMemoryStream OpenFile(FileMode fileMode, FileAccess fileAccess);

    /// <summary>
    /// Opens the stored file.
    /// </summary>
    /// <param name="fileMode">The file mode.</param>
    /// <param name="fileAccess">The file access.</param>
    /// <param name="fileShare">The file share.</param>
    public abstract ReadOnlyMemoryStream OpenFile(FileMode fileMode, FileAccess fileAccess, FileShare fileShare);

    /// <summary>
    /// Opens a writable stream of the storage.
    /// </summary>
    /// <param name="fileMode">The file mode.</param>
    /// <param name="fileAccess">The file access.</param>
    public abstract BufferedStreamWriter OpenStorageStream(FileMode fileMode, FileAccess fileAccess);
}
