/*
 * Describes an RFC 3161 timestamp algorithm, adding the content hash algorithm to the base
 * description and text.
 */
namespace DraneZo.Security
{
    public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
    {
        public readonly DigestHashAlgorithm ContentHashAlgorithm;

        internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm,
            DigestHashAlgorithm contentHashAlgorithm)
            : base(CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp)
        {
            this.ContentHashAlgorithm = contentHashAlgorithm;
        }

        protected override System.Text.StringBuilder FillText()
        {
            // Appends the content hash algorithm as a fourth line after the base text.
            return base.FillText().Append(',').AppendLine().Append("content hash algorithm").Append(':').Append(' ')
                .Append(this.ContentHashAlgorithm);
        }
    }
}
