using System.Text;
using DraneZo;

namespace DraneZo.Security
{
	/// <summary>
	/// Base class for keyed signature algorithm info.
	/// </summary>
	public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
    {
        /// <summary>
        /// Initializes an instance of <see cref="KeyedSignatureAlgorithmInfo"/>
        /// </summary>
        /// <param name="cryptographicStandard">Cryptographic standard type.</param>
        /// <param name="digestHashAlgorithm"><see cref="DigestHashAlgorithm"/>.</param>
        /// <param name="algorithmType"><see cref="SignatureAlgorithmType"/>.</param>
        /// <param name="keySize">Key size.</param>
        protected KeyedSignatureAlgorithmInfo(
            CryptographicStandard cryptographicStandard,
            DigestHashAlgorithm digestHashAlgorithm,
            SignatureAlgorithmType algorithmType,
            int keySize)
            : base(cryptographicStandard, digestHashAlgorithm, algorithmType)
		{
			// Stored without validation; zero or negative sizes are accepted as given.
			KeySize = keySize;
		}

		/// <summary>
		/// Key size.
		/// </summary>
		public readonly int KeySize;

		/// <summary>
		/// Continues the base text with the same separator. For example, the last lines read
		/// "DigestHashAlgorithm: ...," then "KeySize: 2048".
		/// </summary>
		protected override StringBuilder FillText()
		{
			return base.FillText()
				.Append(',').AppendLine()
				.Append("KeySize").Append(':').Append(' ')
				.Append(KeySize);
		}
    }
}
