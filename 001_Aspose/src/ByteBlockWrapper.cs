/// <summary>
/// Holds an inner CipherParameters and a byte buffer; CopyIntoBuffer passes the buffer and a slice
/// of bits to ArrayCopier.acrw.
/// </summary>
internal sealed class ByteBlockWrapper : CipherParameters
{
	private readonly CipherParameters inner;

	private readonly byte[] buffer;

	public void CopyIntoBuffer(byte[] bits, int startIndex, int length)
	{
		ArrayCopier.acrw<byte>(buffer, bits, startIndex, length);
	}

	public CipherParameters GetInnerStream()
	{
		return inner;
	}

	public int GetBufferLength()
	{
		return buffer.Length;
	}
}
