/*
 * Holds one of two sets of settings for certificate-based encryption. Either a public certificate
 * is paired with its private key, or a list of certificates comes with a permission, algorithm,
 * key length, extra data and a metadata flag. The public constructors take the certificate from a
 * file or an object. They get the private key from a PFX file through PfxCertificateLoader, or by
 * searching a certificate store for a certificate with the same thumbprint that has a private key.
 * Each constructor fills only one set, and the other keeps its default (null, 0 or false). Values
 * are read through internal getters.
 */
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security
{
    public class CertificateEncryptionOptions
    {
        /// <summary>
        /// These readonly fields are assigned only by the list constructor; the other constructors
        /// leave them at their defaults.
        /// </summary>
        private readonly IList<X509Certificate2> certificates;
        private readonly PdfPermission permission;
        private readonly CryptoAlgorithm algorithm;
        private readonly int keyLength;
        private readonly byte[] extraData;
        private readonly bool encryptMetadata;
        /// <summary>
        /// Set only in constructors through the private setters; the list constructor leaves both
        /// null.
        /// </summary>
        private X509Certificate2 publicCertificate;
        private AsymmetricAlgorithm privateKey;

        /// <summary>
        /// Loads the public certificate from a file and the private key from the PFX file. It
        /// throws a CryptographicException when the loader yields no key.
        /// </summary>
        public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
        {
            SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            PfxCertificateLoader loader = new PfxCertificateLoader(pfxPath, pfxPassword);
            if (loader.bvho == null)
                throw new CryptographicException("unable to find corresponding private certificate");
            SetPrivateKey(loader.bvho);
        }

        /// <summary>
        /// Store lookup that defaults to the current user's personal store. The public certificate
        /// is stored first because FindPrivateKey compares against the stored one.
        /// </summary>
        public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            SetPrivateKey(FindPrivateKey(GetPublicCertificate(), storeName, storeLocation));
        }

        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            SetPublicCertificate(publicCertificate);
            SetPrivateKey(FindPrivateKey(publicCertificate, storeName, storeLocation));
        }

        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
        {
            SetPublicCertificate(publicCertificate);
            PfxCertificateLoader loader = new PfxCertificateLoader(pfxPath, pfxPassword);
            if (loader.bvho == null)
                throw new CryptographicException("unable to find corresponding private certificate");
            SetPrivateKey(loader.bvho);
        }

        /// <summary>
        /// Pairs the given certificate and key directly, with no store or PFX lookup and no null
        /// check.
        /// </summary>
        internal CertificateEncryptionOptions(X509Certificate2 publicCertificate, AsymmetricAlgorithm privateKey)
        {
            SetPublicCertificate(publicCertificate);
            SetPrivateKey(privateKey);
        }

        /// <summary>
        /// List-based setup; the public certificate and the private key remain null.
        /// </summary>
        internal CertificateEncryptionOptions(
          IList<X509Certificate2> certificates,
          PdfPermission permission,
          CryptoAlgorithm algorithm,
          int keyLength,
          byte[] extraData,
          bool encryptMetadata)
        {
            this.certificates = certificates;
            this.permission = permission;
            this.algorithm = algorithm;
            this.keyLength = keyLength;
            this.extraData = extraData;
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

        internal byte[] GetExtraData()
        {
            return extraData;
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
        /// Opens the store read-only and takes the first certificate whose thumbprint equals the
        /// stored public certificate's and that has a private key. The comparison uses
        /// GetPublicCertificate(), not the certificate argument, so SetPublicCertificate must run
        /// first, as every calling constructor does. The store is closed in finally even if opening
        /// or scanning throws. With no match, certificate2 stays null and the next call throws.
        /// </summary>
        private AsymmetricAlgorithm FindPrivateKey(
          X509Certificate2 certificate,
          StoreName storeName,
          StoreLocation storeLocation)
        {
            X509Store x509Store = new X509Store(storeName, storeLocation);
            X509Certificate2 certificate2 = null;
            try
            {
                x509Store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 storeCertificate in x509Store.Certificates)
                {
                    if (storeCertificate.Thumbprint == GetPublicCertificate().Thumbprint && storeCertificate.HasPrivateKey)
                    {
                        certificate2 = storeCertificate;
                        break;
                    }
                }
            }
            finally
            {
                x509Store.Close();
            }
            return GetPrivateKeyFromCertificate(certificate2);
        }

        /// <summary>
        /// Throws a CryptographicException when there is no certificate or it lacks a private key.
        /// Otherwise it picks the key getter by the key algorithm identifier: the EC public key OID
        /// gives ECDsa, rsaEncryption gives RSA, and any other value falls through to the DSA
        /// getter.
        /// </summary>
        private AsymmetricAlgorithm GetPrivateKeyFromCertificate(X509Certificate2 certificate)
        {
            if (certificate == null)
                throw new CryptographicException("unable to find corresponding private certificate");
            if (!certificate.HasPrivateKey)
                throw new CryptographicException("unable to find corresponding private certificate");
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
