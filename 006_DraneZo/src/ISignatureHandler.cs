/*
 * Digital-signature contract with a settable digest algorithm and sign hash, the signer name and
 * reason, a signed state, algorithm info, fetching OCSP responses from a stream, and validation of
 * signature bytes.
 */
using DraneZo.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.IO;
using DraneZo.Security;

internal interface ISignatureHandler
{
    DraneZo.DigestHashAlgorithm GetHashAlgorithm();
    void SetHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);
    string GetSignerName();
    string GetReason();
    bool IsSigned();
    DraneZo.Forms.SignHash GetSignHash();
    void SetSignHash(DraneZo.Forms.SignHash signHash);
    System.Collections.Generic.IList<System.Collections.Generic.List<byte[]>> FetchOcspResponses(System.IO.Stream stream, string name, DraneZo.OcspSettings settings);
    bool Validate(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    /// <summary>
    /// Takes the same arguments as the other overload plus an explicit X.509 certificate, and both
    /// report details through result.
    /// </summary>
    bool Validate(byte[] data, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}
