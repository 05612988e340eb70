/*
 * Exposes a stream and seeks by an offset, absolute or relative per flag.
 */
using System.IO;

internal interface IStreamChannel
{
	Stream GetStream();

	void Seek(int offset, bool relative);
}
