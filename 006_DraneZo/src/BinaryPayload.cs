/*
 * Wraps a byte array supplied by the caller as binary content. Its size is zero when the array is
 * null, and each OpenStream call returns a new MemoryStream over the same array.
 */
using System.IO;

internal sealed class BinaryPayload : IBinaryPayload, IPayloadSource
{
	private readonly byte[] bytes;

	public BinaryPayload(byte[] cer)
	{
		bytes = cer;
	}

	public byte[] GetBytes()
	{
		return bytes;
	}

	public ContentKind GetPayload()
	{
		return ContentKind.Binary;
	}

	public Stream OpenStream()
	{
		return new MemoryStream(GetBytes());
	}

	public int GetPayloadSize()
	{
		if (!HasBytes())
		{
			return 0;
		}
		return GetBytes().Length;
	}

	public bool HasBytes()
	{
		return GetBytes() != null;
	}
}
