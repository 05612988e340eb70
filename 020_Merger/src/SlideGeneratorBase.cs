using System.IO;

/// <summary>
/// Represents reader of document metadata
/// </summary>
internal interface SlideGeneratorBase
{
	/// <summary>
	/// Reads document from stream
	/// </summary>
	/// <param name="stream">Input stream</param>
	/// <param name="descriptor">File descriptor</param>
	/// <returns>File metadata</returns>
	FileMetadata ReadDocument(Stream stream, FileDescriptor descriptor);
}
