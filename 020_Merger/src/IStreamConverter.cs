using System.IO;

/// <summary>
/// Represents converter of streams
/// </summary>
internal interface IStreamConverter
{
	/// <summary>
	/// Converts input stream by the given parameters
	/// </summary>
	/// <param name="inputStream">Input stream</param>
	/// <param name="parameters">Extract parameters</param>
	/// <returns>Result stream</returns>
	Stream ConvertStream(Stream inputStream, ExtractParameters parameters);
}
