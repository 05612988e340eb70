using System;
using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents algorithm information with a key size for an encryption or signing procedure.
    /// </summary>
    public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// Size of the employed encryption key.
        /// </summary>
        public readonly int KeySize;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyedSignatureAlgorithmInfo"/> class.
        /// </summary>
        /// <param name="cryptographicStandard">The cryptographic standard for the encryption or signing procedure.</param>
        /// <param name="digestHashAlgorithm">An algorithm for calculating a message digest for the encryption or signing procedure.</param>
        /// <param name="algorithmType">Type of the encryption or signing algorithm.</param>
        /// <param name="keySize">Size of an employed encryption key.</param>
        protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize) : base(cryptographicStandard, digestHashAlgorithm, algorithmType)
        {
            // Stored as given and printed unchanged by ToString.
            KeySize = keySize;
        }

        /// <inheritdoc/>
        protected override StringBuilder FillText()
        {
            // Adds a fourth line after the base text. The comma ends the previous line, so a key
            // size of 2048 ends the text with ": 2048".
            return base.FillText().Append(',').AppendLine().Append(StringTable2.GetString2(-1500505701)).Append(':').Append(' ').Append(KeySize);
        }
    }
}
