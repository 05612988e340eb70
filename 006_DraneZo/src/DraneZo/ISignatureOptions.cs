/*
 * Signature settings and checks: a digest hash algorithm and sign hash that can each be read and
 * set, the signer name and reason, OCSP response retrieval from a stream, and validation of
 * signature bytes with or without an explicit X.509 certificate.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Forms;

namespace DraneZo
{
    internal interface ISignatureOptions
    {
        DigestHashAlgorithm GetHashAlgorithm();
        void SetHashAlgorithm(DigestHashAlgorithm algorithm);

        string GetSignerName();

        string GetReason();

        /// <summary>
        /// IsReasonSet lets callers tell whether a reason was provided, separate from whatever
        /// GetReason returns.
        /// </summary>
        bool IsReasonSet();

        SignHash GetSignHash();

        void SetSignHash(SignHash signHash);
        global::System.Collections.Generic.IList<global::System.Collections.Generic.List<byte[]>> GetOcspResponses(System.IO.Stream stream, string name, DraneZo.OcspSettings settings);
        /// <summary>
        /// Validation returns a bool and also hands back a detailed result through the out
        /// parameter.
        /// </summary>
        bool Validate(byte[] signature, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
        bool Validate(byte[] signature, X509Certificate2 certificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
        DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
    }
}
