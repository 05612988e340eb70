/*
 * Digital signature settings and checks: digest and signing hash algorithms with getters and
 * setters, a reason, a location and a detached flag, OCSP responses gathered from a stream, and
 * Verify overloads reporting a ValidationResult, one of them against a given X509Certificate2.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Security;

internal interface ISignatureOptions {
    DigestHashAlgorithm DigestAlgorithm();
    void DigestAlgorithm(DigestHashAlgorithm algorithm);
    string Reason();
    string Location();
    bool IsDetached();
    SignHash SignHashAlgorithm();
    void SignHashAlgorithm(SignHash signHash);
    IList<List<byte[]>> GetOcspResponses(Stream stream, string password, OcspSettings settings);
    bool Verify(byte[] data, ValidationOptions options, out ValidationResult result);
    bool Verify(byte[] data, X509Certificate2 certificate, ValidationOptions options, out ValidationResult result);
    SignatureAlgorithmInfo GetSignatureAlgorithmInfo();
}
