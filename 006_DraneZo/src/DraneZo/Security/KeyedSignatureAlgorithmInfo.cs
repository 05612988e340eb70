using System.Linq;
using System.Text;

namespace DraneZo.Security
{
	/// <summary>
	/// Represents information about a keyed cryptographic signature algorithm, such as RSA or ECDSA.
	/// </summary>
	/// <remarks>
	/// Derived from <see cref="SignatureAlgorithmInfo"/> and extended with key-specific parameters,
	/// such as the key size in bits. Used for algorithms that require cryptographic keys.
	/// </remarks>
	public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
	{
		/// <summary>
		/// The size of the cryptographic key used by this algorithm, in bits.
		/// </summary>
		public readonly int KeySize;

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyedSignatureAlgorithmInfo"/> class.
		/// </summary>
		/// <param name="cryptographicStandard">The cryptographic standard used for this algorithm.</param>
		/// <param name="digestHashAlgorithm">The hash algorithm used in conjunction with the signature algorithm.</param>
		/// <param name="algorithmType">The type of the signature algorithm (RSA, ECDSA, PQC, Timestamp).</param>
		/// <param name="keySize">The size of the cryptographic key, in bits.</param>
		protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize)
				: base(cryptographicStandard, digestHashAlgorithm, algorithmType)
		{
			this.KeySize = keySize;
		}

		/// <summary>
		/// Builds a multi-line text representation of all properties of this instance.
		/// </summary>
		/// <returns>A <see cref="StringBuilder"/> containing the formatted properties.</returns>
		protected override StringBuilder FillText()
				=> base.FillText().Append(',').AppendLine().Append(StringResolver.GetString(1580947733)).Append(':').Append(' ').Append(this.KeySize);
	}

}
