/*
 * Create picks a concrete reader from the runtime type of the source, checking flat, deflate,
 * block and then stream sources in that order, and gives it the source and stream. Only the
 * deflate reader receives the options. Length is not set here, so GetLength returns 0 unless a
 * subclass assigns it.
 */
using System.IO;

internal abstract class SegmentReader
{
	protected FontBuilder Source;

	protected Stream Stream;

	protected long Length;

	public static SegmentReader Create(FontBuilder source, Stream stream, FontBuilder.SourceOptions options)
	{
		SegmentReader reader = null;
		if (source is FlatSource)
		{
			reader = new FlatReader();
		}
		else if (source is DeflateSource)
		{
			reader = new DeflateReader();
			(reader as DeflateReader).gxyp(options);
		}
		else if (source is BlockSource)
		{
			reader = new BlockStreamReader();
		}
		else
		{
			if (!(source is StreamSource))
			{
				// Any source matching none of the four branches is rejected here.
				throw new UnsupportedFormatException(StringTable2.ezih(936775958));
			}
			// The seekable test sits inside the stream branch, so a SeekableSource that is not
			// also a StreamSource throws above.
			if (source is SeekableSource)
			{
				reader = new SeekableReader();
			}
			else
			{
				reader = new StreamReader2();
			}
		}
		reader.Source = source;
		reader.Stream = stream;
		return reader;
	}

	public static ChunkReader CreateChunk(ArchiveHeader header, Stream stream)
	{
		return new ChunkReader(header, stream);
	}

	public virtual long GetLength()
	{
		return Length;
	}

	public abstract void Process();

	public FontBuilder GetSource()
	{
		return Source;
	}
}
