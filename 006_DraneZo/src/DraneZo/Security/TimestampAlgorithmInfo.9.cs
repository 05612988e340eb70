using System.Text;

namespace DraneZo.Security;

/// <summary>
/// Information about signature algorithm that additional creates a new timestamp time for the signature.
/// </summary>
public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
{
        /// <summary>
        /// Gets a hashing algorithm that was used for creation of the timestamp of the signature.
        /// </summary>
        public readonly DigestHashAlgorithm ContentHashAlgorithm;

        /// <summary>
        /// The standard is always Rfc3161 and the type is always Timestamp. Callers choose only the
        /// two hash algorithms, which may differ.
        /// </summary>
        internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm,
            DigestHashAlgorithm contentHashAlgorithm)
            : base(Security.CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp) =>
            this.ContentHashAlgorithm = contentHashAlgorithm;

        /// <summary>
        /// Adds the content hash as the last line, after a comma and a line break. The result is
        /// four lines in all.
        /// </summary>
        protected override StringBuilder FillText()
        {
            return base.FillText().Append(',').AppendLine()
                .Append(nameof(this.ContentHashAlgorithm)).Append(':').Append(' ').Append(this.ContentHashAlgorithm);
        }
}
