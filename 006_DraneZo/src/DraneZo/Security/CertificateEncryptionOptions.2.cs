/*
 * Holds what certificate-based encryption needs, in one of two shapes. The public constructors and
 * one internal constructor pair a single public certificate with its private key. The key is read
 * from a PFX file, found in an X509 certificate store by thumbprint, or passed in directly. The
 * last internal constructor instead keeps a list of recipient certificates with permissions,
 * algorithm, key length, a crypt filter table and a metadata flag, and leaves the single
 * certificate and key null. The getters return each value as stored.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security;

public class CertificateEncryptionOptions
{
	private readonly IList<X509Certificate2> publicCertificates;

	private readonly PdfPermission permission;

	private readonly CryptoAlgorithm cryptoAlgorithm;

	private readonly int keyLength;

	private readonly byte[] cryptFilterDecryptMetadataTable;

	private readonly bool encryptMetadata;

	private X509Certificate2 publicCertificate;

	private AsymmetricAlgorithm privateKey;

	public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
	{
		SetPublicCertificate(new X509Certificate2(publicCertificatePath));
		PfxCertificateReader reader = new PfxCertificateReader(pfxPath, pfxPassword);
		// The reader exposes the key in evan. Null means the PFX gave no key, so construction
		// fails with a CryptographicException.
		if (reader.evan == null)
		{
			throw new CryptographicException(StringTable5.Lookup(-844345518));
		}
		SetPrivateKey(reader.evan);
	}

	public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
	{
		SetPublicCertificate(new X509Certificate2(publicCertificatePath));
		// SetPublicCertificate must run first, because FindPrivateKeyInStore matches against the
		// stored certificate rather than its own argument.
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
		PfxCertificateReader reader = new PfxCertificateReader(pfxPath, pfxPassword);
		if (reader.evan == null)
		{
			throw new CryptographicException(StringTable5.Lookup(-844345518));
		}
		SetPrivateKey(reader.evan);
	}

	internal CertificateEncryptionOptions(X509Certificate2 publicCertificate, AsymmetricAlgorithm privateKey)
	{
		SetPublicCertificate(publicCertificate);
		SetPrivateKey(privateKey);
	}

	/// <summary>
	/// Only this constructor sets the readonly list and settings. The other constructors leave them
	/// null, zero or false, just as this one leaves publicCertificate and privateKey null.
	/// </summary>
	internal CertificateEncryptionOptions(IList<X509Certificate2> publicCertificate, PdfPermission permission, CryptoAlgorithm cryptoAlgorithm, int keyLength, byte[] cryptFilterDecryptMetadataTable, bool encryptMetadata)
	{
		publicCertificates = publicCertificate;
		this.permission = permission;
		this.cryptoAlgorithm = cryptoAlgorithm;
		this.keyLength = keyLength;
		this.cryptFilterDecryptMetadataTable = cryptFilterDecryptMetadataTable;
		this.encryptMetadata = encryptMetadata;
	}

	internal IList<X509Certificate2> GetPublicCertificates()
	{
		return publicCertificates;
	}

	internal PdfPermission GetPermission()
	{
		return permission;
	}

	internal CryptoAlgorithm GetCryptoAlgorithm()
	{
		return cryptoAlgorithm;
	}

	internal int GetKeyLength()
	{
		return keyLength;
	}

	internal byte[] GetCryptFilterDecryptMetadataTable()
	{
		return cryptFilterDecryptMetadataTable;
	}

	internal bool GetEncryptMetadata()
	{
		return encryptMetadata;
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
	/// Opens the store read-only and takes the first certificate that has a private key and whose
	/// thumbprint equals the stored public certificate's. The store is closed in finally even if
	/// enumeration throws.
	/// </summary>
	private AsymmetricAlgorithm FindPrivateKeyInStore(X509Certificate2 certificate, StoreName storeName, StoreLocation storeLocation)
	{
		X509Certificate2 found = null;
		X509Store store = new X509Store(storeName, storeLocation);
		try
		{
			store.Open(OpenFlags.ReadOnly);
			foreach (X509Certificate2 current in store.Certificates)
			{
				if (current.Thumbprint == GetPublicCertificate().Thumbprint && current.HasPrivateKey)
				{
					found = current;
					break;
				}
			}
		}
		finally
		{
			store.Close();
		}
		return ExtractPrivateKey(found);
	}

	/// <summary>
	/// A null certificate and one without a private key throw the same looked-up message. Otherwise
	/// an ECDSA key is returned if present, else the certificate's PrivateKey.
	/// </summary>
	private AsymmetricAlgorithm ExtractPrivateKey(X509Certificate2 certificate)
	{
		if (certificate == null)
		{
			throw new CryptographicException(StringTable5.Lookup(-844345518));
		}
		if (!certificate.HasPrivateKey)
		{
			throw new CryptographicException(StringTable5.Lookup(-844345518));
		}
		return (AsymmetricAlgorithm)certificate.GetECDsaPrivateKey() ?? certificate.PrivateKey;
	}
}
