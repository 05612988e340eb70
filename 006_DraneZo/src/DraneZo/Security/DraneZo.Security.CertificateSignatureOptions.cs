/*
 * Describes an ECDsa signature algorithm by adding a curve name to the shared keyed-algorithm data
 * and appending that name to the base class's text.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using DraneZo;
using DraneZo.Facades;
namespace DraneZo.Security
{
    /// <summary>
    /// Represents information about an ECDsa signature algorithm
    /// </summary>
    public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
    {
        /// <summary>
        /// ECDsa curve name
        /// </summary>
        public readonly string EccName;
        /// <summary>
        /// Internal, and always passes SignatureAlgorithmType.Ecdsa to the base, so callers set
        /// only the standard, digest, key length and curve.
        /// </summary>
        internal EcdsaAlgorithmInfo(CryptographicStandard standard, DigestHashAlgorithm digestHashAlgorithm, int keyLength, string eccName)
            : base(standard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keyLength)
        {
            EccName = eccName;
        }

        /// <inheritdoc />
        protected override StringBuilder FillText()
        {
            // Adds a comma, a line break and "EccName: " followed by the curve name; a null name
            // leaves the line ending after the colon and space.
            return base.FillText().Append(',').AppendLine().Append(nameof(EccName)).Append(':').Append(' ').Append(EccName);
        }
    }
}
