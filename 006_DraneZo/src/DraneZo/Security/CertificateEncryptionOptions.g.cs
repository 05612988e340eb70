using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security
{
	public class CertificateEncryptionOptions
	{
		private readonly IList<X509Certificate2> recipients;

		private readonly PdfPermission permissions;

		private readonly CryptoAlgorithm algorithm;

		private readonly int keyLength;

		private readonly byte[] documentId;

		private readonly bool encryptMetadata;

		private X509Certificate2 publicCertificate;

		private AsymmetricAlgorithm privateKey;

		public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
		{
			SetPublicCertificate(new X509Certificate2(publicCertificatePath));
			PfxContainer pfxContainer = new PfxContainer(pfxPath, pfxPassword);
			if (pfxContainer.gvdk == null)
			{
				throw new CryptographicException("Certificate does not contain opened private key.");
			}
			SetPrivateKey(pfxContainer.gvdk);
		}

		public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
		{
			SetPublicCertificate(new X509Certificate2(publicCertificatePath));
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
			if (pfxContainer.gvdk == null)
			{
				throw new CryptographicException("Certificate does not contain opened private key.");
			}
			SetPrivateKey(pfxContainer.gvdk);
		}

		internal CertificateEncryptionOptions(X509Certificate2 certificate, AsymmetricAlgorithm key)
		{
			SetPublicCertificate(certificate);
			SetPrivateKey(key);
		}

		internal CertificateEncryptionOptions(IList<X509Certificate2> recipients, PdfPermission permissions, CryptoAlgorithm algorithm, int keyLength, byte[] documentId, bool encryptMetadata)
		{
			this.recipients = recipients;
			this.permissions = permissions;
			this.algorithm = algorithm;
			this.keyLength = keyLength;
			this.documentId = documentId;
			this.encryptMetadata = encryptMetadata;
		}

		internal IList<X509Certificate2> GetRecipients()
		{
			return recipients;
		}

		internal PdfPermission GetPermissions()
		{
			return permissions;
		}

		internal CryptoAlgorithm GetAlgorithm()
		{
			return algorithm;
		}

		internal int GetKeyLength()
		{
			return keyLength;
		}

		internal byte[] GetDocumentId()
		{
			return documentId;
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

		private AsymmetricAlgorithm FindPrivateKeyInStore(X509Certificate2 certificate, StoreName storeName, StoreLocation storeLocation)
		{
			X509Certificate2 x509Certificate = null;
			X509Store x509Store = new X509Store(storeName, storeLocation);
			try
			{
				x509Store.Open(OpenFlags.ReadOnly);
				X509Certificate2Enumerator enumerator = x509Store.Certificates.GetEnumerator();
				while (enumerator.MoveNext())
				{
					X509Certificate2 current = enumerator.Current;
					if (current.Thumbprint == GetPublicCertificate().Thumbprint && current.HasPrivateKey)
					{
						x509Certificate = current;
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

		private AsymmetricAlgorithm ExtractPrivateKey(X509Certificate2 certificate)
		{
			if (certificate == null)
			{
				throw new CryptographicException("Certificate does not contain opened private key.");
			}
			if (!certificate.HasPrivateKey)
			{
				throw new CryptographicException("Certificate does not contain opened private key.");
			}
			switch (certificate.GetKeyAlgorithm())
			{
			case "1.2.840.10045.2.1":
				return certificate.GetECDsaPrivateKey();
			case "1.2.840.113549.1.1.1":
				return certificate.GetRSAPrivateKey();
			default:
				return certificate.GetDSAPrivateKey();
			}
		}
	}
}
