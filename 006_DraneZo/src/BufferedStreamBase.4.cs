/*
 * Abstract stream whose subclasses can resize the internal buffer on request.
 */
using System.IO;

internal abstract class BufferedStreamBase : Stream
{
	public abstract void ResizeBuffer(int size);
}
