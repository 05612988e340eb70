/// <summary>
/// Holds a private and a public KeyPoint built from byte arrays, and derives a value by combining
/// an input point with both of them.
/// </summary>
internal sealed class KeyExchange
{
	internal KeyPoint PrivateKey;
	internal KeyPoint PublicKey;
	
	public KeyExchange(byte[] privateKeyData, byte[] publicKeyData)
	{
		PrivateKey = new KeyPoint(privateKeyData);
		PublicKey = new KeyPoint(publicKeyData);
	}
	
	public byte[] ComputeSecret(byte[] data)
	{
		KeyPoint integerToken = new KeyPoint(data);
		KeyPoint product = integerToken.MultiplyOperation(PublicKey, PrivateKey);
		byte[] result = product.ConvertToByteArray();
		// The temporary points are cleared after their bytes are taken, so only the returned array
		// keeps the value.
		integerToken.Clear();
		product.Clear();
		return result;
	}

	public KeyPoint GetPrivateKey()
	{
		return PrivateKey;
	}
	
	public KeyPoint GetPublicKey()
	{
		return PublicKey;
	}
}
