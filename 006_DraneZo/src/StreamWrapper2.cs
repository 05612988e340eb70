/*
 * Wraps a caller's stream and copies its contents into another stream on save. For a seekable
 * source, the position at construction is remembered and restored before each copy, so repeated
 * saves copy from the same point.
 */
using System.IO;
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class StreamWrapper2 : StreamBase
{
	private Stream source;
	private readonly long startPosition;
	public StreamWrapper2(Stream stream)
	{
		ArgumentGuard.NotNull(stream, StringTable.Get(391533466));
		source = stream;
		if (stream.CanSeek)
		{
			startPosition = stream.Position;
		}
	}
	protected override void SaveCore(Stream stream)
	{
		if (source.CanSeek)
		{
			source.Position = startPosition;
		}
		StreamCopier.Copy(source, stream);
	}
	protected override void DisposeCore(bool disposeStreamData)
	{
		// The wrapped stream is disposed only when disposeStreamData is set.
		if (disposeStreamData)
		{
			source.Dispose();
		}
		base.DisposeCore(disposeStreamData);
	}
}
