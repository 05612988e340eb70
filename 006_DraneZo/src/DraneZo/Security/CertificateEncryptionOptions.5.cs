/*
 * Holds the key material and recipient settings used for certificate-based encryption. The public
 * constructors load a public certificate and then get its private key, either from a PFX container
 * or by searching a Windows certificate store for a certificate with the same thumbprint and a
 * private key. Every lookup failure there ends in CryptographicException. A separate internal
 * constructor stores recipient certificates, a content algorithm, a key length, seed bytes and a
 * metadata flag instead, and leaves the certificate and key null. Once built, the values are read
 * through internal getters.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security;

namespace DraneZo.Security;

public class CertificateEncryptionOptions
{
	/// <summary>
	/// These readonly recipient fields are set only by the six-argument internal constructor. The
	/// key-based constructors leave them null, zero or false.
	/// </summary>
	private readonly IList<X509Certificate2> recipientCertificates;

	private readonly ColorMaskFlags recipientList;

	private readonly CryptoAlgorithm contentAlgorithm;

	private readonly int keyBitLength;

	private readonly byte[] seedBytes;

	private readonly bool includeMetadata;

	private X509Certificate2 publicCertificate;

	private AsymmetricAlgorithm privateKey;

	public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
	{
		SetPublicCertificate(new X509Certificate2(publicCertificatePath));
		PfxContainer pfxContainer = new PfxContainer(pfxPath, pfxPassword);
		// Throws when the container yields no dtdg key, so the object is never created without a
		// private key.
		if (pfxContainer.dtdg == null)
		{
			throw new CryptographicException(StringTable2.GetString2(-1500084159));
		}
		SetPrivateKey(pfxContainer.dtdg);
	}

	public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
	{
		SetPublicCertificate(new X509Certificate2(publicCertificatePath));
		// Must run after SetPublicCertificate, because the store search compares thumbprints
		// against GetPublicCertificate().
		SetPrivateKey(FindPrivateKeyInStore(GetPublicCertificate(), storeName, storeLocation));
	}

	public CertificateEncryptionOptions(X509Certificate2 publicCertificate, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
	{
		SetPublicCertificate(publicCertificate);
		SetPrivateKey(FindPrivateKeyInStore(publicCertificate, storeName, storeLocation));
	}

	public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
	{
		SetPublicCertificate(publicCertificate);
		PfxContainer pfxContainer = new PfxContainer(pfxPath, pfxPassword);
		if (pfxContainer.dtdg == null)
		{
			throw new CryptographicException(StringTable2.GetString2(-1500084159));
		}
		SetPrivateKey(pfxContainer.dtdg);
	}

	internal CertificateEncryptionOptions(X509Certificate2 certificate, AsymmetricAlgorithm privateKey)
	{
		SetPublicCertificate(certificate);
		SetPrivateKey(privateKey);
	}

	/// <summary>
	/// Stores the arguments as given, with no copy or check. publicCertificate and privateKey stay
	/// null here.
	/// </summary>
	internal CertificateEncryptionOptions(IList<X509Certificate2> recipientCertificates, ColorMaskFlags recipientList, CryptoAlgorithm contentAlgorithm, int keyBitLength, byte[] seedBytes, bool includeMetadata)
	{
		this.recipientCertificates = recipientCertificates;
		this.recipientList = recipientList;
		this.contentAlgorithm = contentAlgorithm;
		this.keyBitLength = keyBitLength;
		this.seedBytes = seedBytes;
		this.includeMetadata = includeMetadata;
	}

	internal IList<X509Certificate2> GetRecipientCertificates()
	{
		return recipientCertificates;
	}

	internal ColorMaskFlags GetRecipientList()
	{
		return recipientList;
	}

	internal CryptoAlgorithm GetContentAlgorithm()
	{
		return contentAlgorithm;
	}

	internal int GetKeyBitLength()
	{
		return keyBitLength;
	}

	internal byte[] GetSeedBytes()
	{
		return seedBytes;
	}

	internal bool GetIncludeMetadata()
	{
		return includeMetadata;
	}

	internal X509Certificate2 GetPublicCertificate()
	{
		return publicCertificate;
	}

	private void SetPublicCertificate(X509Certificate2 certificate)
	{
		publicCertificate = certificate;
	}

	internal AsymmetricAlgorithm GetPrivateKey()
	{
		return privateKey;
	}

	private void SetPrivateKey(AsymmetricAlgorithm key)
	{
		privateKey = key;
	}

	/// <summary>
	/// Opens the store read-only and takes the first certificate that has the same thumbprint as
	/// the public certificate and also has a private key. The finally block closes the store even
	/// if the search throws. If nothing matches, null goes to ExtractPrivateKey, which then throws.
	/// </summary>
	private AsymmetricAlgorithm FindPrivateKeyInStore(X509Certificate2 certificate, StoreName storeName, StoreLocation storeLocation)
	{
		X509Certificate2 x509Certificate = null;
		X509Store x509Store = new X509Store(storeName, storeLocation);
		try
		{
			x509Store.Open(OpenFlags.ReadOnly);
			foreach (X509Certificate2 storeCertificate in x509Store.Certificates)
			{
				if (storeCertificate.Thumbprint == GetPublicCertificate().Thumbprint && storeCertificate.HasPrivateKey)
				{
					x509Certificate = storeCertificate;
					break;
				}
			}
		}
		finally
		{
			x509Store.Close();
		}
		return ExtractPrivateKey(x509Certificate);
	}

	/// <summary>
	/// Throws when the certificate is missing or has no private key. Otherwise it picks the key
	/// getter by comparing GetKeyAlgorithm with two table strings: the ECDsa getter for the first,
	/// the RSA getter for the second, and the generic PrivateKey property for anything else.
	/// </summary>
	private AsymmetricAlgorithm ExtractPrivateKey(X509Certificate2 certificate)
	{
		if (certificate == null)
		{
			throw new CryptographicException(StringTable2.GetString2(-1500084159));
		}
		if (!certificate.HasPrivateKey)
		{
			throw new CryptographicException(StringTable2.GetString2(-1500084159));
		}
		string keyAlgorithm = certificate.GetKeyAlgorithm();
		if (keyAlgorithm == StringTable2.GetString2(-1500072508))
		{
			return certificate.GetECDsaPrivateKey();
		}
		if (keyAlgorithm == StringTable2.GetString2(-1500072397))
		{
			return certificate.GetRSAPrivateKey();
		}
		return certificate.PrivateKey;
	}
}
