/*
 * Describes an ECDSA signature algorithm: the keyed base data with the algorithm type fixed to
 * Ecdsa, plus a curve name that is added to the base text.
 */
using System.Text;

namespace DraneZo.Security
{
    public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
    {
        public readonly string EccName;

        internal EcdsaAlgorithmInfo(CryptographicStandard standard, DigestHashAlgorithm digestHashAlgorithm, int keyLength, string eccName)
            : base(standard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keyLength)
        {
            EccName = eccName;
        }

        /// <summary>
        /// Extends the base text with a comma, a line break and "EccName: " followed by the name. A
        /// null name adds nothing after the label.
        /// </summary>
        protected override StringBuilder FillText()
        {
           return base.FillText().Append(',').AppendLine().Append(nameof(EccName)).Append(':').Append(' ').Append(EccName);
        }
    }
}
