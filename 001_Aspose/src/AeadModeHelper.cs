/// <summary>
/// Maps an AeadMode to its nonce length (16, 15 or 12 bytes) and its block length, and splits the
/// start of a buffer into a key sized by CipherKeySizes and a nonce sized by GetNonceSize; any
/// other mode throws ArgumentException.
/// </summary>
internal static class AeadModeHelper
{
	public static int GetNonceSize(AeadMode mode)
	{
		switch (mode)
		{
		default:
			throw new System.ArgumentException(StringTable.xjd(-301778759) + mode.ToString(), StringTable.xjd(-301778790));
		case AeadMode.Eax:
			return 16;
		case AeadMode.Ocb:
			return 15;
		case AeadMode.Gcm:
			return 12;
		}
	}

	public static int GetBlockSize(AeadMode mode)
	{
		// One unsigned compare accepts mode values 1 to 3: mode 0 becomes (uint)-1, far above 2,
		// so it throws.
		if ((uint)(mode - 1) <= 2u)
		{
			return 16;
		}
		throw new System.ArgumentException(StringTable.xjd(-301778759) + mode.ToString(), StringTable.xjd(-301778793));
	}

	public static byte[][] SplitEncrypted(byte[] data, CipherAlgorithm2 algorithm, AeadMode mode)
	{
		int keyLength = CipherKeySizes.GetKeyByteLength(algorithm);
		int nonceLength = GetNonceSize(mode);
		byte[] key = new byte[keyLength];
		byte[] nonce = new byte[nonceLength];
		System.Array.Copy(data, 0, key, 0, keyLength);
		System.Array.Copy(data, keyLength, nonce, 0, nonceLength - 8);
		return new byte[2][] { key, nonce };
	}
}
