/// <summary>
/// Holds one byte array that callers set and read back; its length reads as 0 while no array is
/// set.
/// </summary>
internal sealed class ByteBuffer3
{
	private byte[] buffer;

	public ByteBuffer3()
	{
	}

	internal byte[] GetBuffer()
	{
		return this.buffer;
	}

	internal void SetBuffer(byte[] c)
	{
		this.buffer = c;
	}

	internal int GetLength()
	{
		if (GetBuffer() != null)
		{
			return GetBuffer().Length;
		}
		return 0;
	}
}
