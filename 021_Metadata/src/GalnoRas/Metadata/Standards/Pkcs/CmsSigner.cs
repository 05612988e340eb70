using System;
using System.Linq;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Pkcs
{
    /// <summary>
    /// Contains signing information.
    /// </summary>
    public class CmsSigner : CustomPackage
    {
        /// <summary>
        /// Gets an identifier for the certificate that signed the CMS.
        /// </summary>
        public byte[] SignerIdentifier { get { return GetValue(nameof(this.SignerIdentifier)).ToArray<byte>(); } }
        /// <summary>
        /// Setters are internal, so public callers can only read these values.
        /// </summary>
        internal void SetSignerIdentifier(byte[] value) { SetValue(nameof(this.SignerIdentifier), (object)value); }

        /// <summary>
        /// Gets an object identifier for the message digest algorithm used to sign the CMS.
        /// </summary>
        public Oid DigestAlgorithm { get { return GetValue(nameof(this.DigestAlgorithm)).ToClass<Oid>(); } }
        internal void SetDigestAlgorithm(Oid value) { SetValue(nameof(this.DigestAlgorithm), (object)value); }

        /// <summary>
        /// Gets a collection of signed attributes.
        /// </summary>
        public CmsAttribute[] SignedAttributes { get { return GetValue(nameof(this.SignedAttributes)).ToArray<CmsAttribute>(); } }
        internal void SetSignedAttributes(CmsAttribute[] value) { SetValue(nameof(this.SignedAttributes), (object)value); }

        /// <summary>
        /// Gets an object identifier that specifies the algorithm that the signer used to sign the CMS.
        /// </summary>
        public Oid SignatureAlgorithm { get { return GetValue(nameof(this.SignatureAlgorithm)).ToClass<Oid>(); } }
        internal void SetSignatureAlgorithm(Oid value) { SetValue(nameof(this.SignatureAlgorithm), (object)value); }

        /// <summary>
        /// Gets a signature for the CMS.
        /// </summary>
        public string SignatureValue { get { return GetValue(nameof(this.SignatureValue)).ToString(); } }
        internal void SetSignatureValue(string value) { SetValue(nameof(this.SignatureValue), (object)value); }

        /// <summary>
        /// Gets a collection of unsigned attributes.
        /// </summary>
        public CmsAttribute[] UnsignedAttributes { get { return GetValue(nameof(this.UnsignedAttributes)).ToArray<CmsAttribute>(); } }
        internal void SetUnsignedAttributes(CmsAttribute[] value) { SetValue(nameof(this.UnsignedAttributes), (object)value); }

        /// <summary>
        /// Gets the local date and time when the document was signed.
        /// </summary>
        public DateTime? SigningTime
        {
            get
            {
                // The first signed attribute whose object identifier matches the signing-time
                // identifier decides, and its value is parsed as a date.
                foreach (CmsAttribute attribute in SignedAttributes)
                {
                    // The identifier is compared as an exact dotted string.
                    if (attribute.Oid.Value == "1.2.840.113549.1.9.5") // szOID_RSA_signingTime
                        return ValueConverter.ParseDate(attribute.Value);
                }
                // Null when no such attribute exists, including when there are no signed
                // attributes.
                return null;
            }
        }
    }
}
