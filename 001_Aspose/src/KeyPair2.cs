/// <summary>
/// Holds two key byte arrays and a size as passed; the getters return the same array references, so
/// changes through them are shared.
/// </summary>
internal class KeyPair2 : CipherParameters
{
	private readonly byte[] firstKey;

	private readonly byte[] secondKey;

	private readonly int keySize;

	public KeyPair2(byte[] first, byte[] second, int size)
	{
		firstKey = first;
		secondKey = second;
		keySize = size;
	}

	public byte[] GetFirstKey()
	{
		return firstKey;
	}

	public byte[] GetSecondKey()
	{
		return secondKey;
	}

	public int GetKeySize()
	{
		return keySize;
	}
}
