/*
 * Presents a SegmentStream as a record and a stream source. The public constructor builds the
 * segment stream from a source, an offset and a key, and sets CurrentLevel to 2. Open reads single
 * bytes through GetLength until the stream reports its end, discarding them. Initialize closes the
 * stream. Equality and hashing defer to the wrapped stream. Clone wraps a copy of the stream
 * through the private constructor.
 */
using System;
using System.IO;

internal sealed class StreamAdapter : RecordBase2, IStreamSource
{
	private SegmentStream stream;

	public StreamAdapter(SignableDocumentStream source, int offset, string key) : base(StringDecoder2.GetString(1581229218), true)
	{
		this.stream = new SegmentStream(source, offset, key);
		this.CurrentLevel = 2;
	}

	/// <summary>
	/// Used only by Clone. It does not set CurrentLevel, so a clone keeps whatever value the base
	/// constructor gives.
	/// </summary>
	private StreamAdapter(SegmentStream stream) : base(StringDecoder2.GetString(1581229218), true)
	{
		this.stream = stream;
	}

	public Stream GetStream()
	{
		return stream;
	}

	public void Open()
	{
		// Progress depends on each ReadByte call advancing the stream. The bytes read are thrown
		// away.
		while (!stream.IsAtEnd())
		{
			GetLength();
		}
	}

	public override bool IsReady()
	{
		return stream.IsAvailable();
	}

	public override void Initialize()
	{
		this.stream.Close();
	}

	public override int GetLength()
	{
		return this.stream.ReadByte();
	}

	public override void Flush()
	{
		this.stream.Flush();
	}

	public override int GetHashCode()
	{
		return this.stream.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (!(obj is StreamAdapter))
			return false;
		StreamAdapter other = (StreamAdapter)obj;
		return this.stream.Equals((object)other.stream);
	}

	public override object Clone()
	{
		return new StreamAdapter((SegmentStream)this.stream.CreateCopy());
	}

	public override ProtocolMessage CloneMessage()
	{
		throw new Exception(StringDecoder2.GetString(1581229892));
	}
}
