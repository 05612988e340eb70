using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides description of the signature algorithm that based on cryptographic key.
    /// </summary>
    public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// The cryptographic key size.
        /// </summary>
        public readonly int KeySize;

        /// <summary>
        /// Base for algorithms whose description also carries a key size. The size is stored as
        /// given, with no range check.
        /// </summary>
        protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize)
            : base(cryptographicStandard, digestHashAlgorithm, algorithmType)
        {
            KeySize = keySize;
        }

        /// <summary>
        /// Adds a "Key size" line after the base lines, so subclasses that append after it place
        /// their lines below it.
        /// </summary>
        protected override StringBuilder FillText()
        {
            return base.FillText().Append(',')
                .AppendLine().Append("Key size")
                .Append(':').Append(' ').Append(KeySize);
        }
    }
}
