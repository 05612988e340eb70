/// <summary>
/// Holds the two arrays passed to the constructor by reference, returning the first from
/// GetLeftBytes and the second from GetRightBytes.
/// </summary>
internal sealed class ByteArrayPair2
{
	private readonly byte[] leftBytes;

	private readonly byte[] rightBytes;

	internal ByteArrayPair2(byte[] messageDigest, byte[] encryptedDigest)
	{
		leftBytes = messageDigest;
		rightBytes = encryptedDigest;
	}

	internal byte[] GetRightBytes()
	{
		return rightBytes;
	}

	internal byte[] GetLeftBytes()
	{
		return leftBytes;
	}
}
