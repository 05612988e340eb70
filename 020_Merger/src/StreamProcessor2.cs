using System.IO;

/// <summary>
/// Transforms a stream with the given options.
/// </summary>
internal sealed class StreamProcessor2 : DocumentExporter, IStreamTransformer
{
	public StreamProcessor2()
	{
	}

	/// <summary>
	/// Transforms the input stream.
	/// </summary>
	/// <param name="stream">Input stream.</param>
	/// <param name="options">Options</param>
	/// <returns>Resulting stream</returns>
	public Stream Transform(Stream stream, TransformOptions options)
	{
		// A new transformer is created for every call, so no state is carried from one Transform
		// call to the next.
		StreamTransformer3 transformer = new StreamTransformer3();
		return transformer.Process(stream, options);
	}
}
