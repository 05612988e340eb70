/*
 * Builds ITokenProtector signers from a certificate's private key. TryCreateSigner gets the key
 * from a CertificateHolder or an X509Certificate2, and CreateSigner then picks an RSA, ECDSA or
 * DSA builder by the key's runtime type. Each builder settles the digest, filling in a default
 * when the enum's default value is passed. It then pairs a formatter or ECDsa key with a
 * HashComputer from DigestAlgorithms. GetHashOid and GetHashAlgorithmName map a digest to
 * identifier strings.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo;

internal static class SignerFactory
{
	/// <summary>
	/// Returns false, with signer left null, when the holder has no private key; an unsupported key
	/// type still throws from CreateSigner instead of returning false.
	/// </summary>
	internal static bool TryCreateSigner(CertificateHolder certificateHolder, DigestHashAlgorithm digestAlgorithm, out ITokenProtector signer)
	{
		signer = null;
		AsymmetricAlgorithm asymmetricAlgorithm = SignerFactory.GetPrivateKey(certificateHolder);
		if (asymmetricAlgorithm == null)
		{
			return false;
		}
		signer = SignerFactory.CreateSigner(asymmetricAlgorithm, digestAlgorithm);
		return true;
	}

	/// <summary>
	/// Unlike the holder overload, this one finds the key by matching the certificate's
	/// key-algorithm string.
	/// </summary>
	internal static bool TryCreateSigner(X509Certificate2 certificate, DigestHashAlgorithm digestAlgorithm, out ITokenProtector signer)
	{
		signer = null;
		AsymmetricAlgorithm asymmetricAlgorithm = SignerFactory.GetPrivateKey(certificate);
		if (asymmetricAlgorithm == null)
		{
			return false;
		}
		signer = SignerFactory.CreateSigner(asymmetricAlgorithm, digestAlgorithm);
		return true;
	}

	private static ITokenProtector CreateSigner(AsymmetricAlgorithm key, DigestHashAlgorithm digestAlgorithm)
	{
		ITokenProtector result;
		// The type tests run RSA, then ECDsa, then DSA; any other AsymmetricAlgorithm reaches a
		// NotSupportedException naming the key's SignatureAlgorithm.
		if (key is RSA)
		{
			result = SignerFactory.CreateRsaSigner(key, digestAlgorithm);
		}
		else if (key is ECDsa)
		{
			result = SignerFactory.CreateEcdsaSigner(key, digestAlgorithm);
		}
		else
		{
			if (!(key is DSA))
			{
				throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581072880), key.SignatureAlgorithm));
			}
			result = SignerFactory.CreateDsaSigner(key, digestAlgorithm);
		}
		return result;
	}

	private static AsymmetricAlgorithm GetPrivateKey(CertificateHolder certificateHolder)
	{
		return certificateHolder.PrivateKey;
	}

	private static AsymmetricAlgorithm GetPrivateKey(X509Certificate2 certificate)
	{
		AsymmetricAlgorithm result = null;
		// The key-algorithm string is compared with two decoded identifiers. The first match goes
		// to TryGetRsaKey, the second to TryGetEcdsaKey, and anything else goes to TryGetDsaKey; a
		// failed lookup returns null.
		string keyAlgorithm = certificate.GetKeyAlgorithm();
		if (!(keyAlgorithm == StringDecoder2.GetString(1581120186)))
		{
			if (!(keyAlgorithm == StringDecoder2.GetString(1581106535)))
			{
				if (!CertificateHolder.TryGetDsaKey(certificate, out result))
				{
					return null;
				}
			}
			else if (!CertificateHolder.TryGetEcdsaKey(certificate, out result))
			{
				return null;
			}
		}
		else if (!CertificateHolder.TryGetRsaKey(certificate, out result))
		{
			return null;
		}
		return result;
	}

	private static ITokenProtector CreateRsaSigner(AsymmetricAlgorithm key, DigestHashAlgorithm digestAlgorithm)
	{
		AsymmetricSignatureFormatter asymmetricSignatureFormatter = null;
		ITokenProtector result = null;
		// The default enum value means no digest was chosen, so RSA falls back to Sha256.
		if (digestAlgorithm == default(DigestHashAlgorithm))
		{
			digestAlgorithm = DigestHashAlgorithm.Sha256;
		}
		// signMethodRSA goes to SignatureSigner, while the DigestAlgorithms name fetches the
		// HashComputer whose Label also sets up the PKCS#1 formatter.
		string signMethodRSA = SignerFactory.GetHashAlgorithmName(digestAlgorithm);
		string name = DigestAlgorithms.GetAlgorithmName(digestAlgorithm);
		if (key != null)
		{
			asymmetricSignatureFormatter = new RSAPKCS1SignatureFormatter(key);
		}
		if (asymmetricSignatureFormatter != null)
		{
			HashComputer hashComputer = DigestAlgorithms.GetHashAlgorithm(name);
			// The formatter gets the label of the same HashComputer that SignatureSigner receives,
			// so both refer to one hash.
			asymmetricSignatureFormatter.SetHashAlgorithm(hashComputer.Label);
			result = new SignatureSigner(asymmetricSignatureFormatter, hashComputer, signMethodRSA);
		}
		return result;
	}

	private static ITokenProtector CreateDsaSigner(AsymmetricAlgorithm key, DigestHashAlgorithm digestAlgorithm)
	{
		HashComputer hashComputer = null;
		// DSA accepts only the default value or Sha1; Sha256, for example, throws
		// NotSupportedException before any formatter is built.
		bool flag = digestAlgorithm != default(DigestHashAlgorithm) && digestAlgorithm != DigestHashAlgorithm.Sha1;
		if (flag)
		{
			throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581072809), StringDecoder2.GetString(1581072505)));
		}
		string signMethodDSA = StringDecoder2.GetString(1581108940);
		DSASignatureFormatter dsasignatureFormatter = new DSASignatureFormatter(key);
		// The hash and sign-method identifier are fixed strings and do not depend on
		// digestAlgorithm.
		hashComputer = DigestAlgorithms.GetHashAlgorithm(StringDecoder2.GetString(1581107125));
		dsasignatureFormatter.SetHashAlgorithm(hashComputer.Label);
		return new SignatureSigner(dsasignatureFormatter, hashComputer, signMethodDSA);
	}

	private static ITokenProtector CreateEcdsaSigner(AsymmetricAlgorithm key, DigestHashAlgorithm digestAlgorithm)
	{
		ECDsa ecdsa = (ECDsa)key;
		// With no digest chosen, ECDSA derives one from the key size; its name is then mapped
		// through GetHashOid to the identifier EcdsaSigner receives.
		if (digestAlgorithm == default(DigestHashAlgorithm))
		{
			digestAlgorithm = SignerFactory.GetDefaultEcdsaHashAlgorithm(ecdsa.KeySize);
		}
		string text = DigestAlgorithms.GetAlgorithmName(digestAlgorithm);
		string algName = SignerFactory.GetHashOid(text);
		return new EcdsaSigner(ecdsa, DigestAlgorithms.GetHashAlgorithm(text), algName);
	}

	private static DigestHashAlgorithm GetDefaultEcdsaHashAlgorithm(int keySize)
	{
		// Only exactly 384 gives Sha384, and 512 or more gives Sha512; a 521-bit key gets Sha512,
		// while 256 or 448 get Sha256.
		bool flag = keySize == 384;
		DigestHashAlgorithm result;
		if (flag)
		{
			result = DigestHashAlgorithm.Sha384;
		}
		else
		{
			bool flag2 = keySize >= 512;
			if (flag2)
			{
				result = DigestHashAlgorithm.Sha512;
			}
			else
			{
				result = DigestHashAlgorithm.Sha256;
			}
		}
		return result;
	}

	private static string GetHashOid(string algorithmName)
	{
		// Six decoded algorithm names map to six identifier strings; any other name throws
		// NotSupportedException.
		if (algorithmName == StringDecoder2.GetString(1581106753))
		{
			return StringDecoder2.GetString(1581109052);
		}
		if (algorithmName == StringDecoder2.GetString(1581106788))
		{
			return StringDecoder2.GetString(1581109190);
		}
		if (algorithmName == StringDecoder2.GetString(1581106699))
		{
			return StringDecoder2.GetString(1581109224);
		}
		if (algorithmName == StringDecoder2.GetString(1581106734))
		{
			return StringDecoder2.GetString(1581109234);
		}
		if (algorithmName == StringDecoder2.GetString(1581106893))
		{
			return StringDecoder2.GetString(1581109136);
		}
		if (algorithmName == StringDecoder2.GetString(1581105462))
		{
			return StringDecoder2.GetString(1581109174);
		}
		throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581072809), StringDecoder2.GetString(1581072499)));
	}

	internal static string GetHashOid(DigestHashAlgorithm digestAlgorithm)
	{
		// The enum is first turned into its DigestAlgorithms name, then matched against the same
		// six-name table as the string overload.
		string algorithmName = DigestAlgorithms.GetAlgorithmName(digestAlgorithm);
		if (algorithmName == StringDecoder2.GetString(1581106753))
		{
			return StringDecoder2.GetString(1581109052);
		}
		if (algorithmName == StringDecoder2.GetString(1581106788))
		{
			return StringDecoder2.GetString(1581109190);
		}
		if (algorithmName == StringDecoder2.GetString(1581106699))
		{
			return StringDecoder2.GetString(1581109224);
		}
		if (algorithmName == StringDecoder2.GetString(1581106734))
		{
			return StringDecoder2.GetString(1581109234);
		}
		if (algorithmName == StringDecoder2.GetString(1581106893))
		{
			return StringDecoder2.GetString(1581109136);
		}
		if (algorithmName == StringDecoder2.GetString(1581105462))
		{
			return StringDecoder2.GetString(1581109174);
		}
		throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581072809), StringDecoder2.GetString(1581072499)));
	}

	internal static string GetHashAlgorithmName(DigestHashAlgorithm digestAlgorithm)
	{
		// Only Sha1, Sha256, Sha384 and Sha512 have names; any other enum value throws
		// NotSupportedException.
		switch (digestAlgorithm)
		{
		case DigestHashAlgorithm.Sha1:
			return StringDecoder2.GetString(1581106386);
		case DigestHashAlgorithm.Sha256:
			return StringDecoder2.GetString(1581108820);
		case DigestHashAlgorithm.Sha384:
			return StringDecoder2.GetString(1581108856);
		case DigestHashAlgorithm.Sha512:
			return StringDecoder2.GetString(1581108764);
		default:
			throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581072809), StringDecoder2.GetString(1581072391)));
		}
	}
}
