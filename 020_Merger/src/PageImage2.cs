/*
 * Pairs a page number with its image stream, rewinding any stream given.
 */
using System.IO;

internal sealed class PageImage2 : StreamEntry
{
	public PageImage2(int pageNumber) : base(pageNumber)
	{
	}

	public PageImage2(int pageNumber, Stream stream) : base(pageNumber, stream)
	{
		if (stream != null)
		{
			stream.Position = 0L;
		}
	}
}
