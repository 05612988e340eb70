/// <summary>
/// Hands the bwns buffer and the given length to the writer that bwnt returns; Finish does nothing.
/// </summary>
internal sealed class ByteBufferWriter : hdy
{
    protected override void WriteBytes(int buffer_length)
	{
		pqp writer = this.bwnt();

		byte[] data = this.bwns();

		int length = buffer_length;

		writer.__ncc6913ab80d52b221e14c25a(data, length);
	}

    protected override void Finish()
	{
	}
}
