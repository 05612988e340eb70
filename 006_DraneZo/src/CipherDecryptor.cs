using DraneZo;
using System;
using System.Security.Cryptography;

/// <summary>
/// Decrypts data with a key and IV derived from the password bytes, salt, and iteration count.
/// </summary>
internal sealed class CipherDecryptor
{
	private string algoUrl;

	private byte[] key;

	private byte[] iv;

	private int iterations;

	private byte[] data;

	public CipherDecryptor(byte[] key, string algoUrl, byte[] iv, int iterations, byte[] data)
	{
		this.key = key;
		this.algoUrl = algoUrl;
		this.iv = iv;
		this.iterations = iterations;
		this.data = data;
	}

	/// <summary>
	/// The identifier picks the hash, cipher, and key length; an IV of 8 bytes is always derived
	/// with CBC mode.
	/// </summary>
	private SymmetricAlgorithm CreateAlgorithm()
	{
		string algorithmName = null;
		int keySize = 8;
		int ivSize = 8;
		EncryptionKeyDeriver keyDeriver = new EncryptionKeyDeriver();
		keyDeriver.SetPasswordBytes(key);
		keyDeriver.SetOwnerBytes(iv);
		keyDeriver.SetIterations(iterations);
		if (algoUrl == StringDecoder2.GetString(1581120870))
		{
			keyDeriver.SetHashAlgorithm(DigestHashAlgorithm.Sha1);
			algorithmName = StringDecoder2.GetString(1581120718);
			// 24-byte key with the SHA-1 derivation.
			keySize = 24;
		}
		else if (algoUrl == StringDecoder2.GetString(1581120772))
		{
			keyDeriver.SetHashAlgorithm(DigestHashAlgorithm.Sha1);
			algorithmName = StringDecoder2.GetString(1580259296);
			// 5-byte key with the SHA-1 derivation.
			keySize = 5;
		}
		else if (algoUrl == StringDecoder2.GetString(1581120810)
			|| algoUrl == StringDecoder2.GetString(1581120968)
			|| algoUrl == StringDecoder2.GetString(1581121006)
			|| algoUrl == StringDecoder2.GetString(1581120908)
			|| algoUrl == StringDecoder2.GetString(1581120914)
			|| algoUrl == StringDecoder2.GetString(1581120951)
			|| algoUrl == StringDecoder2.GetString(1581120600)
			|| algoUrl == StringDecoder2.GetString(1581120637)
			|| algoUrl == StringDecoder2.GetString(1581120518)
			|| algoUrl == StringDecoder2.GetString(1581120554))
		{
			// These identifiers are recognized but rejected with a formatted message, apart from
			// wholly unknown ones.
			throw new Exception(string.Format(StringDecoder2.GetString(1581120734), algoUrl));
		}
		else
		{
			throw new NotSupportedException(StringDecoder2.GetString(1581120757) + algoUrl);
		}
		// The cipher is created by name, so algorithmName must be one that
		// SymmetricAlgorithm.Create recognizes.
		SymmetricAlgorithm symmetricAlgorithm = SymmetricAlgorithm.Create(algorithmName);
		symmetricAlgorithm.Key = keyDeriver.DeriveFirstKey(keySize);
		if (ivSize > 0)
		{
			symmetricAlgorithm.IV = keyDeriver.DeriveSecondKey(ivSize);
			symmetricAlgorithm.Mode = CipherMode.CBC;
		}
		return symmetricAlgorithm;
	}

	public byte[] Decrypt()
	{
		// TransformFinalBlock applies the cipher's default padding, so bad input fails here.
		return CreateAlgorithm().CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
	}
}
