/*
 * Holds the certificate material for public-key encryption of a PDF. It takes one of two forms: a
 * public certificate paired with its private key, or a list of recipient certificates with
 * permissions, algorithm, key size, document ID and a metadata flag. The public constructors store
 * the certificate first, then get the private key. It comes either from a PFX file through
 * PfxCertificateLoader or from an X509 store search for a certificate with the same thumbprint
 * that carries a private key. The internal getters hand these values to the encryption code.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security
{
	public class CertificateEncryptionOptions
	{
		/// <summary>
		/// Subject x509 certificates
		/// </summary>
		private readonly IList<X509Certificate2> _certificates;

		private readonly PdfPermission _permission;
		private readonly CryptoAlgorithm _cryptoAlgorithm;
		private readonly int _keySizeBits;
		private readonly byte[] _documentID;
		private readonly bool _encryptMetadata;
		private AsymmetricAlgorithm _privateKey;
		private X509Certificate2 _publicCertificate;

		#region constructors

		/// <summary>
		/// Pfx persistence storage case (pfx path and password))
		/// </summary>
		public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
		{
			// The certificate is stored before the key is loaded. If the PFX loader yields a null
			// key, a CryptographicException is thrown, so this constructor never finishes without
			// a private key.
			Set_Public_Certificate(new X509Certificate2(publicCertificatePath));
			var Privatesoptp = new PfxCertificateLoader(pfxPath, pfxPassword);
			if (Privatesoptp.PrivateKey == null)
				throw new CryptographicException(StringTable.GetString(516670862));

			Set_PrivateKey(Privatesoptp.PrivateKey);
		}

		/// <summary>
		/// Personal storage case (path to public key of certificate + storeName + storeLocation)
		/// </summary>
		public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
		{
			Set_Public_Certificate(new X509Certificate2(publicCertificatePath));
			// FindPrivateKey matches thumbprints against the stored certificate, so
			// Set_Public_Certificate must run before it.
			Set_PrivateKey(FindPrivateKey(GetPublicCertificate(), storeName, storeLocation));
		}

		/// <summary>
		/// Certificate store (x509 certificate + storeName + storeLocation)
		/// </summary>
		public CertificateEncryptionOptions(X509Certificate2 publicCertificate, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
		{
			Set_Public_Certificate(publicCertificate);
			Set_PrivateKey(FindPrivateKey(publicCertificate, storeName, storeLocation));
		}

		/// <summary>
		/// Certificate file (x509 certificate + pfx path and password))
		/// </summary>
		public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
		{
			Set_Public_Certificate(publicCertificate);
			// Same PFX path as the first constructor, except the certificate object is taken as
			// given instead of being read from a file.
			var Privatesoptp = new PfxCertificateLoader(pfxPath, pfxPassword);
			if (Privatesoptp.PrivateKey == null)
				throw new CryptographicException(StringTable.GetString(516670862));

			Set_PrivateKey(Privatesoptp.PrivateKey);
		}

		/// <summary>
		/// Internal constructor
		/// </summary>
		internal CertificateEncryptionOptions(X509Certificate2 parameters, AsymmetricAlgorithm pKey)
		{
			Set_Public_Certificate(parameters);
			Set_PrivateKey(pKey);
		}

		/// <summary>
		/// The recipient-list form leaves the public certificate and private key unset, so
		/// GetPublicCertificate and GetPrivateKey return null for objects built this way.
		/// </summary>
		internal CertificateEncryptionOptions(IList<X509Certificate2> arrayX509,
			PdfPermission permission,
			CryptoAlgorithm cryptoAlgorithm,
			int keySizeBits,
			byte[] documentId,
			bool encryptMetadata)
		{
			_certificates = arrayX509;
			_permission = permission;
			_cryptoAlgorithm = cryptoAlgorithm;
			_keySizeBits = keySizeBits;
			_documentID = documentId;
			_encryptMetadata = encryptMetadata;
		}

		#endregion

		internal IList<X509Certificate2> GetCertificates() => _certificates;
		internal PdfPermission GetPermissions() => _permission;
		internal CryptoAlgorithm GetAlgorithm() => _cryptoAlgorithm;
		internal int GetKeyLength() => _keySizeBits;
		internal byte[] GetDocumentId() => _documentID;
		internal bool GetEncryptMetadata() => _encryptMetadata;

#pragma warning disable CS8617, CS8603
		internal X509Certificate2 GetPublicCertificate() => _publicCertificate;
		private void Set_Public_Certificate(X509Certificate2 value) => _publicCertificate = value;

		internal AsymmetricAlgorithm GetPrivateKey() => _privateKey;
		private void Set_PrivateKey(AsymmetricAlgorithm value) => _privateKey = value;
#pragma warning restore CS8617, CS8603

		/// <summary>
		/// Opens the store read-only and takes the first certificate whose thumbprint equals that
		/// of the stored public certificate and that has a private key. The store is closed in
		/// finally even if enumeration throws. With no match, null reaches GetKey, which throws.
		/// </summary>
		private AsymmetricAlgorithm FindPrivateKey(X509Certificate2 certificate, StoreName storeName, StoreLocation storeLocation)
		{
			X509Certificate2Enumerator enumerator = null;
			X509Certificate2 X509CertificateTmp2 = null;
			var certStore = new X509Store(storeName, storeLocation);
			try
			{
				certStore.Open(OpenFlags.ReadOnly);
				enumerator = certStore.Certificates.GetEnumerator();
				while (enumerator.MoveNext())
				{
#pragma warning disable CS8602
					var x509Certificate2 = enumerator.Current;
					if (x509Certificate2.Thumbprint == GetPublicCertificate().Thumbprint
						&& x509Certificate2.HasPrivateKey)
					{
						X509CertificateTmp2 = x509Certificate2;
						break;
					}
				}
			}
			finally
			{
				certStore.Close();
			}

			return GetKey(X509CertificateTmp2);
		}

		/// <summary>
		/// A missing certificate and a certificate without a private key both raise the same
		/// CryptographicException.
		/// </summary>
		private AsymmetricAlgorithm GetKey(X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new CryptographicException(StringTable.GetString(516670862));

			if (!certificate.HasPrivateKey)
				throw new CryptographicException(StringTable.GetString(516670862));

			var certificateAlgName = certificate.GetKeyAlgorithm();

			// The key algorithm name is compared with two table strings to choose ECDSA or RSA
			// extraction. Any other name falls through to DSA.
			if (certificateAlgName == StringTable.GetString(516665865))
				return certificate.GetECDsaPrivateKey();

			if (certificateAlgName == StringTable.GetString(516666332))
				return certificate.GetRSAPrivateKey();

			return certificate.GetDSAPrivateKey();
		}
#pragma warning restore CS8602
	}
}
