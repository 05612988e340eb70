using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides description of the signature algorithm that based on Elliptic Curve Digital Signature Algorithm (ECDSA).
    /// </summary>
    public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
    {
        /// <summary>
        /// The name of the ECC that this instance based on.
        /// </summary>
        public readonly string EccName;

        /// <summary>
        /// The algorithm type is always Ecdsa. eccName is stored as given and may be null or empty.
        /// </summary>
        internal EcdsaAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, int keySize, string eccName)
            : base(cryptographicStandard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
        {
            EccName = eccName;
        }

        /// <summary>
        /// Appends the curve name after the key size line, so it becomes the last line of the
        /// description.
        /// </summary>
        protected override StringBuilder FillText()
        {
            return base.FillText().Append(',').AppendLine().Append("ECC Name").Append(':').Append(' ').Append(EccName);
        }
    }
}
