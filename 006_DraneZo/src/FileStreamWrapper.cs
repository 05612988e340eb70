using System.IO;

/// <summary>
/// Represents a document stream read from a file.
/// </summary>
internal sealed class FileStreamWrapper : StreamByteReader
{
    /// <summary>
    /// Creates the stream.
    /// </summary>
    /// <param name="stream">file stream to be read</param>
    public FileStreamWrapper(FileStream stream) : base(default(Handle3)) { Attach(this, stream); }

    /// <summary>
    /// The base is built with a default handle, and the file stream is bound afterwards through
    /// Initialize.
    /// </summary>
    protected static void Attach(FileStreamWrapper wrapper, FileStream stream)
    {
        // The wrapper keeps the given stream, and this code never disposes it.
        StreamByteReader.Initialize(wrapper, stream);
    }
}
