/*
 * Builds a digest verifier from a certificate's public key, choosing DSA or RSA by algorithm name.
 * It wraps a .NET signature deformatter set to the requested hash algorithm, together with the
 * algorithm type and key size. Any other algorithm throws NotSupportedException naming it.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security;

internal static class SignatureVerifierFactory
{
	internal static DigestVerifier CreateVerifier(X509Certificate2 certificate, string algorithm, string hashAlgorithm)
	{
		if (PdfTextEncoder.IsDsa(algorithm))
		{
			return CreateDsaVerifier(certificate, hashAlgorithm);
		}
		if (PdfTextEncoder.IsRsa(algorithm))
		{
			return CreateRsaVerifier(certificate, hashAlgorithm);
		}
		throw new NotSupportedException(string.Format(StringTable5.Lookup(-844315030), algorithm));
	}

	private static DigestVerifier CreateDsaVerifier(X509Certificate certificate, string hashAlgorithm)
	{
		// The DSA key is rebuilt from the certificate's raw key parameters and key bytes under an
		// OID from the string table.
		PublicKey publicKey = new PublicKey(new Oid(StringTable5.Lookup(-844351035)), new AsnEncodedData(certificate.GetKeyAlgorithmParameters()), new AsnEncodedData(certificate.GetPublicKey()));
		AsymmetricAlgorithm key = publicKey.Key;
		DSASignatureDeformatter dsaDeformatter = new DSASignatureDeformatter(key);
		dsaDeformatter.SetHashAlgorithm(hashAlgorithm);
		return new DeformatterDigestVerifier(dsaDeformatter, SignatureAlgorithmType.Dsa, key.KeySize);
	}

	private static DigestVerifier CreateRsaVerifier(X509Certificate certificate, string hashAlgorithm)
	{
		// The RSA key bytes are parsed into modulus and exponent and imported into a new provider,
		// which then holds only the public key.
		PublicKeyEncoder encoder = new PublicKeyEncoder(certificate.GetPublicKey());
		RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
		RSAParameters parameters = default(RSAParameters);
		parameters.Modulus = encoder.GetModulus();
		parameters.Exponent = encoder.GetExponent();
		rsaProvider.ImportParameters(parameters);
		RSAPKCS1SignatureDeformatter rsaDeformatter = new RSAPKCS1SignatureDeformatter(rsaProvider);
		rsaDeformatter.SetHashAlgorithm(hashAlgorithm);
		return new DeformatterDigestVerifier(rsaDeformatter, SignatureAlgorithmType.Rsa, rsaProvider.KeySize);
	}
}
