using DraneZo;
using DraneZo.Facades;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
namespace DraneZo.Security
{
    /// <summary>
    /// Represents encryption options for PDF document with one or multiple public certificates.
    /// </summary>
    public class CertificateEncryptionOptions
    {
        /// <summary>
        /// Recipient certificates
        /// </summary>
        private readonly IList<X509Certificate2> _certificates;
        /// <summary>
        /// Permissions that are available
        /// </summary>
        private readonly ResourceFlags _permissions;
        /// <summary>
        /// Algorithm for encryption data
        /// </summary>
        private readonly CryptoAlgorithm _cryptoAlgorithm;
        /// <summary>
        /// Key length in bits
        /// </summary>
        private readonly int _keyLength;
        /// <summary>
        /// Generated key for encryption/decryption data
        /// </summary>
        private readonly byte[] _key;
        /// <summary>
        /// Use async cmc signing
        /// </summary>
        private readonly bool _useAsyncCmcSigning;
        /// <summary>
        /// Set only by the public constructors and the two-argument internal one. The
        /// recipient-list constructor leaves both null.
        /// </summary>
        private X509Certificate2 _publicCertificate;
        private AsymmetricAlgorithm _privateKey;

        /// <summary>
        /// Initializes a new instance of the CertificateEncryptionOptions class for a document added single certificate.
        /// </summary>
        /// <param name="publicCertificatePath">Path to public certificate file</param>
        /// <param name="pfxPath">Path to file containing public and private certificate</param>
        /// <param name="pfxPassword">Password for PFX key file</param>
        public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
        {
            // An unreadable certificate file throws here, before any key file is opened.
            SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            var privateCertificateProfile = new PfxKeyContainer(pfxPath, pfxPassword);
            // A key file without a private key is rejected at construction rather than storing a
            // null private key.
            if (privateCertificateProfile.PrivateKey == null)
            {
                throw new CryptographicException("Certificate does not have a private key");
            }

            SetPrivateKey(privateCertificateProfile.PrivateKey);
        }

        /// <summary>
        /// Initializes a new instance of the CertificateEncryptionOptions class for a document added single certificate.
        /// </summary>
        /// <param name="publicCertificatePath">Path to public certificate file</param>
        /// <param name="storeName">Type of store with: public and private certificate keys; 
        /// The CurrentUser, LocalMachine. The My Personal store that is associated with a user profile</param>
        /// <param name="storeLocation">The physical store location of CertificateRepository or CertificateRepositoryCollection</param>
        public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            // Order matters: GetAsymmetricAlgorithmFromStore matches against
            // GetPublicCertificate(), so the certificate must be stored before the lookup runs.
            SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            SetPrivateKey(GetAsymmetricAlgorithmFromStore(GetPublicCertificate(), storeName, storeLocation));
        }

