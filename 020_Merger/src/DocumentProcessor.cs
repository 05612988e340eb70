using System.IO;

/// <summary>
/// Represents loader of documents
/// </summary>
internal interface DocumentProcessor
{
    /// <summary>
    /// Loads document from given stream
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="descriptor">File descriptor</param>
    /// <returns>Entry collection</returns>
    EntryCollection LoadDocument(Stream stream, FileDescriptor descriptor);
}
