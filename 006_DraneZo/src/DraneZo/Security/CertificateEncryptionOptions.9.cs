using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security.Impl;

namespace DraneZo.Security
{
    /// <summary>
    /// Holds two separate sets of state. The public certificate and private key are filled by the
    /// first five constructors; the recipient list, permissions, algorithm, key length, bytes and
    /// flag only by the last one. The other set stays null or default.
    /// </summary>
    public class CertificateEncryptionOptions
    {
        private readonly IList<X509Certificate2> _recipientCertificates;

        private readonly PdfPermission _permissions;

        private readonly CryptoAlgorithm _cryptoAlgorithm;

        private readonly int _keySize;

        private readonly byte[] _encryptionBytes;

        private readonly bool _available;

        private X509Certificate2 _publicCertificate;

        private AsymmetricAlgorithm _privateKey;

        /// <summary>
        /// Ctor with parameters.
        /// </summary>
        /// <param name="publicCertificatePath">The path to the public certificate.</param>
        /// <param name="pfxPath">The path to the pfx file.</param>
        /// <param name="pfxPassword">The password of the pfx file.</param>
        public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
        {
            // The certificate is loaded first, so a missing or unreadable certificate file fails
            // before the pfx is opened.
            SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            
            var certificateContainer = new CertificateContainer(pfxPath, pfxPassword);
            // A pfx without a private key is rejected here, at construction, instead of failing
            // later when a document is decrypted.
            if (certificateContainer.PrivateKey == null)
            {
                throw new CryptographicException(ResourceStrings.GetString(644517635));
            }

            SetPrivateKey(certificateContainer.PrivateKey);
        }

        /// <summary>
        /// Ctor with parameters.
        /// </summary>
        /// <param name="publicCertificatePath">The path to the public certificate.</param>
        /// <param name="storeName">The StoreName that is used when a certificate store is opened or created.</param>
        /// <param name="storeLocation">The StoreLocation that is used to specify where the X509Certificate2 is stored in the store.</param>
        public CertificateEncryptionOptions(string publicCertificatePath,
            StoreName storeName = StoreName.My,
            StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            // The public certificate must be set before the lookup, because the search compares
            // against GetPublicCertificate() rather than its parameter.
            SetPrivateKey(FindPrivateKeyRelatedToPublicCertificate(GetPublicCertificate(), storeName, storeLocation));
        }

        /// <summary>
        /// Ctor with parameters.
        /// </summary>
        /// <param name="publicCertificate">The public certificate.</param>
        /// <param name="storeName">The StoreName that is used when a certificate store is opened or created.</param>
        /// <param name="storeLocation">The StoreLocation that is used to specify where the X509Certificate2 is stored in the store.</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate,
            StoreName storeName = StoreName.My,
            StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            SetPublicCertificate(publicCertificate);
            // Same order as above: set the certificate first, then search the store for its key.
            SetPrivateKey(FindPrivateKeyRelatedToPublicCertificate(publicCertificate, storeName, storeLocation));
        }

        /// <summary>
        /// Ctor with parameters.
        /// </summary>
        /// <param name="publicCertificate">The public certificate.</param>
        /// <param name="pfxPath">The path to the pfx file.</param>
        /// <param name="pfxPassword">The password of the pfx file.</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
        {
            SetPublicCertificate(publicCertificate);

            var certificateContainer = new CertificateContainer(pfxPath, pfxPassword);
            if (certificateContainer.PrivateKey == null)
            {
                throw new CryptographicException(ResourceStrings.GetString(644517635));
            }

            SetPrivateKey(certificateContainer.PrivateKey);
        }

        /// <summary>
        /// Ctor with parameters.
        /// </summary>
        /// <param name="publicCertificate">The public certificate.</param>
        /// <param name="privateKey">The private key.</param>
        internal CertificateEncryptionOptions(X509Certificate2 publicCertificate, AsymmetricAlgorithm privateKey)
        {
            SetPublicCertificate(publicCertificate);
            SetPrivateKey(privateKey);
        }

