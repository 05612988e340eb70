/*
 * Adapts an AsymmetricSignatureDeformatter to ISignatureVerifier. It reports the algorithm type
 * and key size fixed at construction and passes verification straight through, while Dispose
 * releases nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal sealed class SignatureVerifierAdapter : ISignatureVerifier, IDisposable
{
	private readonly AsymmetricSignatureDeformatter deformatter;

	private readonly DraneZo.Security.SignatureAlgorithmType algorithm;

	private readonly int keySize;

	[SpecialName]
	public DraneZo.Security.SignatureAlgorithmType GetAlgorithm()
	{
		return algorithm;
	}

	[SpecialName]
	public int GetKeySize()
	{
		return keySize;
	}

	public bool VerifySignature(byte[] dataToVerify, byte[] signature)
	{
		// The result and any exception come from the deformatter, which throws if no key has been
		// set on it.
		return deformatter.VerifySignature(dataToVerify, signature);
	}

	public void Dispose()
	{
	}

	internal SignatureVerifierAdapter(AsymmetricSignatureDeformatter deformatter, DraneZo.Security.SignatureAlgorithmType algorithm, int keySize)
	{
		this.deformatter = deformatter;
		this.algorithm = algorithm;
		this.keySize = keySize;
	}
}
