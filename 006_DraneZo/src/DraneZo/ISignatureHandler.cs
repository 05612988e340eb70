/*
 * Contract for a digital-signature handler: a settable digest algorithm and sign-hash, signer
 * name, description, and a timestamp check. It also retrieves OCSP responses from a stream and
 * offers two Validate overloads that return success plus a ValidationResult out parameter, one of
 * them checking against a given X509Certificate2.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Forms;
using DraneZo.Security;

namespace DraneZo
{
    internal interface ISignatureHandler
    {
        DigestHashAlgorithm GetDigestAlgorithm();

        void SetDigestAlgorithm(DigestHashAlgorithm algorithm);

        string GetSignerName();

        string GetDescription();

        bool HasTimestamp();

        SignHash GetSignHash();

        void SetSignHash(SignHash signHash);

        /// <summary>
        /// The result is a list of byte-array lists, so each outer entry can hold several encoded
        /// responses.
        /// </summary>
        IList<List<byte[]>> GetOcspResponses(Stream stream, string name, OcspSettings settings);

        bool Validate(byte[] data, ValidationOptions options, out ValidationResult result);

        bool Validate(byte[] data, X509Certificate2 certificate, ValidationOptions options, out ValidationResult result);

        SignatureAlgorithmInfo GetAlgorithmInfo();
    }
}
