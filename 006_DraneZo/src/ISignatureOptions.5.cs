/*
 * Describes signing settings and checks: a replaceable digest algorithm and custom SignHash, a
 * read-only name, sub-filter and detached flag, certificate chains built from a certificate
 * stream, and two Verify overloads returning a ValidationResult through an out parameter.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

internal interface ISignatureOptions
{
    DraneZo.DigestHashAlgorithm GetDigestHashAlgorithm();

    void SetDigestHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);

    string GetSubFilter();

    string GetName();

    bool IsDetached();

    DraneZo.Forms.SignHash GetCustomSignHash();

    void SetCustomSignHash(DraneZo.Forms.SignHash signHash);

    /// <summary>
    /// Returns a list of chains, each chain being a list of byte arrays.
    /// </summary>
    IList<List<byte[]>> GetCertificateChains(Stream certificate, string password, DraneZo.OcspSettings ocspSettings);

    bool Verify(byte[] signature, DraneZo.Security.ValidationOptions options,
        out DraneZo.Security.ValidationResult result);

    /// <summary>
    /// Differs from the other overload only by taking an explicit X509Certificate2.
    /// </summary>
    bool Verify(byte[] signature, X509Certificate2 certificate, DraneZo.Security.ValidationOptions options,
        out DraneZo.Security.ValidationResult result);

    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}
