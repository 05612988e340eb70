/*
 * Builds key bytes by hashing the values bfej and bfek through an IByteStream and chaining digests
 * until the requested length is filled, then wraps them as cipher parameters. The derive methods
 * take sizes in bits and divide by 8 before calling CreateKeyData. The default constructor
 * supplies a CipherFour stream.
 */
using System;
using System.Security.Cryptography;

internal sealed class KeyStreamCipher : gwq
{
	private readonly IByteStream hashStream;

	public KeyStreamCipher()
		: this(new CipherFour())
	{
	}

	public KeyStreamCipher(IByteStream creator)
	{
		hashStream = creator;
	}

	public override void ProcessBlocks(byte[] aPassword, byte[] aDocumentId, int keySize)
	{
		// keySize is not passed on; the base receives 1 in its place, as in ProcessPair.
		base.ProcessBlocks(aPassword, aDocumentId, 1);
	}

	public void ProcessPair(byte[] aPassword, byte[] aDocumentId)
	{
		base.ProcessBlocks(aPassword, aDocumentId, 1);
	}

	// This function creates padded key data required to create symmetric key.
	private byte[] CreateKeyData(int aBitsLength)
	{
		// Hash size in bytes;
		byte[] hashFinal = new byte[hashStream.Position()];
		byte[] key = new byte[aBitsLength];
		int ipos = 0;
		while (true)
		{
			// Encryptor.Key = H + final hash + blockKeys
			hashStream.WriteBytes(bfej, 0, bfej.Length);
			hashStream.WriteBytes(bfek, 0, bfek.Length);
			hashStream.ReadBytes(hashFinal, 0);

			// Extract one part
			int partSize = aBitsLength > hashFinal.Length ? hashFinal.Length : aBitsLength;
			// Each round copies at most one digest: asking for 32 bytes with a 20-byte digest
			// copies 20 bytes, then 12 from the next round.
			Array.Copy(hashFinal, 0, key, ipos, partSize);
			ipos += partSize;
			aBitsLength -= partSize;
			if (aBitsLength == 0) break;

			// iterate over till total length has been created
			hashStream.Flush();
			// The next round hashes the previous digest followed by bfej and bfek, which are
			// written at the top of the loop.
			hashStream.WriteBytes(hashFinal, 0, hashFinal.Length);
		}
		return key;
	}

	public override CipherParameters DeriveKey(string aEncryptionAlgorithm, int aKeySize)
	{
		aKeySize /= 8;
		byte[] key = CreateKeyData(aKeySize);

		return KeyConverter2.akhe(aEncryptionAlgorithm, key, 0, aKeySize);
	}

	public override CipherParameters DeriveKeyWithIv(string aEncryptionAlgorithm, int aKeySize, int aValidationKeySize)
	{
		aKeySize /= 8;
		aValidationKeySize /= 8;
		// One buffer holds the key bytes followed by the validation bytes; the first aKeySize
		// bytes form the cipher key, and the whole buffer goes along with both sizes.
		byte[] key = CreateKeyData(aKeySize + aValidationKeySize);
		return new CipherKeyParameters(KeyConverter2.akhe(aEncryptionAlgorithm, key, 0, aKeySize), key, aKeySize, aValidationKeySize);
	}

	public override CipherParameters CreateBuffer(int aVerifierSize)
	{
		aVerifierSize /= 8;
		return new ByteBuffer9(CreateKeyData(aVerifierSize), 0, aVerifierSize);
	}
}
