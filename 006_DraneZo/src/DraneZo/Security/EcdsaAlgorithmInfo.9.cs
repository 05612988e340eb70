/*
 * Describes an ECDsa signature algorithm by adding a curve name to the keyed signature
 * description, so its text ends with one more line after the key size.
 */
using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents ecdsa signature info.
    /// </summary>
    public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
    {
        /// <summary>
        /// Gets the name of the Ecc / ECDsa alorithm.
        /// </summary>
        public readonly string EccName;

        internal EcdsaAlgorithmInfo(CryptographicStandard cryptographicStandard, 
            DigestHashAlgorithm digestHashAlgorithm,
            int keySize,
            string eccName)
            :base(cryptographicStandard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
        {
            EccName = eccName;
        }

        protected override StringBuilder FillText()
        {
            // Appends a comma and a new line after the base text, then a label from
            // ResourceStrings, ': ' and EccName. A null EccName leaves the line ending after the
            // label.
            return base.FillText().Append(',').AppendLine()
               .Append(ResourceStrings.GetString(644615271)).Append(':').Append(' ')
               .Append(EccName);
        }
    }
}
