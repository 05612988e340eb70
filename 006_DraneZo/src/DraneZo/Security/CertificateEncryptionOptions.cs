/*
 * Gathers the inputs for certificate-based encryption in one of two shapes. The public
 * constructors pair a public certificate, read from a file path or passed in, with a private key.
 * That key comes either from a PFX file through PfxCertificateLoader or from an X509 certificate
 * store. The internal list constructor instead stores recipient certificates together with
 * settings, algorithm, key length, secret and a metadata flag. The store path runs FindPrivateKey
 * to find a match by thumbprint, then GetPrivateKeyFromCertificate to choose ECDsa, RSA or DSA
 * extraction, and internal getters hand the stored values to the rest of the library.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security
{
    /// <include file='Doc/en/DraneZo.Security.CertificateEncryptionOptions.xml' path='Docs/members/class[@name="CertificateEncryptionOptions"]/*' />
    public class CertificateEncryptionOptions
    {
        /// <summary>
        /// These six fields are assigned only by the list constructor; the other constructors leave
        /// them null, zero or false.
        /// </summary>
        private readonly IList<X509Certificate2> certificates;
        private readonly EncryptionSettings settings;
        private readonly CryptoAlgorithm algorithm;
        private readonly int keyLength;
        private readonly byte[] secret;
        private readonly bool encryptMetadata;
        /// <summary>
        /// Set by every constructor except the list one, which leaves both null.
        /// </summary>
        private X509Certificate2 publicCertificate;
        private AsymmetricAlgorithm privateKey;

        /// <include file='Doc/en/DraneZo.Security.CertificateEncryptionOptions.xml' path='Docs/members/constructor[@name="M:DraneZo.Security.CertificateEncryptionOptions.#ctor(System.String,System.String,System.String)"]/*' />
        public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
        {
            // Loading from the path throws a CryptographicException when the file cannot be read
            // as a certificate.
            this.SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            PfxCertificateLoader certificateWithKey = new PfxCertificateLoader(pfxPath, pfxPassword);
            // A PFX without a private key is refused here rather than leaving privateKey null.
            if (certificateWithKey.PrivateKey == null)
                throw new CryptographicException(StringResolver.GetString(1581107432));
            this.SetPrivateKey(certificateWithKey.PrivateKey);
        }

        /// <include file='Doc/en/DraneZo.Security.CertificateEncryptionOptions.xml' path='Docs/members/constructor[@name="M:DraneZo.Security.CertificateEncryptionOptions.#ctor(System.String,System.Security.Cryptography.X509Certificates.StoreName,System.Security.Cryptography.X509Certificates.StoreLocation)"]/*' />
        public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            this.SetPublicCertificate(new X509Certificate2(publicCertificatePath));
            // SetPublicCertificate has to run first, because FindPrivateKey matches thumbprints
            // against the stored certificate through GetPublicCertificate.
            this.SetPrivateKey(this.FindPrivateKey(this.GetPublicCertificate(), storeName, storeLocation));
        }

        /// <include file='Doc/en/DraneZo.Security.CertificateEncryptionOptions.xml' path='Docs/members/constructor[@name="M:DraneZo.Security.CertificateEncryptionOptions.#ctor(System.Security.Cryptography.X509Certificates.X509Certificate2,System.Security.Cryptography.X509Certificates.StoreName,System.Security.Cryptography.X509Certificates.StoreLocation)"]/*' />
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            this.SetPublicCertificate(publicCertificate);
            this.SetPrivateKey(this.FindPrivateKey(publicCertificate, storeName, storeLocation));
        }

        /// <include file='Doc/en/DraneZo.Security.CertificateEncryptionOptions.xml' path='Docs/members/constructor[@name="M:DraneZo.Security.CertificateEncryptionOptions.#ctor(System.Security.Cryptography.X509Certificates.X509Certificate2,System.String,System.String)"]/*' />
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
        {
            this.SetPublicCertificate(publicCertificate);
            PfxCertificateLoader certificateWithKey = new PfxCertificateLoader(pfxPath, pfxPassword);
            if (certificateWithKey.PrivateKey == null)
                throw new CryptographicException(StringResolver.GetString(1581107432));
            this.SetPrivateKey(certificateWithKey.PrivateKey);
        }

        /// <summary>
        /// Stores the key as given, with no null check and no store or file lookup.
        /// </summary>
        internal CertificateEncryptionOptions(X509Certificate2 publicCertificate, AsymmetricAlgorithm privateKey)
        {
            this.SetPublicCertificate(publicCertificate);
            this.SetPrivateKey(privateKey);
        }

        internal CertificateEncryptionOptions(IList<X509Certificate2> certificates, EncryptionSettings settings, CryptoAlgorithm algorithm, int keyLength, byte[] secret, bool encryptMetadata)
        {
            this.certificates = certificates;
            this.settings = settings;
            this.algorithm = algorithm;
            this.keyLength = keyLength;
            this.secret = secret;
            this.encryptMetadata = encryptMetadata;
        }

        internal IList<X509Certificate2> GetCertificates() => this.certificates;

        internal EncryptionSettings GetSettings() => this.settings;

        internal CryptoAlgorithm GetAlgorithm() => this.algorithm;

        internal int GetKeyLength() => this.keyLength;

        /// <summary>
        /// Returns the same array that was passed to the constructor, without copying, so changes
        /// made by a caller show up here.
        /// </summary>
        internal byte[] GetSecret() => this.secret;

        internal bool GetEncryptMetadata() => this.encryptMetadata;

        internal X509Certificate2 GetPublicCertificate() => this.publicCertificate;

        private void SetPublicCertificate(X509Certificate2 certificate) => this.publicCertificate = certificate;

        internal AsymmetricAlgorithm GetPrivateKey() => this.privateKey;

        private void SetPrivateKey(AsymmetricAlgorithm key) => this.privateKey = key;

        private AsymmetricAlgorithm FindPrivateKey(
          X509Certificate2 certificate,
          StoreName storeName,
          StoreLocation storeLocation)
        {
            X509Certificate2 certificate2 = null;
            X509Store x509Store = new X509Store(storeName, storeLocation);
            try
            {
                // Read-only access is enough because the store is only searched.
                x509Store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 storeCertificate in x509Store.Certificates)
                {
                    // The first certificate with an equal thumbprint string and a private key
                    // wins. A copy without a key is skipped, so the search goes on.
                    if (storeCertificate.Thumbprint == this.GetPublicCertificate().Thumbprint && storeCertificate.HasPrivateKey)
                    {
                        certificate2 = storeCertificate;
                        break;
                    }
                }
            }
            finally
            {
                // Closing in finally releases the store even when enumeration throws.
                x509Store.Close();
            }
            // If nothing matched, certificate2 is still null and the next call throws.
            return this.GetPrivateKeyFromCertificate(certificate2);
        }

        private AsymmetricAlgorithm GetPrivateKeyFromCertificate(X509Certificate2 certificate)
        {
            if (certificate == null)
                throw new CryptographicException(StringResolver.GetString(1581107432));
            if (!certificate.HasPrivateKey)
                throw new CryptographicException(StringResolver.GetString(1581107432));
            // GetKeyAlgorithm gives the key algorithm identifier as a string, which is compared
            // below against resolved strings.
            string keyAlgorithm = certificate.GetKeyAlgorithm();
            if (keyAlgorithm == StringResolver.GetString(1581106535))
                return ECDsaCertificateExtensions.GetECDsaPrivateKey(certificate);
            if (keyAlgorithm == StringResolver.GetString(1581120186))
                return RSACertificateExtensions.GetRSAPrivateKey(certificate);
            // Any other algorithm falls through to DSA; GetDSAPrivateKey returns null when the
            // certificate holds no DSA key.
            return DSACertificateExtensions.GetDSAPrivateKey(certificate);
        }
    }
}
