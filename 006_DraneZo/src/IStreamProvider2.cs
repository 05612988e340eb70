/*
 * Writes an IResource form to either a stream or a file path.
 */
using System.IO;

internal interface IStreamProvider2
{
	void Write(IResource form, Stream stream);

	void Write(IResource form, string path);
}
