using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Class that holds information about the ECDSA algorithm used for signing via PKCS#7 stub.
    /// </summary>
    public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
    {
        /// <summary>
        /// Name of the ECDSA elliptic curve.
        /// </summary>
        public readonly string EccName;

        /// <summary>
        /// The curve name is stored as given, with no check, so it may be null or empty.
        /// </summary>
        internal EcdsaAlgorithmInfo(CryptographicStandard cs, DigestHashAlgorithm digest,
            int requiredBitsSecurityLevel, string ednName) :
            base(cs, digest, SignatureAlgorithmType.Ecdsa, requiredBitsSecurityLevel)
        {
            EccName = ednName;
        }

        /// <summary>
        /// Text representation of EcdsaAlgorithmInfo object.
        /// </summary>
        protected override StringBuilder FillText()
        {
            // Extends the base text with a comma, a line break, then the label, a colon, a space
            // and the curve name. For example, a base text "X" becomes "X," + newline + label + ":
            // " + EccName.
            return base.FillText().Append(',').AppendLine().Append(ExceptionMessages.EccName).Append(':').Append(' ').Append(this.EccName);
        }
    }
}
