/*
 * Adds a key size to the shared signature algorithm description. Subclasses such as the ECDsa info
 * pass the size through this constructor and chain more text onto FillText.
 */
using System.Text;

namespace DraneZo.Security
{
    public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// Gets the key size.
        /// </summary>
        public readonly int KeySize;

        /// <summary>
        /// Ctor with params.
        /// </summary>
        /// <param name="cryptographicStandard"></param>
        /// <param name="digestHashAlgorithm"></param>
        /// <param name="algorithmType"></param>
        /// <param name="keySize"></param>
        protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, 
            DigestHashAlgorithm digestHashAlgorithm,
            SignatureAlgorithmType algorithmType,
            int keySize)
            : base(cryptographicStandard, digestHashAlgorithm, algorithmType)
        {
            KeySize = keySize;
        }

        protected override StringBuilder FillText()
        {
            // Extends the base text, so ToString gives the base lines, then a comma, a new line, a
            // label from ResourceStrings, ': ' and KeySize. For example, 256 ends the text with ':
            // 256'.
            return base.FillText().Append(',').AppendLine()
             .Append(ResourceStrings.GetString(644615152)).Append(':').Append(' ')
             .Append(KeySize);
        }
    }
}
