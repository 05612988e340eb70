using System.Text;

namespace DraneZo.Security;

/// <summary>
/// Information about signature algorithm that uses Elliptic Curve Digital Signature Algorithm.
/// </summary>
public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
{
        /// <summary>
        /// Gets the name of Elliptic Curve Cryptography.
        /// </summary>
        public readonly string EccName;

        /// <summary>
        /// The algorithm type is always Ecdsa here. Callers supply only the standard, hash, key
        /// size and curve name.
        /// </summary>
        internal EcdsaAlgorithmInfo(CryptographicStandard cryptographicStandard,
            DigestHashAlgorithm digestHashAlgorithm, int keySize, string eccName)
            : base(cryptographicStandard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
        {
            this.EccName = eccName;
        }

        /// <summary>
        /// Adds a last line after the base text. The separator is a comma and a line break, giving
        /// for example "EccName: " followed by the stored name.
        /// </summary>
        protected override StringBuilder FillText()
        {
            return base.FillText().Append(',').AppendLine()
                .Append(nameof(EccName)).Append(':').Append(' ').Append(this.EccName);
        }
}
