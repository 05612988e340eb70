/*
 * Holds one Stream, read with GetStream and replaced with SetStream.
 */
using System.IO;

internal interface IStreamHolder
{
	Stream GetStream();

	void SetStream(Stream stream);
}
