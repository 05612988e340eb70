/*
 * Describes an ECDSA signature algorithm as the base keyed-signature data plus a curve name.
 * FillText adds that curve name to the base text on a new line after a comma.
 */
using System.Text;

namespace DraneZo.Security
{
    /// <include file='Doc/en/DraneZo.Security.EcdsaAlgorithmInfo.xml' path='Docs/members/class[@name="EcdsaAlgorithmInfo"]/*' />
    public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
    {
        /// <include file='Doc/en/DraneZo.Security.EcdsaAlgorithmInfo.xml' path='Docs/members/field[@name="F:DraneZo.Security.EcdsaAlgorithmInfo.EccName"]/*' />
        public readonly string EccName;

        /// <summary>
        /// The type is fixed to Ecdsa; callers pass only the standard, digest, key size and curve
        /// name.
        /// </summary>
        internal EcdsaAlgorithmInfo(
          CryptographicStandard standard,
          DigestHashAlgorithm digestHashAlgorithm,
          int keySize,
          string eccName)
          : base(standard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize) => this.EccName = eccName;

        protected override StringBuilder FillText()
        {
            return base.FillText().Append(',').AppendLine().Append(StringResolver.GetString(1580948971)).Append(':').Append(' ').Append(this.EccName);
        }
    }
}
