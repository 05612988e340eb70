/*
 * Abstract source that opens a stream, reports an int length and says whether it can be read.
 */
using System.IO;

internal abstract class BinaryStreamSource
{
	[OwnsResult(true)]
	public abstract Stream OpenStream();

	public abstract int GetLength();

	public abstract bool CanRead();
}
