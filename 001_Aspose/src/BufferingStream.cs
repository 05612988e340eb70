/// <summary>
/// Holds every written byte in the pending stream instead of passing it to the inner channel.
/// Buffer and TryWrite first move the pending bytes into the inner channel through WritePending, so
/// the inner call sees them. Configure and Flush forward to the inner channel and then call Flush
/// on pending. Label and Position read the inner channel, which does not yet hold pending bytes.
/// </summary>
internal sealed class BufferingStream : IBinaryChannel
{
	private readonly IBinaryChannel inner;

	private readonly IByteStream pending;

	internal BufferingStream(IBinaryChannel inner, IByteStream pending)
	{
		this.inner = inner;
		this.pending = pending;
	}

	public string Label
	{
		get
		{
			return inner.Label;
		}
	}

	public void Configure(bool forEncryption, CipherParameters parameters)
	{
		inner.Configure(forEncryption, parameters);
		pending.Flush();
	}

	public void WriteByte(byte value)
	{
		pending.WriteByte(value);
	}

	public void WriteBytes(byte[] buffer, int offset, int count)
	{
		pending.WriteBytes(buffer, offset, count);
	}

	public int Position()
	{
		return inner.Position();
	}

	public byte[] Buffer()
	{
		WritePending();
		return inner.Buffer();
	}

	public bool TryWrite(byte[] buffer)
	{
		WritePending();
		return inner.TryWrite(buffer);
	}

	public void Flush()
	{
		inner.Flush();
		pending.Flush();
	}

	private void WritePending()
	{
		// The pending bytes are read out through BinaryHelper.kyx and appended to the inner
		// channel as one block.
		byte[] data = BinaryHelper.kyx(pending);
		inner.WriteBytes(data, 0, data.Length);
	}
}
