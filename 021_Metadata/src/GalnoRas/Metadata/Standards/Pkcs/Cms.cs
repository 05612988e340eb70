using System;
using System.Linq;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Signing;

namespace GalnoRas.Metadata.Standards.Pkcs
{
    /// <summary>
    /// Contains data related to the ASN.1 PKCS #7 CMS digital signature.
    /// </summary>
    public class Cms : DigitalSignature
    {
        /// <summary>
        /// Gets an object identifiers of the message digest algorithms supported by signers.
        /// </summary>
        public Oid[] DigestAlgorithms { get { return GetValue(nameof(DigestAlgorithms)).ToArray<Oid>(); } }
        internal void SetDigestAlgorithms(Oid[] digestAlgorithms) { SetValue(nameof(DigestAlgorithms), (object)digestAlgorithms); }

        /// <summary>
        /// Gets the inner content of the CMS.
        /// </summary>
        public CmsEncapsulatedContent EncapsulatedContent { get { return GetValue(nameof(EncapsulatedContent)).ToClass<CmsEncapsulatedContent>(); } }
        internal void SetEncapsulatedContent(CmsEncapsulatedContent content) { SetValue(nameof(EncapsulatedContent), (object)content); }

        /// <summary>
        /// Gets the certificates available to the application to help build a certificate chain.
        /// </summary>
        public CmsCertificate[] Certificates { get { return GetValue(nameof(Certificates)).ToArray<CmsCertificate>(); } }
        internal void SetCertificates(CmsCertificate[] value) { SetValue(nameof(Certificates), (object)value); }

        /// <summary>
        /// Gets the collection of signing information.
        /// </summary>
        public CmsSigner[] Signers { get { return GetValue(nameof(Signers)).ToArray<CmsSigner>(); } }
        internal void SetSigners(CmsSigner[] value) { SetValue(nameof(Signers), (object)value); }

        /// <summary>
        /// Gets a date indicating when a CMS was signed.
        /// </summary>
        /// <value>
        /// A value containing the date and time locally.
        /// If no signing time is found in signers, <see cref="DateTime.MinValue"/> is returned.
        /// </value>
        public override DateTime SignTime
        {
            get
            {
                // The first signer that has a signing time decides, in the order of Signers. Later
                // signers are not checked.
                foreach (var signer in Signers)
                {
                    if (signer.SigningTime.HasValue)
                        return signer.SigningTime.Value;
                }
                // MinValue stands for "no time found", including when there are no signers, so
                // callers must compare against it rather than test for null.
                return DateTime.MinValue;
            }
        }
    }
}
