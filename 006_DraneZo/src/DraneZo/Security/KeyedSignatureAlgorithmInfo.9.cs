using System.Text;
using DraneZo;
using DraneZo.Security;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides information about cryptographic algorithm used for signing/verifying that relies on cryptographic key.
    /// </summary>
    public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// Key size.
        /// </summary>
        public readonly int KeySize;

        /// <summary>
        /// Initializes new instance of <see cref="KeyedSignatureAlgorithmInfo"/>.
        /// </summary>
        /// <param name="cryptographicStandard">Cryptographic standard.</param>
        /// <param name="digestHashAlgorithm">Digest hash algorithm.</param>
        /// <param name="algorithmType">Signature algorithm type.</param>
        /// <param name="keySize">Key size.</param>
        protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize)
            : base(cryptographicStandard, digestHashAlgorithm, algorithmType)
        {
            // The size is not range-checked and is stored as given.
            this.KeySize = keySize;
        }

        /// <summary>
        /// Fills info text.
        /// </summary>
        /// <returns>Info text.</returns>
        protected override StringBuilder FillText()
        {
            // The key size goes after the base fields and before anything a subclass adds.
            // Subclasses rely on this order when they append their own fields.
            return base.FillText().Append(',').AppendLine().Append(nameof(this.KeySize)).Append(':').Append(' ').Append(this.KeySize);
        }
    }
}
