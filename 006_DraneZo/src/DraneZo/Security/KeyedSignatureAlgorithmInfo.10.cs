using System.Text;

namespace DraneZo.Security;

/// <summary>
/// Information about signature algorithm that is corresponding to a certain hash key.
/// </summary>
public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
{
        /// <summary>
        /// Gets the bits count in the key that was used for the signature creation.
        /// </summary>
        public readonly int KeySize;

        /// <summary>
        /// Stores the key size as given, without a range check. Zero or negative values are kept
        /// unchanged.
        /// </summary>
        protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard,
            DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize) 
            : base(cryptographicStandard, digestHashAlgorithm, algorithmType) => this.KeySize = keySize;

        /// <summary>
        /// Adds the key size after the base lines, joined by a comma and a line break. A key size
        /// of 2048 gives "KeySize: 2048".
        /// </summary>
        protected override StringBuilder FillText()
        {
            return base.FillText().Append(',').AppendLine()
                .Append(nameof(KeySize)).Append(':').Append(' ').Append(this.KeySize);
        }

}
