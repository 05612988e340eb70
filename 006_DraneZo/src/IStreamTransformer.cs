/*
 * Processes input into output or wraps input, both with layer counts and parameters; also reports
 * seekability.
 */
using System.IO;

internal interface IStreamTransformer
{
	StreamFilter2 GetProcessor();

	void Process(Stream istream, Stream ostream, int numberOfLayers, object[] parameters);

	Stream Wrap(Stream istream, int numberOfLayers, object[] parameters);

	bool IsSeekable();
}
