/*
 * Holds the key material for certificate-based PDF encryption in one of two shapes. The public
 * constructors load a public certificate and pair it with a private key, either read from a PFX
 * file through PfxParser or found in a certificate store by matching thumbprint;
 * GetPublicCertificate and GetPrivateKey expose that pair. The six-argument internal constructor
 * instead stores a recipient certificate list, a key object, an algorithm, a size, a byte array
 * and a flag, which the internal getters return unchanged. Each constructor fills only its own
 * group of fields, so the getters of the other group return null or their default values.
 */
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides options for certificate encryption of PDF documents.
    /// </summary>
    /// <remarks>
    /// Use this class to supply your certificate ingtp encryption logic y encoding and linking with other objects of PDF structure.
    /// </remarks>
    public class CertificateEncryptionOptions
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of a <see cref="CertificateEncryptionOptions"/>.
        /// </summary>
        /// <param name="publicCertificatePath">Path to public certificate.</param>
        /// <param name="pfxPath">Path to PFX file.</param>
        /// <param name="pfxPassword">PFX password.</param>
        public CertificateEncryptionOptions(string publicCertificatePath, string pfxPath, string pfxPassword)
        {
            SetPublicKey(new X509Certificate2(publicCertificatePath));
            // The PFX file is parsed with the given password; a null CspKey means no private key
            // came out of it, and the constructor throws rather than leaving the options with a
            // public key but no private key.
            var csp = new PfxParser(pfxPath, pfxPassword);
            if (csp.CspKey == null)
                throw new CryptographicException("No private key found.");

            SetPrivateKey(csp.CspKey);
        }

        /// <summary>
        /// Initializes a new instance of a <see cref="CertificateEncryptionOptions"/>.
        /// </summary>
        /// <param name="publicCertificatePath">Path to public certificate.</param>
        /// <param name="storeName">Certificate store name.</param>
        /// <param name="storeLocation">Certificate store location.</param>
        public CertificateEncryptionOptions(string publicCertificatePath, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            // The public key must be set first, because AcquirePrivateKey matches store entries
            // against the thumbprint of GetPublicCertificate(), not against its cert argument.
            this.SetPublicKey(new X509Certificate2(publicCertificatePath));
            SetPrivateKey(AcquirePrivateKey(this.GetPublicCertificate(), storeName, storeLocation));
        }

        /// <summary>
        /// Initializes a new instance of a <see cref="CertificateEncryptionOptions"/>.
        /// </summary>
        /// <param name="publicCertificate">Certificate.</param>
        /// <param name="storeName">Certificate store name.</param>
        /// <param name="storeLocation">Certificate store location.</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.CurrentUser)
        {
            // Same order as above: the certificate is stored before the store lookup that reads it
            // back through GetPublicCertificate().
            this.SetPublicKey(publicCertificate);
            SetPrivateKey(AcquirePrivateKey(publicCertificate, storeName, storeLocation));
        }

        /// <summary>
        /// Initializes a new instance of a <see cref="CertificateEncryptionOptions"/>.
        /// </summary>
        /// <param name="publicCertificate">Certificate.</param>
        /// <param name="pfxPath">Path to PFX file.</param>
        /// <param name="pfxPassword">PFX password.</param>
        public CertificateEncryptionOptions(X509Certificate2 publicCertificate, string pfxPath, string pfxPassword)
        {
            this.SetPublicKey(publicCertificate);
            // Same PFX path as the first constructor; a PFX without a usable key raises
            // CryptographicException before any private key is set.
            var csp = new PfxParser(pfxPath, pfxPassword);
            if (csp.CspKey == null)
                throw new CryptographicException("No private key found.");

            SetPrivateKey(csp.CspKey);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Recipient-mode state, assigned only by the six-argument internal constructor; the list
        /// and byte array are kept by reference, so later changes by the caller show through the
        /// getters.
        /// </summary>
        private readonly IList<X509Certificate2> _recipientCertificates;
        private readonly ICryptoKey _recipientIdentifier;
        private readonly CryptoAlgorithm _algorithm;
        private readonly int _algorithmSizeParameter;
        private readonly byte[] _encryptionSalt;
        private readonly bool _include7_21_0Change;

        /// <summary>
        /// Key-pair state, written only through SetPublicKey and SetPrivateKey during construction.
        /// </summary>
        private X509Certificate2 _keyCertificate;
        private AsymmetricAlgorithm _keyPair;
        #endregion

        #region Internal Ctors
        /// <summary>
        /// Builds options from a certificate and key that are already loaded, without touching
        /// files or certificate stores.
        /// </summary>
        internal CertificateEncryptionOptions(X509Certificate2 keyCertificate, AsymmetricAlgorithm keyPair)
        {
            this.SetPublicKey(keyCertificate);
            this.SetPrivateKey(keyPair);
        }

        internal CertificateEncryptionOptions(IList<X509Certificate2> recipientCertificate, ICryptoKey recipientIdentifier, CryptoAlgorithm algorithm, int algorithmSizeParameter, byte[] encryptionSalt, bool include7_21_0Change)
        {
            this._recipientCertificates = recipientCertificate;
            this._recipientIdentifier = recipientIdentifier;
            this._algorithm = algorithm;
            this._algorithmSizeParameter = algorithmSizeParameter;
            this._encryptionSalt = encryptionSalt;
            this._include7_21_0Change = include7_21_0Change;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// These getters return the recipient-mode fields as stored; GetKeyBytes returns the array
        /// passed as encryptionSalt, and GetEncryptMetadata returns include7_21_0Change.
        /// </summary>
        internal IList<X509Certificate2> GetCertificates()
        {
            return this._recipientCertificates;
        }

        internal ICryptoKey GetEncryptionHandler()
        {
            return this._recipientIdentifier;
        }

        internal CryptoAlgorithm GetAlgorithm()
        {
            return this._algorithm;
        }

        internal int GetKeySize()
        {
            return this._algorithmSizeParameter;
        }

        internal byte[] GetKeyBytes()
        {
            return this._encryptionSalt;
        }

        internal bool GetEncryptMetadata()
        {
            return this._include7_21_0Change;
        }
        #endregion

        #region Public Methods of Encryption
        internal X509Certificate2 GetPublicCertificate()
        {
            return this._keyCertificate;
        }

        private void SetPublicKey(X509Certificate2 value)
        {
            this._keyCertificate = value;
        }
        internal AsymmetricAlgorithm GetPrivateKey()
        {
            return this._keyPair;
        }

        private void SetPrivateKey(AsymmetricAlgorithm value)
        {
            this._keyPair = value;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Opens the store read-only and takes the first certificate whose thumbprint equals the
        /// stored public certificate's and which has a private key; the finally block closes the
        /// store even if enumeration throws. When nothing matches, t stays null and
        /// ExtractPrivateKey throws.
        /// </summary>
        private AsymmetricAlgorithm AcquirePrivateKey(X509Certificate2 cert, StoreName name, StoreLocation location)
        {
            X509Certificate2 t = null;
            var store = new X509Store(name, location);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 x in store.Certificates)
                {
                    if (x.Thumbprint == GetPublicCertificate().Thumbprint && x.HasPrivateKey)
                    {
                        t = x;
                        break;
                    }
                }
            }
            finally
            {
                store.Close();
            }
            return ExtractPrivateKey(t);
        }

        /// <summary>
        /// Gets the RSA Private Key.
        /// </summary>
        private AsymmetricAlgorithm ExtractPrivateKey(X509Certificate2 t)
        {
            // A missing certificate and one without a private key raise the same message, so a
            // caller cannot tell a store miss from a match that lacks its key.
            if (t == null)
                throw new CryptographicException("No private key found.");
            if (t.HasPrivateKey == false)
                throw new CryptographicException("No private key found.");
            var tmp = t.GetKeyAlgorithm();
            switch (tmp)
            {
                case AsposeOids.Asn.FullRsaEncryption:
                    return t.GetECDsaPrivateKey();
                case AsposeOids.Asn.FullECPublicKey:
                    return t.GetRSAPrivateKey();
                // Key algorithms matching neither OID fall back to the certificate's PrivateKey
                // property.
                default:
                    return t.PrivateKey;
            }
        }
        #endregion
    }
}
