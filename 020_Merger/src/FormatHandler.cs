using System.IO;

/// <summary>
/// Represents handler of a format
/// </summary>
internal interface FormatHandler
{
	/// <summary>
	/// Writes the stream with the given source
	/// </summary>
	/// <param name="stream">Input stream</param>
	/// <param name="source">Cloned source</param>
	/// <returns>Result stream</returns>
	Stream WriteStream(Stream stream, ClonedSource source);
}
