/*
 * Base for readers that pull binary data from a stream with a fixed encoding and byte order. The
 * BinaryStreamReader is built once in the constructor from those two settings.
 * ActiveStream(Stream) points reads at a substitute stream until ResetActiveStream falls back to
 * the base stream.
 */
using System.IO;
using System.Text;
using GalnoRas.Metadata.Common;

internal abstract class ByteStreamReaderBase : IBinaryStream
{
	protected ByteStreamReaderBase(Stream a, Encoding b, ByteOrder l)
	{
		this.baseStream = a;
		// The byte order must be stored before IsBigEndian runs on the next line, or the reader
		// would be built from an unset byte order.
		this.SetEncoding(b);
		this.SetByteOrder(l);
		this.SetReader(new BinaryStreamReader(b, this.IsBigEndian()));
	}

	public bool IsBigEndian()
	{
		return this.GetByteOrder() == ByteOrder.BigEndian;
	}

	public ByteOrder GetByteOrder()
	{
		return this.byteOrder;
	}

	private void SetByteOrder(ByteOrder a)
	{
		this.byteOrder = a;
	}

	public Encoding GetEncoding()
	{
		return this.encoding;
	}

	private void SetEncoding(Encoding a)
	{
		this.encoding = a;
	}

	public Stream ActiveStream()
	{
		Stream stream = this.activeStream ?? this.baseStream;
		return stream;
	}

	public virtual void ActiveStream(Stream a)
	{
		this.activeStream = a;
	}

	public virtual void ResetActiveStream()
	{
		this.activeStream = null;
	}

	internal BinaryStreamReader GetReader()
	{
		return this.reader;
	}

	private void SetReader(BinaryStreamReader a)
	{
		this.reader = a;
	}

	private readonly Stream baseStream;

	private Stream activeStream;

	private ByteOrder byteOrder;

	private Encoding encoding;

	private BinaryStreamReader reader;
}