        /// <summary>
        /// Initializes a new instance of the CertificateEncryptionOptions class for a document added single public certificate.
        /// </summary>
        /// <param name="publicCertificate">Public certificate</param>
        /// <param name="storeName">Type of store with: public and private certificate keys</param>
        /// <param name="storeLocation">The physical store location of CertificateRepository or CertificateRepositoryCollection</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            // Stored first for the same reason: the store lookup compares thumbprints against the
            // stored public certificate.
            SetPublicCertificate(publicCertificate);
            SetPrivateKey(GetAsymmetricAlgorithmFromStore(publicCertificate, storeName, storeLocation));
        }

        /// <summary>
        /// Initializes a new instance of the CertificateEncryptionOptions class for a document added single public certificate.
        /// </summary>
        /// <param name="publicCertificate">Public certificate</param>
        /// <param name="pfxPath">Path to file containing public and private certificate</param>
        /// <param name="pfxPassword">Password for PFX key file</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
        {
            SetPublicCertificate(publicCertificate);
            var privateCertificateProfile = new PfxKeyContainer(pfxPath, pfxPassword);
            if (privateCertificateProfile.PrivateKey == null)
            {
                throw new CryptographicException("Certificate does not have a private key");
            }

            SetPrivateKey(privateCertificateProfile.PrivateKey);
        }

        /// <summary>
        /// Takes both halves directly; neither argument is checked for null here.
        /// </summary>
        internal CertificateEncryptionOptions(X509Certificate2 publicCertificate, AsymmetricAlgorithm privateKey)
        {
            SetPublicCertificate(publicCertificate);
            SetPrivateKey(privateKey);
        }

        /// <summary>
        /// Recipient-list form. Only these six fields are set, and the public certificate and
        /// private key stay null. The list and key array are kept as passed, not copied.
        /// </summary>
        internal CertificateEncryptionOptions(IList<X509Certificate2> certificates, ResourceFlags permissions, CryptoAlgorithm algorithm,
            int keyLength, byte[] key, bool useAsyncCmcSigning)
        {
            _certificates = certificates;
            _permissions = permissions;
            _cryptoAlgorithm = algorithm;
            _keyLength = keyLength;
            _key = key;
            _useAsyncCmcSigning = useAsyncCmcSigning;
        }

        internal IList<X509Certificate2> GetRecipientCertificates()
        {
            return _certificates;
        }

        internal ResourceFlags GetEncryptionProfile()
        {
            return _permissions;
        }

        internal CryptoAlgorithm GetCryptoAlgorithm()
        {
            return _cryptoAlgorithm;
        }

        internal int GetKeyBits()
        {
            return _keyLength;
        }

        internal byte[] GetDocumentId()
        {
            return _key;
        }

        internal bool GetEncryptMetadata()
        {
            return _useAsyncCmcSigning;
        }

        internal X509Certificate2 GetPublicCertificate()
        {
            return _publicCertificate;
        }
        void SetPublicCertificate(X509Certificate2 certificate)
        {
            _publicCertificate = certificate;
        }

        internal AsymmetricAlgorithm GetPrivateKey()
        {
            return _privateKey;
        }

        void SetPrivateKey(AsymmetricAlgorithm algorithm)
        {
            _privateKey = algorithm;
        }
        /// <summary>
        /// Finds the first certificate in the given store with the same thumbprint as the stored
        /// public certificate that also has a private key. When nothing matches, the later null
        /// check throws CryptographicException.
        /// </summary>
        AsymmetricAlgorithm GetAsymmetricAlgorithmFromStore(X509Certificate2 requestedCertificate, StoreName storeName, StoreLocation storeLocation)
        {
            X509Certificate2 foundCertificate = null;
            var store = new X509Store(storeName, storeLocation);
            try
            {
                // Read-only access is enough because the store is only enumerated.
                store.Open(OpenFlags.ReadOnly);
                foreach (var cert in store.Certificates)
                {
                    // A matching certificate without its private key is skipped, so a public-only
                    // copy in the store never satisfies the lookup.
                    if (cert.Thumbprint == GetPublicCertificate().Thumbprint && cert.HasPrivateKey)
                    {
                        foundCertificate = cert;
                        break;
                    }
                }
            }
            finally
            {
                // close the store
                store.Close();
            }

            // The store is already closed at this point. A null here means no match and makes
            // GetPrivateKey throw.
            return GetPrivateKey(foundCertificate);
        }

        /// <summary>
        /// Returns the private key typed by the certificate's key algorithm. A null certificate and
        /// one without a private key raise the same exception.
        /// </summary>
        AsymmetricAlgorithm GetPrivateKey(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new CryptographicException("Certificate does not have a private key");
            }

            if (!certificate.HasPrivateKey)
            {
                throw new CryptographicException("Certificate does not have a private key");
            }

            // The key algorithm is compared against two resource strings; anything matching
            // neither falls through to the DSA key.
            string keyAlgorithm = certificate.GetKeyAlgorithm();
            if (keyAlgorithm == ResourceStrings.GetString(1336272318))
            {
                return certificate.GetECDsaPrivateKey();
            }

            if (keyAlgorithm == ResourceStrings.GetString(1336272355))
            {
                return certificate.GetRSAPrivateKey();
            }

            // GetDSAPrivateKey returns null for a non-DSA key, so this method can return null for
            // other key types.
            return certificate.GetDSAPrivateKey();
        }
    }
}
