/*
 * Declares signing settings: hash algorithm, reason, location, appearance and sign hash. It also
 * fetches OCSP responses from a password-protected stream and validates signed bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

internal interface ISignatureOptions
{
    DraneZo.DigestHashAlgorithm GetHashAlgorithm();
    void SetHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);
    string GetReason();
    string GetLocation();
    bool HasAppearance();
    DraneZo.Forms.SignHash GetSignHash();
    void SetSignHash(DraneZo.Forms.SignHash signHash);
    IList<List<byte[]>> FetchOcspResponses(Stream stream, string password, DraneZo.OcspSettings settings);
    /// <summary>
    /// The two Validate overloads differ only in an explicit certificate, and both return details
    /// through the out result.
    /// </summary>
    bool Validate(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    bool Validate(byte[] data, X509Certificate2 certificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}
