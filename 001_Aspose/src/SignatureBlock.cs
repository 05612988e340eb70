/*
 * Holds a signature as separate r and s byte arrays and checks messages against it through the
 * algorithm's engine. FromBytes validates the algorithm, the input and the encoded size, then
 * splits the bytes. ToBytes concatenates r and s back together.
 */
using System;
using Org.BouncyCastle.Crypto;

internal sealed partial class SignatureBlock : AsymmetricKeyBase
{
	internal readonly byte[] rValue;

	internal readonly byte[] sValue;

	private byte[] cachedHash;

	internal SignatureBlock(AlgorithmId2 algorithm, byte[] r, byte[] s)
		: base(false, algorithm)
	{
		rValue = r;
		sValue = s;
	}

	public static SignatureBlock FromBytes(AlgorithmId2 algorithm, byte[] encoded)
	{
		if (algorithm == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301849461));
		}
		if (encoded == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301849472));
		}
		if (encoded.Length != algorithm.GetKind().GetEncodedSize())
		{
			throw new ArgumentException(StringTable.Get(-301848807), StringTable.Get(-301849347));
		}
		// The split point is fixed at 32 whatever the encoded size. For example, a 64-byte
		// encoding gives r and s of 32 bytes each.
		byte[] rPart = ArrayCopier.CopyRange(encoded, 0, 32);
		byte[] sPart = ArrayCopier.CopyRange(encoded, 32, encoded.Length);
		return new SignatureBlock(algorithm, rPart, sPart);
	}

	public byte[] ToBytes()
	{
		return ArrayCopier.Concat(rValue, sValue);
	}

	internal bool Verify(byte[] message, int offset, int length, byte[] signature)
	{
		// Creates an engine with a null argument and passes it the signature, the message slice,
		// r, s and the value of GetHash.
		return GetAlgorithm().GetKind().CreateEngine(null).VerifySignature(signature, signature.Length, message, offset, length, rValue, sValue, GetHash());
	}

	private static byte[] HashValues(SignatureBlock block)
	{
		return CryptoParameterSet.HashConcat(block.rValue, block.sValue);
	}
}
