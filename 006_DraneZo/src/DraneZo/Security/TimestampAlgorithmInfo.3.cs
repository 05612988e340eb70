/*
 * Describes an RFC 3161 timestamp: the standard and algorithm type are fixed, and a content hash
 * algorithm is kept beside the base class's digest hash algorithm.
 */
using System.Text;

namespace DraneZo.Security
{
	/// <summary>
	/// TimeStamp algoritm info.
	/// </summary>
	public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
	{
		internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm, DigestHashAlgorithm contentHashAlgorithm)
			: base(CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp)
		{
			ContentHashAlgorithm = contentHashAlgorithm;
		}

        /// <summary>
		/// Content hash algorithm.
		/// </summary>
		public readonly DigestHashAlgorithm ContentHashAlgorithm;

		protected override StringBuilder FillText()
		{
			// Continues the base text after a comma and line break, ending with the
			// ContentHashAlgorithm entry.
			return base.FillText()
				.Append(',').AppendLine()
				.Append("ContentHashAlgorithm").Append(':').Append(' ')
				.Append(ContentHashAlgorithm);
		}
	}
}
