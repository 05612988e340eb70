/// <summary>
/// Wraps a byte array as a reader whose every call exposes or copies the whole array without
/// consuming any of it.
/// </summary>
internal sealed class ByteBlock : IByteReader
{
	private readonly byte[] data;

	public ByteBlock(byte[] data)
	{
		this.data = data;
	}

	public byte[] Read()
	{
		return data;
	}

	public int ReadInto(byte[] buffer, int offset)
	{
		System.Array.Copy(data, 0, buffer, offset, data.Length);
		return data.Length;
	}

	public int Available()
	{
		return data.Length;
	}
}
