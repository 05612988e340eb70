using System.Text;

namespace DraneZo.Security
{
	/// <summary>
	/// Represents information about a timestamp signature algorithm.
	/// </summary>
	/// <remarks>
	/// This class is used to specify the hash algorithm used for a timestamp signature.
	/// </remarks>
	public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
	{
		/// <summary>
		/// The hash algorithm applied to the content being timestamped.
		/// </summary>
		public readonly DigestHashAlgorithm ContentHashAlgorithm;

		internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm, DigestHashAlgorithm contentHashAlgorithm)
				: base(DraneZo.Security.CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp)
				=> this.ContentHashAlgorithm = contentHashAlgorithm;

		protected override StringBuilder FillText()
				=> base.FillText().Append(',').AppendLine().Append(StringResolver.GetString(1580947623)).Append(':').Append(' ').Append(this.ContentHashAlgorithm);
	}

}
