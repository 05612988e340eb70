/*
 * Maps each CipherAlgorithm2 value to a key size in bits and derives the matching byte length from
 * it. Null and any value not listed raise ArgumentException instead of returning a size.
 */
using System;

internal static class CipherKeySizes
{
	public static int GetKeySize(CipherAlgorithm2 algorithm)
	{
		return algorithm switch
		{
			CipherAlgorithm2.Null => throw new ArgumentException(StringTable.xjd(-301788491), StringTable.xjd(-301788530)),
			CipherAlgorithm2.Des => 64,
			CipherAlgorithm2.Idea => 128,
			CipherAlgorithm2.TripleDes => 192,
			CipherAlgorithm2.Cast5 => 128,
			CipherAlgorithm2.Blowfish => 128,
			CipherAlgorithm2.Safer => 128,
			CipherAlgorithm2.Twofish => 256,
			CipherAlgorithm2.Aes128 => 128,
			CipherAlgorithm2.Camellia128 => 128,
			CipherAlgorithm2.Aes192 => 192,
			CipherAlgorithm2.Camellia192 => 192,
			CipherAlgorithm2.Aes256 => 256,
			CipherAlgorithm2.Camellia256 => 256,
			_ => throw new ArgumentException(StringTable.xjd(-301793221) + algorithm.ToString(), StringTable.xjd(-301788421)),
		};
	}

	public static int GetKeyByteLength(CipherAlgorithm2 algorithm)
	{
		// Rounds the bit count up to whole bytes: 192 bits gives (192 + 7) / 8 = 24, and 64 gives
		// 8. Any exception from GetKeySize passes straight through.
		return (GetKeySize(algorithm) + 7) / 8;
	}
}
