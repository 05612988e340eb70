/// <summary>
/// Hands the buffer and count to the stream on flush; adds no trailer.
/// </summary>
internal sealed class BufferWriter : BufferedBitWriter
{
	protected override void FlushBuffer(int count)
	{
		qsg stream = GetStream();
		byte[] buffer = GetBuffer();
		stream.agrz(buffer, count);
	}

	protected override void WriteTrailer()
	{
	}
}
