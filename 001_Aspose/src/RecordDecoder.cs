/// <summary>
/// Checks each incoming record against a tag computed over a random 32-byte nonce fixed per
/// instance, the caller's context and the record body.
/// </summary>
internal sealed class RecordDecoder
{
	private readonly em provider;

	private readonly byte[] nonce;

	public RecordDecoder(em source)
	{
		provider = source;
		nonce = RandomSource3.bdvo(source.lmr(), 32);
	}

	/// <summary>
	/// Returns null for a negative length, a body under 39 bytes, unreadable data, a header that
	/// ArchiveHeader cannot read, a tag mismatch or an IOException. The sequence number is read at
	/// offset + 5, and the record itself from offset + 13.
	/// </summary>
	public ChunkData TryDecodeRecord(byte[] context, byte[] data, int offset, int count, IBufferWriter sink)
	{
		try
		{
			int length = BitBuffer.zvw(data, offset, count);
			if (length < 0)
			{
				return null;
			}
			int bodyLength = length - 12;
			if (bodyLength < 39)
			{
				return null;
			}
			int start = offset + 13;
			System.IO.MemoryStream source = RecordWriter4.blem(data, start, length);
			if (source == null)
			{
				return null;
			}
			System.IO.MemoryStream body = new System.IO.MemoryStream(bodyLength);
			ArchiveHeader header = ArchiveHeader.ReadFrom(source, body);
			if (header == null)
			{
				return null;
			}
			long sequence = BinaryHelper3.bhmb(data, offset + 5);
			byte[] expectedTag = header.GetTag();
			IBufferedChannel channel = provider.lmu(3);
			channel.Write(nonce, 0, nonce.Length);
			channel.Write(context, 0, context.Length);
			body.WriteTo(new StreamSink(channel));
			byte[] tag = channel.Buffer();
			if (ArrayCopier.acrq(tag, expectedTag))
			{
				byte[] payload = BinaryHelper3.bhlu(data, start, start + length);
				return new ChunkData(sequence, payload, header);
			}
			// On a mismatch, the sequence number and the computed tag go to the sink before null
			// is returned.
			RecordWriter4.blem(sink, sequence, tag);
		}
		catch (System.IO.IOException)
		{
		}
		return null;
	}
}
