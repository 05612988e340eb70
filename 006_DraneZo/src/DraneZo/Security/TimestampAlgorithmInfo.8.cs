using System.Text;
using DraneZo;
using DraneZo.Security;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides information about timestamp algorithm.
    /// </summary>
    public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// Content Hash Algorithm.
        /// </summary>
        public readonly DigestHashAlgorithm ContentHashAlgorithm;

        /// <summary>
        /// Initializes new instance of <see cref="TimestampAlgorithmInfo"/>.
        /// </summary>
        /// <param name="hashAlgorithm">Timestamp hash algorithm.</param>
        /// <param name="contentHashAlgorithm">Content HashAlgorithm.</param>
        internal TimestampAlgorithmInfo(DigestHashAlgorithm hashAlgorithm, DigestHashAlgorithm contentHashAlgorithm)
            : base(CryptographicStandard.Rfc3161, hashAlgorithm, SignatureAlgorithmType.Timestamp)
        {
            // The base DigestHashAlgorithm holds the timestamp's own hash. This field holds the
            // hash of the stamped content, and the two may differ.
            this.ContentHashAlgorithm = contentHashAlgorithm;
        }

        /// <summary>
        /// Fills info text.
        /// </summary>
        /// <returns>Info text.</returns>
        protected override StringBuilder FillText()
        {
            // The content hash is appended after the base fields. The standard is always Rfc3161
            // and the type is always Timestamp for this class.
            return base.FillText().Append(',').AppendLine().Append(nameof(this.ContentHashAlgorithm)).Append(':').Append(' ').Append(this.ContentHashAlgorithm);
        }
    }
}
