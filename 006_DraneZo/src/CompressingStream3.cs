/*
 * Deflate stream that passes FlushBaseStream on when its base stream also implements IMarker.
 */
using System.IO.Compression;

internal sealed class CompressingStream3 : DeflateStream, IMarker
{
	public void FlushBaseStream()
	{
		if (BaseStream is IMarker)
		{
			((IMarker)BaseStream).FlushBaseStream();
		}
	}
}
