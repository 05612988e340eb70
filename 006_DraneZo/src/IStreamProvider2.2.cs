/*
 * Contract that exposes a reader, a stream, an integer position and an open flag.
 */
using System.IO;

internal interface IStreamProvider2
{
	DataReader GetReader();

	Stream GetStream();

	int GetPosition();

	bool IsOpen();
}
