using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security
{

    /// <summary>
    /// Certificate encryption options.
    /// </summary>
    public class CertificateEncryptionOptions
    {
        /// <summary>
        /// The fields form two groups. The recipient group (recipients to encryptMetadata) is set
        /// only by the six-argument internal constructor. The certificate and private key are set
        /// only by the other constructors. Whichever group a constructor does not set keeps its
        /// default of null, 0 or false.
        /// </summary>
        private readonly IList<X509Certificate2> recipients;
        private readonly PdfPermission permissions;
        private readonly CryptoAlgorithm algorithm;
        private readonly int keyLength;
        private readonly byte[] documentId;
        private readonly bool encryptMetadata;
        private X509Certificate2 certificate;
        private AsymmetricAlgorithm privateKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateEncryptionOptions"/> class .
        /// </summary>
        /// <param name="publicCertificatePath">Path to the certificate (X509) to be added to document.</param>
        /// <param name="pfxPath">Path to the pfx file with private key.</param>
        /// <param name="pfxPassword">Password for the pfx file.</param>
        public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
        {
            // The certificate file is loaded first, so a bad certificate path throws before the
            // pfx file is opened.
            setCertificate(new X509Certificate2(publicCertificatePath));
            var pfxLoader = new PfxLoader(pfxPath, pfxPassword);
            // A pfx without a private key is reported as a CryptographicException here rather than
            // leaving privateKey null.
            if (pfxLoader.m_PrivateKey == null)
            {
                throw new CryptographicException(ExceptionMessages.UnableToFindCertificatePrivateKey);
            }

            setPrivateKey(pfxLoader.m_PrivateKey);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateEncryptionOptions"/> class .
        /// </summary>
        /// <param name="publicCertificatePath">Path to the certificate (X509) to be added to document.</param>
        /// <param name="storeName">Name of the store.</param>
        /// <param name="storeLocation">Location of the store.</param>
        public CertificateEncryptionOptions(string publicCertificatePath,
            StoreName storeName = StoreName.My,
            StoreLocation storeLocation = StoreLocation.CurrentUser)

        {
            setCertificate(new X509Certificate2(publicCertificatePath));
            // With the default arguments, the key is searched for in the current user's personal
            // store.
            setPrivateKey(getPrivateKeyFromStore(GetPublicCertificate(), storeName, storeLocation));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateEncryptionOptions"/> class .
        /// </summary>
        /// <param name="publicCertificate">Certificate (X509) to be added to document.</param>
        /// <param name="storeName">Name of the store.</param>
        /// <param name="storeLocation">Location of the store.</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate,
            StoreName storeName = StoreName.My,
            StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            setCertificate(publicCertificate);
            setPrivateKey(getPrivateKeyFromStore(publicCertificate, storeName, storeLocation));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateEncryptionOptions"/> class .
        /// </summary>
        /// <param name="publicCertificate">Certificate (X509) to be added to document.</param>
        /// <param name="pfxPath">Path to the pfx file with private key.</param>
        /// <param name="pfxPassword">The password for the pfx file.</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
        {
            setCertificate(publicCertificate);
            var pfxLoader = new PfxLoader(pfxPath, pfxPassword);
            if (pfxLoader.m_PrivateKey == null)
            {
                throw new CryptographicException(ExceptionMessages.UnableToFindCertificatePrivateKey);
            }

            setPrivateKey(pfxLoader.m_PrivateKey);
        }

        /// <summary>
        /// Neither argument is checked, and null values are stored as given.
        /// </summary>
        internal CertificateEncryptionOptions(X509Certificate2 certificate, AsymmetricAlgorithm privateKey)
        {
            setCertificate(certificate);
            setPrivateKey(privateKey);
        }

        /// <summary>
        /// recipients and documentId are stored by reference. Later changes the caller makes to the
        /// list or the array are visible through the getters.
        /// </summary>
        internal CertificateEncryptionOptions(IList<X509Certificate2> recipients,
            PdfPermission permissions,
            CryptoAlgorithm algorithm, int keyLength,
            byte[] documentId,
            bool encryptMetadata)
        {
            this.recipients = recipients;
            this.permissions = permissions;
            this.algorithm = algorithm;
            this.keyLength = keyLength;
            this.documentId = documentId;
            this.encryptMetadata = encryptMetadata;
        }

        internal IList<X509Certificate2> GetRecipientCertificates()
        {
            return this.recipients;
        }

        internal PdfPermission GetPermissions()
        {
            return this.permissions;
        }

        internal CryptoAlgorithm GetAlgorithm()
        {
            return this.algorithm;
        }

        internal int GetKeyLength()
        {
            return this.keyLength;
        }

        internal byte[] GetDocumentId()
        {
            return this.documentId;
        }

        internal bool GetEncryptMetadata()
        {
            return this.encryptMetadata;
        }

        internal X509Certificate2 GetPublicCertificate()
        {
            return this.certificate;
        }

        private void setCertificate(X509Certificate2 certificate)
        {
            this.certificate = certificate;
        }

        internal AsymmetricAlgorithm GetPrivateKey()
        {
            return this.privateKey;
        }

        private void setPrivateKey(AsymmetricAlgorithm privateKey)
        {
            this.privateKey = privateKey;
        }

        private AsymmetricAlgorithm getPrivateKeyFromStore(X509Certificate2 publicCertificate,
            StoreName storeName,
            StoreLocation storeLocation)
        {
            X509Certificate2 cert = null;

            // The store is opened read-only. Close in the finally block runs even if Open or the
            // enumeration throws.
            var store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadOnly);

                foreach (var certificate in store.Certificates)
                {
                    // The match reads the stored certificate, so setCertificate must run before
                    // this method. A store entry with the same thumbprint but no private key is
                    // skipped, and the first entry that has a key wins.
                    if (certificate.Thumbprint == GetPublicCertificate().Thumbprint)
                    {
                        if (certificate.HasPrivateKey)
                        {
                            cert = certificate;
                            break;
                        }
                    }
                }
            }
            finally
            {
                store.Close();
            }

            // cert is still null when nothing matched, and getPrivateKey turns that into an
            // exception.
            return getPrivateKey(cert);
        }

        private AsymmetricAlgorithm getPrivateKey(X509Certificate2 publicCertificate)
        {
            // A missing certificate and a certificate without a private key both raise the same
            // CryptographicException.
            if (publicCertificate == null)
            {
                throw new CryptographicException(ExceptionMessages.UnableToFindCertificatePrivateKey);
            }

            if (!publicCertificate.HasPrivateKey)
            {
                throw new CryptographicException(ExceptionMessages.UnableToFindCertificatePrivateKey);
            }

            return (AsymmetricAlgorithm)publicCertificate.GetECDsaPrivateKey() ?? publicCertificate.PrivateKey;
        }
    }
}
