/*
 * Text codec that can also open a stream for a path and write a given stream.
 */
using System.IO;

internal interface IStreamProvider : ITextCodec
{
	Stream OpenStream(string path);

	void WriteStream(Stream stream);
}
