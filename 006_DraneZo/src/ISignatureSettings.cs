/*
 * Contract for signing settings. The digest algorithm and the sign hash each have a getter and a
 * setter, while the reason, the location and the visibility are only read. Signatures are
 * validated with or without an explicit X.509 certificate.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Security;

internal interface ISignatureSettings
{
    DigestHashAlgorithm GetDigestAlgorithm();
    void SetDigestAlgorithm(DigestHashAlgorithm algorithm);
    string GetReason();
    string GetLocation();
    bool IsVisible();
    SignHash GetSignHash();
    void SetSignHash(SignHash signHash);
    /// <summary>
    /// Returns a list of byte-array lists, taking a stream, a field name and OCSP settings.
    /// </summary>
    IList<List<byte[]>> FetchOcspResponses(Stream stream, string fieldName, OcspSettings settings);
    /// <summary>
    /// Both overloads return a bool and pass details back through an out ValidationResult. The
    /// second overload also takes an X509Certificate2.
    /// </summary>
    bool ValidateSignature(byte[] signature, ValidationOptions options, out ValidationResult result);
    bool ValidateSignature(byte[] signature, X509Certificate2 certificate, ValidationOptions options, out ValidationResult result);
    SignatureAlgorithmInfo GetSignatureAlgorithmInfo();
}
