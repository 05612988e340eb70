/*
 * Builds an IStreamProcessor that signs with a certificate's private key, choosing an RSA or DSA
 * formatter by the key's type. Both TryCreateSigner overloads get the key from a single
 * certificate or a collection. When there is no key, they return false with a null signer.
 * Otherwise CreateSigner dispatches to CreateRsaSigner or CreateDsaSigner, which set the
 * formatter's hash and wrap it, with its digest info and hash name, in a FormatterSigner. The
 * class also maps digest algorithms to table names and can reopen a software RSA key under
 * provider type 24.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal static class SignatureFactory
{
    /// <summary>
    /// A missing private key gives false, but a key that is neither RSA nor DSA still throws
    /// NotSupportedException from CreateSigner rather than returning false.
    /// </summary>
    internal static bool TryCreateSigner(CertificateCollection certificates, DraneZo.DigestHashAlgorithm algorithm, out IStreamProcessor signer)
	{
		signer = null;
		AsymmetricAlgorithm asymmetricAlgorithm = SignatureFactory.GetPrivateKey(certificates);
		if (asymmetricAlgorithm == null)
		{
			return false;
		}
		signer = SignatureFactory.CreateSigner(asymmetricAlgorithm, algorithm);
		return true;
	}
    internal static bool TryCreateSigner(X509Certificate2 certificate, DraneZo.DigestHashAlgorithm algorithm, out IStreamProcessor signer)
	{
		signer = null;
		AsymmetricAlgorithm asymmetricAlgorithm = SignatureFactory.GetPrivateKey(certificate);
		if (asymmetricAlgorithm == null)
		{
			return false;
		}
		signer = SignatureFactory.CreateSigner(asymmetricAlgorithm, algorithm);
		return true;
	}
    /// <summary>
    /// RSA is tested before DSA; any other key type, for example an elliptic-curve key, throws with
    /// the key's SignatureAlgorithm in the message.
    /// </summary>
    private static IStreamProcessor CreateSigner(AsymmetricAlgorithm key, DraneZo.DigestHashAlgorithm algorithm)
	{
		IStreamProcessor processor;
		if (key is RSA)
		{
			processor = SignatureFactory.CreateRsaSigner(key, algorithm);
		}
		else
		{
			if (key is DSA)
			{
				processor = SignatureFactory.CreateDsaSigner(key, algorithm);
			}
			else
			{
				throw new NotSupportedException(string.Format(StringTable5.Lookup(-844315030), key.SignatureAlgorithm));
			}
		}
		return processor;
	}
    private static AsymmetricAlgorithm GetPrivateKey(CertificateCollection certificates)
	{
		return certificates.PrivateKey;
	}
    private static AsymmetricAlgorithm GetPrivateKey(X509Certificate2 certificate)
	{
		return certificate.PrivateKey;
	}
    private static IStreamProcessor CreateRsaSigner(AsymmetricAlgorithm key, DraneZo.DigestHashAlgorithm algorithm)
	{
		AsymmetricSignatureFormatter asymmetricSignatureFormatter;
	    string text = StringTable5.Lookup(-844348369);
		asymmetricSignatureFormatter = null;
		IStreamProcessor processor = null;
		// Unknown means no preference and becomes Sha256 here, so GetHashName and GetDigestName
		// below never see Unknown from this path.
		if (algorithm == DraneZo.DigestHashAlgorithm.Unknown)
		{
			algorithm = DraneZo.DigestHashAlgorithm.Sha256;
		}
		DigestInfo2 digestInfo;
		string hashName = SignatureFactory.GetHashName(algorithm);
		text = DigestHelper2.GetDigestName(algorithm);
		// SHA-1 keeps the key's own provider; any other hash goes through GetEnhancedProvider,
		// which hands back the same provider when it does not qualify for rebinding.
		if (key is RSACryptoServiceProvider && algorithm != DraneZo.DigestHashAlgorithm.Sha1)
		{
			key = SignatureFactory.GetEnhancedProvider((RSACryptoServiceProvider) key);
		}
		if (key != null)
		{
			asymmetricSignatureFormatter = new RSAPKCS1SignatureFormatter(key);
		}
		if (asymmetricSignatureFormatter != null)
		{
			// The formatter's hash is set from the digest info for the digest name, while the
			// separate hashName from GetHashName goes to the signer alongside it.
			digestInfo = DigestHelper2.DescribeDigestName(text);
			asymmetricSignatureFormatter.SetHashAlgorithm(digestInfo.Name);
			processor = new FormatterSigner(asymmetricSignatureFormatter, digestInfo, hashName);
		}
		return processor;
	}
    private static IStreamProcessor CreateDsaSigner(AsymmetricAlgorithm key, DraneZo.DigestHashAlgorithm algorithm)
	{
		// DSA accepts only Unknown or Sha1 and throws for every other digest; both accepted values
		// end up with the same fixed digest lookup, whichever was passed.
		if (algorithm != DraneZo.DigestHashAlgorithm.Unknown && algorithm != DraneZo.DigestHashAlgorithm.Sha1)
		{
			throw new NotSupportedException(string.Format(StringTable5.Lookup(-844315117), StringTable5.Lookup(-844314909)));
		}
		string text = StringTable5.Lookup(-844346186);
		DSASignatureFormatter dsaSignatureFormatter = new DSASignatureFormatter(key);
		DigestInfo2 digestInfo = DigestHelper2.DescribeDigestName(StringTable5.Lookup(-844348369));
		dsaSignatureFormatter.SetHashAlgorithm(digestInfo.Name);
		IStreamProcessor processor = new FormatterSigner(dsaSignatureFormatter, digestInfo, text);
		return processor;
	}
    /// <summary>
    /// Only exactly 384 maps to Sha384. For example, 512 or 1024 give Sha512, while 256, 383 or 385
    /// give Sha256.
    /// </summary>
    private static DraneZo.DigestHashAlgorithm GetAlgorithmForKeySize(int keySize)
	{
		if (keySize == 384)
		{
			return DraneZo.DigestHashAlgorithm.Sha384;
		}
		if (keySize >= 512)
		{
			return DraneZo.DigestHashAlgorithm.Sha512;
		}
		return DraneZo.DigestHashAlgorithm.Sha256;
	}
    /// <summary>
    /// Compares the name against six table entries in order and returns the paired entry; a name
    /// matching none of them throws NotSupportedException.
    /// </summary>
    private static string MapAlgorithmName(string name)
	{
		if (name == StringTable5.Lookup(-844348357))
		{
			return StringTable5.Lookup(-844348506);
		}
		if (name == StringTable5.Lookup(-844348194))
		{
			return StringTable5.Lookup(-844348484);
		}
		if (name == StringTable5.Lookup(-844348175))
		{
			return StringTable5.Lookup(-844346286);
		}
		if (name == StringTable5.Lookup(-844348268))
		{
			return StringTable5.Lookup(-844346264);
		}
		if (name == StringTable5.Lookup(-844348233))
		{
			return StringTable5.Lookup(-844346358);
		}
		if (name == StringTable5.Lookup(-844347988))
		{
			return StringTable5.Lookup(-844346324);
		}
		throw new NotSupportedException(string.Format(StringTable5.Lookup(-844315117), StringTable5.Lookup(-844314903)));
	}
    /// <summary>
    /// Applies the same six-way mapping to the digest name DigestHelper2 gives for the algorithm; a
    /// digest name outside those six throws.
    /// </summary>
    internal static string MapAlgorithmName(DraneZo.DigestHashAlgorithm algorithm)
	{
		string text = DigestHelper2.GetDigestName(algorithm);
		if (text == StringTable5.Lookup(-844348357))
		{
			return StringTable5.Lookup(-844348506);
		}
		if (text == StringTable5.Lookup(-844348194))
		{
			return StringTable5.Lookup(-844348484);
		}
		if (text == StringTable5.Lookup(-844348175))
		{
			return StringTable5.Lookup(-844346286);
		}
		if (text == StringTable5.Lookup(-844348268))
		{
			return StringTable5.Lookup(-844346264);
		}
		if (text == StringTable5.Lookup(-844348233))
		{
			return StringTable5.Lookup(-844346358);
		}
		if (text == StringTable5.Lookup(-844347988))
		{
			return StringTable5.Lookup(-844346324);
		}
		throw new NotSupportedException(string.Format(StringTable5.Lookup(-844315117), StringTable5.Lookup(-844314903)));
	}
    /// <summary>
    /// Only Sha1, Sha256, Sha384 and Sha512 have hash names; Unknown and any other value fall
    /// through to the throw, so callers must resolve Unknown first, as CreateRsaSigner does.
    /// </summary>
    internal static string GetHashName(DraneZo.DigestHashAlgorithm algorithm)
	{
	switch (algorithm)
		{
			case DraneZo.DigestHashAlgorithm.Sha1: 
				return StringTable5.Lookup(-844350648);
			case DraneZo.DigestHashAlgorithm.Sha256: 
				return StringTable5.Lookup(-844346162);
			case DraneZo.DigestHashAlgorithm.Sha384: 
				return StringTable5.Lookup(-844346142);
			case DraneZo.DigestHashAlgorithm.Sha512: 
				return StringTable5.Lookup(-844346234);
			default:
				break;
		}
		throw new NotSupportedException(string.Format(StringTable5.Lookup(-844315117), StringTable5.Lookup(-844314883)));
	}
    private static RSACryptoServiceProvider GetEnhancedProvider(RSACryptoServiceProvider provider)
	{
		// Only software keys whose provider type is 1, 12 or 2 are rebound; hardware-backed keys
		// and every other provider type are returned unchanged.
		if (provider.CspKeyContainerInfo.ProviderType == 1 || provider.CspKeyContainerInfo.ProviderType == 12 || provider.CspKeyContainerInfo.ProviderType == 2)
		{
			if (!provider.CspKeyContainerInfo.HardwareDevice)
			{
				// The new parameters point at the same key container and key number under provider
				// type 24, so the stored key is reopened rather than a new one being made.
				CspParameters value = new CspParameters();
				value.ProviderType = 24;
				value.KeyContainerName = provider.CspKeyContainerInfo.KeyContainerName;
				value.KeyNumber = (int) provider.CspKeyContainerInfo.KeyNumber;
				// The machine store flag is assigned first and UseExistingKey is OR'd in
				// afterwards, so both survive; UseExistingKey makes the constructor fail rather
				// than generate a key if the container is gone.
				if (provider.CspKeyContainerInfo.MachineKeyStore)
				{
					value.Flags = CspProviderFlags.UseMachineKeyStore;
				}
				value.Flags |= CspProviderFlags.UseExistingKey;
				return new RSACryptoServiceProvider(value);
			}
		}
		return provider;
	}
    
    
}
