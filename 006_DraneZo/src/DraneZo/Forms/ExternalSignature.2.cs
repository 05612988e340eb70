using System;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents external signature.
    /// </summary>
    public class ExternalSignature : Signature
    {
        /// <summary>
        /// Certificate for validation of the signature
        /// </summary>
        public readonly X509Certificate2 Certificate;

        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Forms.ExternalSignature" /> with detached signature.
        /// </summary>
        /// <param name="certificate">Certificate</param>
        /// <param name="digestHashAlgorithm">Algorithm of hash function applied to main digest</param>
        public ExternalSignature(X509Certificate2 certificate, DigestHashAlgorithm digestHashAlgorithm)
        {
            // The certificate is stored as given, with no null check.
            Certificate = certificate;
            ExternalSignature externalSignature = this;
            // Overloads that take a digest algorithm are always detached.
            var pkcs7ExternalSigned = new PkcsSignatureBuilder(true);
            pkcs7ExternalSigned.SetDigestAlgorithm(digestHashAlgorithm);
            externalSignature.signatureContext = pkcs7ExternalSigned;
        }

        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Forms.ExternalSignature" /> with either detached or non-detached signature.
        /// </summary>
        /// <param name="certificate">Certificate</param>
        /// <param name="detached">Detach the main signature (certificate encoded as PKCS#7/CMS signed data).</param>
        public ExternalSignature(X509Certificate2 certificate, bool detached)
        {
            Certificate = certificate;
            // The bool overloads leave the builder's digest algorithm unchanged.
            signatureContext = new PkcsSignatureBuilder(detached);
        }

        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Forms.ExternalSignature" /> with either detached or non-detached signature.
        /// </summary>
        /// <param name="base64">Base64 encoded DER form of the X.509 certificate</param>
        /// <param name="detached">Detach the main signature (certificate encoded as PKCS#7/CMS signed data).</param>
        public ExternalSignature(string base64, bool detached)
        {
            // Convert.FromBase64String throws FormatException on invalid Base64 and
            // ArgumentNullException on null. X509Certificate2 throws CryptographicException when
            // the bytes are not a certificate.
            Certificate = new X509Certificate2(Convert.FromBase64String(base64));
            signatureContext = new PkcsSignatureBuilder(detached);
        }

        /// <summary>
        /// Creates an instance of <see cref="T:DraneZo.Forms.ExternalSignature" /> with detached signature.
        /// </summary>
        /// <param name="base64">Base64 encoded DER form of the X.509 certificate</param>
        /// <param name="digestHashAlgorithm">Algorithm of hash function applied to main digest</param>
        public ExternalSignature(string base64, DigestHashAlgorithm digestHashAlgorithm)
        {
            Certificate = new X509Certificate2(Convert.FromBase64String(base64));
            ExternalSignature externalSignature = this;
            // Always detached, with the digest algorithm set before the builder becomes this
            // signature's context.
            var pkcs7ExternalSigned = new PkcsSignatureBuilder(true);
            pkcs7ExternalSigned.SetDigestAlgorithm(digestHashAlgorithm);
            externalSignature.signatureContext = pkcs7ExternalSigned;
        }
    }
}
