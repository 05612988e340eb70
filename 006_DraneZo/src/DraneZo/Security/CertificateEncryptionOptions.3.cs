/*
 * Holds the settings for certificate-based encryption, built in one of two forms. The public
 * constructors and the ECDsa constructor take one public certificate and pair it with a private
 * key. That key comes either from a PFX file through PfxLoader or from the matching certificate in
 * an X509 store. The other internal constructor takes a list of certificates plus permission,
 * algorithm, key length, permission bytes and a metadata flag. It leaves the single certificate
 * and the private key null. In the same way, the key-pair constructors leave those readonly
 * settings at null, zero or false.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security
{
	public class CertificateEncryptionOptions
	{
		private readonly IList<X509Certificate2> certificates;

		private readonly PdfPermission permission;

		private readonly CryptoAlgorithm algorithm;

		private readonly int keyLength;

		private readonly byte[] keyBytes;

		private readonly bool encryptMetadata;

		private X509Certificate2 publicCertificate;

		private AsymmetricAlgorithm privateKey;

		/// <summary>
		/// Throws CryptographicException when PfxLoader yields no dgfg value, so a finished
		/// instance from this path always has a non-null key.
		/// </summary>
		public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
		{
			SetPublicCertificate(new X509Certificate2(publicCertificatePath));
			PfxLoader val = new PfxLoader(pfxPath, pfxPassword);
			if (val.dgfg == null)
			{
				throw new CryptographicException(ResourceStrings.ezih(937310772));
			}
			SetPrivateKey(val.dgfg);
		}

		/// <summary>
		/// Reads the public certificate from a file, then searches the chosen store, by default the
		/// current user's personal store, for a copy of it that carries a private key.
		/// </summary>
		public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
		{
			SetPublicCertificate(new X509Certificate2(publicCertificatePath));
			X509Certificate2 val = GetPublicCertificate();
			SetPrivateKey(FindPrivateKey(val, storeName, storeLocation));
		}

		public CertificateEncryptionOptions(X509Certificate2 publicCertificate, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
		{
			SetPublicCertificate(publicCertificate);
			SetPrivateKey(FindPrivateKey(publicCertificate, storeName, storeLocation));
		}

		public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
		{
			SetPublicCertificate(publicCertificate);
			PfxLoader val = new PfxLoader(pfxPath, pfxPassword);
			if (val.dgfg == null)
			{
				throw new CryptographicException(ResourceStrings.ezih(937310772));
			}
			SetPrivateKey(val.dgfg);
		}

		internal CertificateEncryptionOptions(X509Certificate2 publicCertificate, AsymmetricAlgorithm ecdsa)
		{
			SetPublicCertificate(publicCertificate);
			SetPrivateKey(ecdsa);
		}

		/// <summary>
		/// Copies the list and the byte array by reference, so later changes the caller makes to
		/// them show through the getters. No private key or single public certificate is set here.
		/// </summary>
		internal CertificateEncryptionOptions(IList<X509Certificate2> publicCertificates, PdfPermission permissions, CryptoAlgorithm cryptoAlg, int keySize, byte[] permissionData, bool encryptMetadata)
		{
			certificates = publicCertificates;
			permission = permissions;
			algorithm = cryptoAlg;
			keyLength = keySize;
			keyBytes = permissionData;
			this.encryptMetadata = encryptMetadata;
		}

		internal IList<X509Certificate2> GetCertificates()
		{
			return certificates;
		}

		internal PdfPermission GetPermission()
		{
			return permission;
		}

		internal CryptoAlgorithm GetAlgorithm()
		{
			return algorithm;
		}

		internal int GetKeyLength()
		{
			return keyLength;
		}

		internal byte[] GetKeyBytes()
		{
			return keyBytes;
		}

		internal bool GetEncryptMetadata()
		{
			return encryptMetadata;
		}

		internal X509Certificate2 GetPublicCertificate()
		{
			return publicCertificate;
		}

		private void SetPublicCertificate(X509Certificate2 value)
		{
			publicCertificate = value;
		}

		internal AsymmetricAlgorithm GetPrivateKey()
		{
			return privateKey;
		}

		private void SetPrivateKey(AsymmetricAlgorithm value)
		{
			privateKey = value;
		}

		/// <summary>
		/// The store is opened read-only and closed in the finally block even if enumeration
		/// throws. Matching uses the stored public certificate's thumbprint rather than the
		/// parameter, so SetPublicCertificate must run before this call. The first certificate with
		/// an equal thumbprint and a private key wins. If none is found, ExtractPrivateKey receives
		/// null and throws.
		/// </summary>
		private AsymmetricAlgorithm FindPrivateKey(X509Certificate2 certificate, StoreName storeName, StoreLocation storeLocation)
		{
			X509Certificate2 val = null;
			X509Store val2 = new X509Store(storeName, storeLocation);
			try
			{
				val2.Open(OpenFlags.ReadOnly);
				foreach (X509Certificate2 current in val2.Certificates)
				{
					// Thumbprints are compared with ordinal, case-sensitive string equality.
					if (current.Thumbprint == GetPublicCertificate().Thumbprint && current.HasPrivateKey)
					{
						val = current;
						break;
					}
				}
			}
			finally
			{
				val2.Close();
			}
			return ExtractPrivateKey(val);
		}

		/// <summary>
		/// Throws CryptographicException if there is no certificate or it has no private key.
		/// Otherwise it picks the key type by comparing the certificate's key algorithm string with
		/// two resource strings. The first match returns ECDsa, the second RSA, and any other value
		/// falls through to DSA.
		/// </summary>
		private AsymmetricAlgorithm ExtractPrivateKey(X509Certificate2 certificate)
		{
			if (certificate == null)
			{
				throw new CryptographicException(ResourceStrings.ezih(937310772));
			}
			if (!certificate.HasPrivateKey)
			{
				throw new CryptographicException(ResourceStrings.ezih(937310772));
			}
			string keyAlgorithm = certificate.GetKeyAlgorithm();
			if (!(keyAlgorithm == ResourceStrings.ezih(937315663)))
			{
				if (!(keyAlgorithm == ResourceStrings.ezih(937315738)))
				{
					return certificate.GetDSAPrivateKey();
				}
				RSA privateKey2 = certificate.GetRSAPrivateKey();
				return privateKey2;
			}
			ECDsa privateKey = certificate.GetECDsaPrivateKey();
			return privateKey;
		}
	}
}
