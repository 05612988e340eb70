using System.Text;
using DraneZo;
using DraneZo.Security;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides information about ECDSA (Elliptic Curve Digital Signature Algorithm) used for signing and verifying.
    /// </summary>
    public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
    {
        /// <summary>
        /// Elliptic Curve name.
        /// </summary>
        public readonly string EccName;

        /// <summary>
        /// Initializes new instance of <see cref="EcdsaAlgorithmInfo"/>.
        /// </summary>
        /// <param name="cryptographicStandard">Cryptographic standard.</param>
        /// <param name="digestHashAlgorithm">Digest hash algorithm.</param>
        /// <param name="keySize">Key size.</param>
        /// <param name="eccName">ECC name.</param>
        internal EcdsaAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, int keySize, string eccName)
            : base(cryptographicStandard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
        {
            // A null curve name is accepted and shows as an empty value in the info text.
            this.EccName = eccName;
        }

        /// <summary>
        /// Fills info text.
        /// </summary>
        /// <returns>Info text.</returns>
        protected override StringBuilder FillText()
        {
            // The curve name is appended last, after the key size added by the base class. A null
            // EccName appends nothing and leaves "EccName: " at the end.
            return base.FillText().Append(',').AppendLine().Append(nameof(this.EccName)).Append(':').Append(' ').Append(this.EccName);
        }
    }
}
