/*
 * Writes a gw file either to a stream or to a named file.
 */
using System.IO;

internal interface IStreamWriter2
{
	void Write(gw file, Stream stream);

	void Write(gw file, string fileName);
}
