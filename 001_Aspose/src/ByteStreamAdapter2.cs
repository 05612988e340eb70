/// <summary>
/// Exposes a StreamCodec through the two channel interfaces and holds no state of its own. Every
/// member forwards to the codec, so callers of this adapter must keep any call order the codec
/// needs.
/// </summary>
internal sealed class ByteStreamAdapter2 : IExtendedChannel, IBufferedChannel
{
	private readonly StreamCodec codec;

	internal ByteStreamAdapter2(StreamCodec codec)
	{
		this.codec = codec;
	}

	public void Write(byte[] buffer, int offset, int count)
	{
		codec.Attach(new ByteBuffer9(buffer, offset, count));
	}

	public void Read(byte[] buffer, int offset, int count)
	{
		codec.ProcessBytes(buffer, offset, count);
	}

	public byte[] Buffer()
	{
		return CipherFactory3.ReadTransformOutput((AlgorithmSpec)codec);
	}

	public void Fill(byte[] buffer, int offset)
	{
		codec.DoFinal(buffer, offset);
	}

	public int Capacity
	{
		get
		{
			return codec.ncx().lrn();
		}
	}

	public int Position
	{
		get
		{
			return codec.Length();
		}
	}

	public void Flush()
	{
		codec.Flush();
	}
}
