using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents algorithm information for a timestamp request procedure.
    /// </summary>
    public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// An algorithm for calculating a message digest for a timestamped data.
        /// </summary>
        public readonly DigestHashAlgorithm ContentHashAlgorithm;

        /// <summary>
        /// The standard and type are fixed to Rfc3161 and Timestamp, so only the two hash
        /// algorithms vary. The constructor is internal, so instances are created only inside the
        /// assembly.
        /// </summary>
        internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm, DigestHashAlgorithm contentHashAlgorithm) : base(DraneZo.Security.CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp)
        {
            ContentHashAlgorithm = contentHashAlgorithm;
        }

        /// <inheritdoc/>
        protected override StringBuilder FillText()
        {
            // Adds a fourth line for the content hash after the three base lines.
            return base.FillText().Append(',').AppendLine().Append(StringTable2.GetString2(-1500506099)).Append(':').Append(' ').Append(ContentHashAlgorithm);
        }
    }
}
