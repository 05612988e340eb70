using System.IO;
using GalnoRas.Merger.Domain.Options;

/// <summary>
/// Represents handler for converting entries
/// </summary>
internal interface ConverterHandler
{
	/// <summary>
	/// Builds an entry from stream
	/// </summary>
	/// <param name="stream">Input stream</param>
	/// <param name="options">Rotate options</param>
	/// <returns>Result</returns>
	StreamResult BuildEntry(Stream stream, IRotateOptions options);
}
