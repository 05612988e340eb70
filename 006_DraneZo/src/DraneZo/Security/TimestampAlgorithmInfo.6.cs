using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides description of the timestamp algorithm.
    /// </summary>
    public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// The hash algorithm used for content hashing.
        /// </summary>
        public readonly DigestHashAlgorithm ContentHashAlgorithm;

        /// <summary>
        /// The standard is always Rfc3161 and the type always Timestamp. Only the two hash
        /// algorithms vary, and they may differ.
        /// </summary>
        internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm, DigestHashAlgorithm contentHashAlgorithm)
            : base(CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp)
        {
            ContentHashAlgorithm = contentHashAlgorithm;
        }

        /// <summary>
        /// Adds the content hash line below the base "Hash" line.
        /// </summary>
        protected override StringBuilder FillText()
        {
            return base.FillText().Append(',').AppendLine().Append("Content hash algorithm").Append(':')
                .Append(' ').Append(ContentHashAlgorithm);
        }
    }
}
