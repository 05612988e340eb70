/*
 * Digital signature details: digest algorithm and signing hash (both readable and settable),
 * reason, location, validity, and algorithm info. It can also fetch OCSP responses from a stream
 * and validate signed bytes against options, optionally with an owner certificate.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Forms;

internal interface ISignatureInfo
{
    DigestHashAlgorithm DigestAlgorithm();
    void DigestAlgorithm(DigestHashAlgorithm p0);

    string SignatureReason();
    string SignatureLocation();

    bool IsValidSignature();

    SignHash SignatureHash();
    void SignatureHash(SignHash p0);

    IList<List<byte[]>> FetchOcspResponses(Stream p0, string p1, OcspSettings p2);

    /// <summary>
    /// Both overloads return a success flag and report details through the out ValidationResult.
    /// </summary>
    bool ValidateSignature(
        byte[] signedBytes,
        DraneZo.Security.ValidationOptions options,
        out DraneZo.Security.ValidationResult result
    );
    bool ValidateSignature(
        byte[] signedBytes,
        System.Security.Cryptography.X509Certificates.X509Certificate2 owner,
        DraneZo.Security.ValidationOptions options,
        out DraneZo.Security.ValidationResult result
    );

    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}
