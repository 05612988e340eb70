using System.Text;

namespace DraneZo.Security
{
	/// <summary>
	/// Base class for signature algorithm info.
	/// </summary>
	public abstract class SignatureAlgorithmInfo
	{
        /// <summary>
        /// Stays null until SetSignatureName is called. The public property has no setter.
        /// </summary>
        private string _signatureName;

        /// <summary>
        /// Initializes an instance of <see cref="SignatureAlgorithmInfo"/>
        /// </summary>
        /// <param name="cryptographicStandard">Cryptographic standard type.</param>
        /// <param name="digestHashAlgorithm"><see cref="DigestHashAlgorithm"/>.</param>
        /// <param name="algorithmType"><see cref="SignatureAlgorithmType"/>.</param>
        protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard,
            DigestHashAlgorithm digestHashAlgorithm,
            SignatureAlgorithmType algorithmType)
		{
			this.CryptographicStandard = cryptographicStandard;
			this.DigestHashAlgorithm = digestHashAlgorithm;
			AlgorithmType = algorithmType;
		}

        /// <summary>
        /// Signature name.
        /// </summary>
        public string SignatureName
        {
            get { return _signatureName; }
        }
			
		/// <summary>
		/// Internal, so the name can only be assigned from inside this assembly.
		/// </summary>
		internal void SetSignatureName(string signatureName)
		{
			_signatureName = signatureName;
		}

		/// <summary>
		/// Signature algorithm <see cref="SignatureAlgorithmType"/>.
		/// </summary>
		public readonly SignatureAlgorithmType AlgorithmType;
			
		/// <summary>
		/// Type of cryptographic standard.
		/// </summary>
		public readonly CryptographicStandard CryptographicStandard;
			
		/// <summary>
		/// Data hash algorithm.
		/// </summary>
		/// <remarks>
		/// Use <see cref="DigestHashAlgorithm.UnknownMD"/> for <see cref="SignatureAlgorithmType.Pkcs1"/>.
		/// </remarks>
		public readonly DigestHashAlgorithm DigestHashAlgorithm;

        /// <summary>
        /// Gets information about signature algorithm in text format.
        /// </summary>
        /// <returns>An instance of <see cref="System.String"/> that contains algorithm name, standard, digest hash algorithm.</returns>
        protected virtual System.Text.StringBuilder FillText()
        {
            // Enum values print by name. A timestamp gives "AlgorithmType: Timestamp,", then
            // "CryptographicStandard: Rfc3161,", then the digest line. There is no trailing comma
            // or newline, so subclasses start their own part with ",\n".
            return new System.Text.StringBuilder("AlgorithmType").Append(':').Append(' ')
                .Append(AlgorithmType).Append(',').AppendLine()
                .Append("CryptographicStandard").Append(':').Append(' ')
                .Append(CryptographicStandard).Append(',').AppendLine()
                .Append("DigestHashAlgorithm").Append(':').Append(' ')
                .Append(DigestHashAlgorithm);
        }

        /// <summary>
        /// Get information about signature algorithm in text format.
        /// </summary>
        /// <returns>An instance of <see cref="string"/> that contains algorithm name, standard, digest hash algorithm.</returns>
        public override string ToString()
        {
            // FillText is virtual, so subclass fields appear in the result.
            return this.FillText().ToString();
        }
    }
}