        /// <summary>
        /// References are stored as given; the list and byte array are not copied, so later changes
        /// by the caller are visible here.
        /// </summary>
        internal CertificateEncryptionOptions(
            IList<X509Certificate2> recipientCertificates,
            PdfPermission permissions,
            CryptoAlgorithm cryptoAlgorithm,
            int keyLengthIfAny,
            byte[] encryptionBytes,
            bool isAvailable)
        {
            _recipientCertificates = recipientCertificates;
            _permissions = permissions;
            _cryptoAlgorithm = cryptoAlgorithm;
            _keySize = keyLengthIfAny;
            _encryptionBytes = encryptionBytes;
            _available = isAvailable;
        }

        /// <summary>
        /// Gets public certificates.
        /// </summary>
        internal IList<X509Certificate2> GetCertificates()
        {
            return _recipientCertificates;
        }

        /// <summary>
        /// Gets permissions.
        /// </summary>
        internal PdfPermission GetPermissions()
        {
            return _permissions;
        }

        /// <summary>
        /// Gets crypto algorithm.
        /// </summary>
        internal CryptoAlgorithm GetAlgorithm()
        {
            return _cryptoAlgorithm;
        }

        /// <summary>
        /// Gets key size.
        /// </summary>
        internal int GetKeyLength()
        {
            return _keySize;
        }

        /// <summary>
        /// Gets encryption bytes.
        /// </summary>
        internal byte[] GetFileId()
        {
            return _encryptionBytes;
        }

        /// <summary>
        /// Gets the availability flag.
        /// </summary>
        internal bool GetEncryptMetadata()
        {
            // Returns the isAvailable flag given to the constructor.
            return _available;
        }

        /// <summary>
        /// Gets the public certificate.
        /// </summary>
        internal X509Certificate2 GetPublicCertificate()
        {
            return _publicCertificate;
        }

        private void SetPublicCertificate(X509Certificate2 publicCertificate)
        {
            _publicCertificate = publicCertificate;
        }

        /// <summary>
        /// Gets the private key to decrypt documents.
        /// </summary>
        internal AsymmetricAlgorithm GetPrivateKey()
        {
            return _privateKey;
        }

        /// <summary>
        /// Sets the private key to decrypt documents.
        /// </summary>
        /// <param name="privateKey"></param>
        private void SetPrivateKey(AsymmetricAlgorithm privateKey)
        {
            _privateKey = privateKey;
        }

        /// <summary>
        /// Opens the store read-only and takes the first certificate with a matching thumbprint
        /// that also has a private key. The store is closed in finally, even when enumeration
        /// throws.
        /// </summary>
        private AsymmetricAlgorithm FindPrivateKeyRelatedToPublicCertificate(X509Certificate2 publicCertificate,
            StoreName storeName,
            StoreLocation storeLocation)
        {
            X509Certificate2 privateCertificate = null;
            var store = new X509Store(storeName, storeLocation);

            try
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (var certificate in store.Certificates)
                {
                    // Ordinal string comparison of thumbprints; a match without a private key is
                    // skipped and the search continues.
                    if (certificate.Thumbprint == GetPublicCertificate().Thumbprint
                        && certificate.HasPrivateKey)
                    {
                        privateCertificate = certificate;
                        break;
                    }
                }
            }
            finally
            {
                store.Close();
            }

            // When no certificate matched, privateCertificate is still null and CreatePrivateKey
            // throws.
            return CreatePrivateKey(privateCertificate);
        }        

        /// <summary>
        /// A null certificate or one without a private key throws the same CryptographicException.
        /// The key algorithm is checked against two known names, giving an ECDsa or an RSA key; any
        /// other value falls through to the DSA accessor.
        /// </summary>
        private AsymmetricAlgorithm CreatePrivateKey(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new CryptographicException(ResourceStrings.GetString(644517635));
            }

            if (!certificate.HasPrivateKey)
            {
                throw new CryptographicException(ResourceStrings.GetString(644517635));
            }

            var keyAlgorithm = certificate.GetKeyAlgorithm();
            if (keyAlgorithm == ResourceStrings.GetString(644521400))
            {
                return certificate.GetECDsaPrivateKey();
            }

            if (keyAlgorithm == ResourceStrings.GetString(644521325))
            {
                return certificate.GetRSAPrivateKey();
            }

            return certificate.GetDSAPrivateKey();
        }
    }
}
