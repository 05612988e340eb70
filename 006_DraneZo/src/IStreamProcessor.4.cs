/*
 * Processes an input stream into an output or a new stream, with mode and arguments.
 */
using System.IO;

internal interface IStreamProcessor
{
	IStreamReader GetReader();

	void Process(Stream input, Stream output, int mode, object[] arguments);

	Stream Transform(Stream input, int mode, object[] arguments);

	bool IsSupported();
}
